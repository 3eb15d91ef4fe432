/*
 * Unpacks a resource archive bundled with the Android app into the persistent data folder, and
 * shows a progress bar while it works. startLoad shows the view, sets state 3 and has a Java
 * helper class copy the packaged files.zip to Unzip.zip. While the state is 3, the progress getter
 * asks that helper for its progress. startUnZip then runs UnzipResource on a worker thread, which
 * calls Unzip; Unzip takes either the 7-Zip path or the zip path, writes progress into the shared
 * percent field and sets mUnzipState. Each frame, Update reads that state and percent on the main
 * thread and refreshes the label and slider. Once the state reaches 1, Update hides the view and
 * invokes mOnUnzipFinished.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using System.Threading;

using SharpCompress.Common;
using System.Security.Cryptography;
using SharpCompress.Compressor.LZMA;
using SharpCompress.Common.SevenZip;
using SharpCompress.Archive.SevenZip;
using SharpCompress.Compressor.PPMd;

public class UnZipAndroid : MonoBehaviour
{
    /// <summary>
    /// Last progress fraction, from 0 to 1. The extraction loops write it on the worker thread and
    /// Update reads it through mStaPercent.
    /// </summary>
    private float Percent;
    /// <summary>
    /// Only startLoad sets this to true, and while it is false Update does nothing. It is cleared
    /// when the state reaches 1 or goes negative, so the finish callback runs at most once per
    /// load.
    /// </summary>
    private bool mIsPreUnzip = false;
    public delegate void VoidCall();
    public VoidCall mOnUnzipFinished;

    public GameObject UnZipView;
    public UILabel text;
    public UISlider mSlider;
    /// <summary>
    /// State shared between the worker thread and Update: 3 means copying the archive out of the
    /// package, 2 unpacking, 1 finished, -1 an exception, -2 a zip whose file entries total 0
    /// bytes. It is 0 before any work starts.
    /// </summary>
    private int mUnzipState = 0;
    private string mInnerDataPath = string.Empty;
    private string persistentDataPath;

    /// <summary>
    /// Assigned in startLoad. The getter below dereferences it whenever the state is 3.
    /// </summary>
    private AndroidJavaClass jc;
    public float mStaPercent
    {
        get
        {
            // In state 3 the copy runs on the Java side, so the value is pulled from the helper's
            // GetPercent and also stored in Percent. In every other state the getter returns the
            // value last written by the extraction code.
            if (mUnzipState == 3)
            {
                Percent = jc.CallStatic<float>("GetPercent");
            }
            return Percent;
        }
        set
        {
            Percent = value;
        }
    }
    // Use this for initialization
    private void Start()
    {
        // The path is cached in a field so the worker thread reads a plain string rather than
        // calling into Unity.
        persistentDataPath = Application.persistentDataPath;
    }

    /// <summary>
    /// Resolves both paths to absolute form and checks, with an ordinal comparison, that the second
    /// starts with the first plus a separator. Example: base /data/app and path
    /// /data/app/../other/a.txt resolve to /data/other/a.txt, which does not start with /data/app/,
    /// so the result is false. The appended separator also keeps /data/app2/x from matching
    /// /data/app. An empty base is treated as the current directory.
    /// </summary>
    private static bool IsInsideDirectory(string baseDir, string path)
    {
        string root = Path.GetFullPath(string.IsNullOrEmpty(baseDir) ? "." : baseDir)
            .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
        string fullPath = Path.GetFullPath(path);
        return fullPath.StartsWith(root, StringComparison.Ordinal);
    }

    /// <summary> 
    /// 得到压缩文件大小 
    /// </summary> 
    /// <param name="zipPath"></param> 
    /// <param name="directoryPath"></param> 
    /// <returns></returns> 
    public long GetUnzipFileSize(string zipPath, string directoryPath)
    {
        long size = 0;
        if (!string.IsNullOrEmpty(zipPath))
        {
            ZipInputStream s = new ZipInputStream(File.OpenRead(zipPath));
            if (s == null)
            {
                return 0;
            }

            ZipEntry theEntry;
            while ((theEntry = s.GetNextEntry()) != null)
            {
                string directoryName = Path.GetDirectoryName(theEntry.Name);
                string fileName = Path.GetFileName(theEntry.Name);
               
                // Only entries inside a folder whose path contains directoryPath are counted.
                // Entries at the archive root have an empty directory name and are skipped.
                if (directoryName.Length > 0 && directoryName.Contains(directoryPath))
                {
                    if (!string.IsNullOrEmpty(fileName))
                    {
                        size += theEntry.Size;                        
                    }

                    // The total is returned as soon as it is positive, so the result is the size
                    // of the first matching file entry that reports a non-zero size. For example,
                    // matching entries of 0 and 5000 bytes give 5000, and later entries are never
                    // read. If nothing matches, the result is 0.
                    if (size > 0)
                    {
                        s.Close();
                        return size;
                    }
                }
            }

            s.Close();
        }

        return size;
    }

    /// <summary>
    /// Extracts into persistentDataPath the first file entry whose folder name contains dir and
    /// that passes the containment check. Progress is measured against GetUnzipFileSize with the
    /// same filter.
    /// </summary>
    private void GetZipFile(string zipFilePath, string dir)
    {
        byte[] data = new byte[2048];

        long readSize = 0;

        // Setting state 3 makes the mStaPercent getter read the Java helper rather than the value
        // written in the loop below.
        mUnzipState = 3;

        long totleSize = GetUnzipFileSize(zipFilePath, dir);

        try
        {
            using (ZipInputStream s = new ZipInputStream(File.OpenRead(zipFilePath)))
            {

                ZipEntry theEntry;
                while ((theEntry = s.GetNextEntry()) != null)
                {
                    string directoryName = Path.GetDirectoryName(theEntry.Name);
                    string fileName = Path.GetFileName(theEntry.Name);

                    if (directoryName.Length > 0 && directoryName.Contains(dir)
                        && IsInsideDirectory(persistentDataPath, persistentDataPath + "/" + theEntry.Name))
                    {
                        // Creates the entry's folder tree first; CreateDirectory does nothing when
                        // the folder already exists.
                        Directory.CreateDirectory(persistentDataPath + "/" + directoryName);
                        if (!string.IsNullOrEmpty(fileName))
                        {

                            using (FileStream streamWriter = File.Create(persistentDataPath + "/" + theEntry.Name))
                            {
                                while (true)
                                {
                                    int size = s.Read(data, 0, data.Length);
                                    if (size > 0)
                                    {
                                        readSize += size;
                                        mStaPercent = (float)readSize / totleSize;
                                        streamWriter.Write(data, 0, size);
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }
                            }

                            // Leaves the entry loop after the first matching file, so each call
                            // writes at most one file.
                            break;
                        }
                    }
                }
            }
        }
        catch (System.Exception e)
        {
            // A read or write error is reported only through state -1; the exception is not
            // logged.
            mUnzipState = -1;
        }
    }

    /// <summary>
    /// Sums the header sizes of every file entry in the zip, whatever folder it is in. Folder
    /// entries have no file name and add nothing. Unzip uses this total as the denominator for its
    /// progress.
    /// </summary>
    private long GetDecompressedFileSize(string zipPath, string directoryPath)
    {
        long size = 0;
        if (!string.IsNullOrEmpty(zipPath))
        {
            ZipInputStream s = new ZipInputStream(File.OpenRead(zipPath));
            if (s == null)
            {
                return 0;
            }

            ZipEntry theEntry;
            while ((theEntry = s.GetNextEntry()) != null)
            {
                string fileName = Path.GetFileName(theEntry.Name);
                if (!string.IsNullOrEmpty(fileName))
                {
                    size += theEntry.Size;
                }
            }

            s.Close();
        }

        return size;
    }

    /// <summary>
    /// Computes the same total for a 7-Zip archive. The archive is opened here only to read entry
    /// sizes and is then disposed, and Un7zip opens it again for extraction.
    /// </summary>
    private long GetDecompressed7zipFileSize(string zipPath, string directoryPath)
    {
        long size = 0;
        Stream stream = File.OpenRead(zipPath);
        SevenZipArchive archive = SevenZipArchive.Open(stream);
        List<SevenZipVolume> volumes = new List<SevenZipVolume>(archive.Volumes);
        List<SevenZipArchiveEntry> entries = new List<SevenZipArchiveEntry>(archive.Entries);
        foreach (SevenZipArchiveEntry entry in entries)
        {
            string directoryName = Path.GetDirectoryName(entry.FilePath);
            string filename = System.IO.Path.GetFileName(entry.FilePath);
            if (filename != string.Empty)
            {
                size += entry.Size;
            }
        }
        archive.Dispose();
        stream.Close();
        return size;
    }

    /// <summary>
    /// 7zip解压缩
    /// </summary>
    /// <param name="zipPath"></param>
    /// <param name="directoryPath"></param>
    private void Un7zip(string zipPath, string directoryPath)
    {
        // A total of 0 is raised to 1 so the progress division stays a finite number. With nothing
        // to write, progress then stays at 0.
        long size = GetDecompressed7zipFileSize(zipPath, directoryPath);
        if (size == 0)
        {
            size = 1;
        }
        if (!Directory.Exists(directoryPath))
        {
            Directory.CreateDirectory(directoryPath);
        }

        long unzipSize = 0;
        CLogger.Log("Un7zip 1111111111111111111  " + size);
        using (Stream stream = System.IO.File.OpenRead(zipPath))
        {
            try
            {
                SevenZipArchive archive = SevenZipArchive.Open(stream);
                List<SevenZipVolume> volumes = new List<SevenZipVolume>(archive.Volumes);
                List<SevenZipArchiveEntry> entries = new List<SevenZipArchiveEntry>(archive.Entries);
                foreach (SevenZipArchiveEntry entry in entries)
                {
                    // Entries that resolve outside directoryPath are skipped and nothing is
                    // written for them.
                    if (!IsInsideDirectory(directoryPath, directoryPath + "/" + entry.FilePath))
                    {
                        continue;
                    }
                    string directoryName = Path.GetDirectoryName(entry.FilePath);
                    string filename = System.IO.Path.GetFileName(entry.FilePath);
                    if (directoryName.Length > 0)
                    {
                        if (!Directory.Exists(directoryPath + "/" + directoryName))
                        {
                            Directory.CreateDirectory(directoryPath + "/" + directoryName);
                        }
                    }

                    if (filename != string.Empty)
                    {
                        
                        CLogger.Log("7size===>"+entry.Size);
                        // Zero-length entries are skipped entirely, so no empty file is created
                        // for them.
                        if (entry.Size == 0)
                        {
                            continue;
                        }
                        string decompressPath = directoryPath + "/" + entry.FilePath;
                        // Any existing file at the target is removed first, so the new content
                        // replaces it.
                        if (File.Exists(decompressPath))
                        {
                            File.Delete(decompressPath);
                        }
                        using (FileStream streamWriter = File.Create(decompressPath))
                        {
                            using (var entryStream = entry.OpenEntryStream())
                            {
                                byte[] buffer = new byte[4096];
                                int readSize;
                                while ((readSize = entryStream.Read(buffer, 0, buffer.Length)) != 0)
                                {
                                    unzipSize += readSize;
                                    // Progress is the number of bytes written so far divided by
                                    // the archive total; for example, 3 MB out of 12 MB gives
                                    // 0.25.
                                    mStaPercent = (float)unzipSize / size;
                                    streamWriter.Write(buffer, 0, readSize);
                                }
                            }
                        }
                    }
                }

                // This line is reached only when every entry was processed without an exception.
                mUnzipState = 1;


            }
            catch (Exception e)
            {
                mUnzipState = -1;
                CLogger.LogError("unzip error: e=" + e.ToString());
            }
        }
    }
    /// <summary>
    /// zip/7zip解压缩
    /// </summary>
    /// <param name="zipPath"></param>
    /// <param name="directoryPath"></param>
    private void Unzip(string zipPath, string directoryPath)
    {
        // State 2 switches the Update label to the unpacking text and makes the getter return the
        // locally written percent.
        mUnzipState = 2;
        mStaPercent = 0;
        CLogger.Log("Unzip  000000000000000000");

        // IsSevenZipFile inspects the file on disk. 7-Zip archives go to Un7zip, and anything else
        // is read as a zip.
        bool isSevenZip = SevenZipArchive.IsSevenZipFile(zipPath);
        if (isSevenZip)
        {
            Un7zip(zipPath, directoryPath);
            return;
        }
        if (!string.IsNullOrEmpty(zipPath))
        {
            CLogger.Log("000000000000000000");
            long size = GetDecompressedFileSize(zipPath, directoryPath);
            CLogger.Log("1111111111111111111111");
            ZipInputStream s = new ZipInputStream(File.OpenRead(zipPath));
            // A zip whose file entries add up to 0 bytes is reported as -2 instead of being
            // extracted, which also keeps the division below away from zero.
            if (s == null || size == 0)
            {
                mUnzipState = -2;
                s.Close();
                return;
            }

            byte[] data = new byte[2048];

            long unzipSize = 0;

            try
            {
                ZipEntry theEntry;
                while ((theEntry = s.GetNextEntry()) != null)
                {
                    // Entry names are appended to directoryPath directly, so this path expects
                    // directoryPath to end with a separator, as UnzipResource passes it.
                    if (!IsInsideDirectory(directoryPath, directoryPath + theEntry.Name))
                    {
                        continue;
                    }
                    string fileName = Path.GetFileName(theEntry.Name);
                    if (!string.IsNullOrEmpty(fileName))
                    {
                        string decompressPath = directoryPath + theEntry.Name;
                        if (File.Exists(decompressPath))
                        {
                            File.Delete(decompressPath);
                        }
                        // Parent folders are created here, so a file entry is written even when no
                        // separate folder entry came before it.
                        Directory.CreateDirectory(Path.GetDirectoryName(decompressPath));
                        using (FileStream streamWriter = File.Create(decompressPath))
                        {
                            while (true)
                            {
                                int readSize = s.Read(data, 0, data.Length);
                                if (readSize > 0)
                                {
                                    unzipSize += readSize;
                                    mStaPercent = (float)unzipSize / size;
                                    streamWriter.Write(data, 0, readSize);
                                }
                                else
                                {
                                    break;
                                }
                            }
                        }

                    }
                    else
                    {
                        // Names ending in a separator have an empty file name; these are folder
                        // entries and are created as directories.
                        string path = directoryPath + theEntry.Name;
                        if (!(Directory.Exists(path)))
                        {
                            Directory.CreateDirectory(path);
                        }
                    }
                }
                mUnzipState = 1;
            }
            catch (Exception e)
            {
                mUnzipState = -1;
                CLogger.LogError("unzip error: e=" + e.ToString());
            }

            s.Close();
        }
    }

    /// <summary>
    /// Runs on the worker thread started by startUnZip. It extracts the Unzip.zip that startLoad's
    /// copy places in persistentDataPath.
    /// </summary>
    private void UnzipResource()
    {
        mStaPercent = 0;
        CLogger.Log("资源读取成功!!");
        try
        {
            Unzip(persistentDataPath+"/Unzip.zip", persistentDataPath + "/");
        }
        catch (Exception)
        {
            mUnzipState = -1;
        }
        // This line is outside the try, so the archive is deleted after every attempt, whether it
        // succeeded or failed.
        File.Delete(persistentDataPath + "/Unzip.zip");
    }

    /// <summary>
    /// Starts UnzipResource on a new thread, so extraction does not block the frame loop.
    /// </summary>
    public void startUnZip(string data)
    {
        CLogger.Log("startUnZip================>");
        ThreadStart childRef = new ThreadStart(UnzipResource);
        Thread childThread = new Thread(childRef);
        childThread.Start();
    }

    // Update is called once per frame
    private void Update()
    {
        if (!mIsPreUnzip)
        {
            return;
        }

        // The percent is read once per frame so the label and slider show the same value. In state
        // 3 this read goes to the Java helper.
        float percent = mStaPercent;
        if (mUnzipState == 3)
        {
            // The percent is shown truncated; for example, 0.876 becomes 87%.
            text.text = "加载资源" + (int)(percent * 100) + "%";
        }
        else if (mUnzipState == 2)
        {
            text.text = "解压缩" + (int)(percent * 100) + "%";
        }
        CLogger.Log("update==>" + percent);
        mSlider.value = percent;

        
        // Completion is detected here on the main thread, so hiding the view and running
        // mOnUnzipFinished both happen there and not on the worker thread.
        if (mUnzipState == 1)
        {
            mIsPreUnzip = false;
            UnZipView.active = false;

            if (mOnUnzipFinished != null)
            {
                mOnUnzipFinished();
            }
        }
        else if (mUnzipState < 0)
        {
            // On failure the updates stop, but the view stays visible and the callback is not
            // called.
            mIsPreUnzip = false;
        }        
    }

    /// <summary>
    /// Hides the loading view without changing the state or stopping Update.
    /// </summary>
    public void HideLoadUI()
    {
        UnZipView.active = false;
    }

	/// <summary>
	/// Refreshes the cached path and shows the view, then asks a Java helper class to copy the
	/// packaged files.zip to Unzip.zip. UnzipResource later reads that file, so this call comes
	/// before startUnZip.
	/// </summary>
	public void startLoad()
    {
		persistentDataPath = Application.persistentDataPath;

        CLogger.Log("11111111111111");
        UnZipView.active = true;

        // State 3 is set before the helper is created; Update only reads the percent once
        // mIsPreUnzip is set on the next line.
        mUnzipState = 3;
        mIsPreUnzip = true;
		CLogger.Log("222222222222222");

		jc = new AndroidJavaClass("com.melletra.DND.mi.AssetCopyer");
		if( jc == null)
		{
			CLogger.Log("AndroidJavaClass ==> null");
		}
		
		bool isSucceed = jc.CallStatic<bool>("copyFile","files.zip", persistentDataPath + "/Unzip.zip");
		CLogger.Log("333333333333333");
		mInnerDataPath = Application.dataPath;
		// The stored percent is reset so the later unpacking stage starts at 0. While the state is
		// 3, the getter returns the Java value instead.
		mStaPercent = 0;
    }
}
