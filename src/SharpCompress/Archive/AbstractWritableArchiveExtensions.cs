/*
 * Convenience overloads for writable archives that add files from disk and save to a file path or
 * FileInfo. Adding opens a read stream for each file and passes it to the archive's AddEntry
 * together with the file's length and last-write time. Saving to a path or FileInfo creates or
 * truncates the file, writes through the archive's stream overload, and closes the file stream
 * when done. A bare CompressionType is wrapped in a new CompressionInfo.
 */
namespace SharpCompress.Archive
{
    using SharpCompress.Common;
    using System.IO;

    public static class AbstractWritableArchiveExtensions
    {
        public static void AddAllFromDirectory<TEntry, TVolume>(this AbstractWritableArchive<TEntry, TVolume> writableArchive, string filePath, string searchPattern = "*.*", SearchOption searchOption = SearchOption.AllDirectories) where TEntry : IArchiveEntry where TVolume : IVolume
        {
            foreach (string str in Directory.GetFiles(filePath, searchPattern, searchOption))
            {
                FileInfo info = new FileInfo(str);
                // The entry name is the full path with the directory prefix cut off. With filePath
                // "C:\data", the file "C:\data\sub\a.txt" becomes "\sub\a.txt", so the name keeps
                // a leading separator unless filePath ends with one.
                writableArchive.AddEntry(str.Substring(filePath.Length), info.OpenRead(), true, info.Length, info.LastWriteTime);
            }
        }

        public static void AddEntry<TEntry, TVolume>(this AbstractWritableArchive<TEntry, TVolume> writableArchive, string entryPath, string filePath) where TEntry : IArchiveEntry where TVolume : IVolume
        {
            FileInfo info = new FileInfo(filePath);
            // Checked up front so that a missing file fails here, with a message that names the
            // path.
            if (!info.Exists)
            {
                throw new FileNotFoundException("Could not AddEntry: " + filePath);
            }
            writableArchive.AddEntry(entryPath, new FileInfo(filePath).OpenRead(), true, info.Length, info.LastWriteTime);
        }

        public static void SaveTo<TEntry, TVolume>(this AbstractWritableArchive<TEntry, TVolume> writableArchive, Stream stream, CompressionType compressionType) where TEntry : IArchiveEntry where TVolume : IVolume
        {
            writableArchive.SaveTo(stream, new CompressionInfo { Type = compressionType });
        }

        public static void SaveTo<TEntry, TVolume>(this AbstractWritableArchive<TEntry, TVolume> writableArchive, string filePath, CompressionType compressionType) where TEntry : IArchiveEntry where TVolume : IVolume
        {
            writableArchive.SaveTo(new FileInfo(filePath), new CompressionInfo { Type = compressionType });
        }

        public static void SaveTo<TEntry, TVolume>(this AbstractWritableArchive<TEntry, TVolume> writableArchive, string filePath, CompressionInfo compressionInfo) where TEntry : IArchiveEntry where TVolume : IVolume
        {
            writableArchive.SaveTo(new FileInfo(filePath), compressionInfo);
        }

        public static void SaveTo<TEntry, TVolume>(this AbstractWritableArchive<TEntry, TVolume> writableArchive, FileInfo fileInfo, CompressionType compressionType) where TEntry : IArchiveEntry where TVolume : IVolume
        {
            // FileMode.Create truncates an existing file. The using block closes the stream even
            // if SaveTo throws, which can leave a partly written file.
            using (FileStream stream = fileInfo.Open(FileMode.Create, FileAccess.Write))
            {
                writableArchive.SaveTo(stream, new CompressionInfo { Type = compressionType });
            }
        }

        public static void SaveTo<TEntry, TVolume>(this AbstractWritableArchive<TEntry, TVolume> writableArchive, FileInfo fileInfo, CompressionInfo compressionInfo) where TEntry : IArchiveEntry where TVolume : IVolume
        {
            using (FileStream stream = fileInfo.Open(FileMode.Create, FileAccess.Write))
            {
                writableArchive.SaveTo(stream, compressionInfo);
            }
        }
    }
}
