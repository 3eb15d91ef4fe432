// Stand-in for SharpCompress 0.10's SharpCompress.Archive.SevenZip.SevenZipArchive (old API), over the SharpCompress 0.34.2 package.
using System.Collections.Generic;
using System.IO;
using SharpCompress.Common.SevenZip;
using SharpCompress.Readers;

namespace SharpCompress.Archive.SevenZip
{
	// SevenZipVolume is the package's SharpCompress.Common.SevenZip.SevenZipVolume: the old API had a
	// type of the same full name.
	public class SevenZipArchive : AbstractArchive<SevenZipArchiveEntry, SevenZipVolume>
	{
		readonly SharpCompress.Archives.SevenZip.SevenZipArchive m_Archive;
		readonly ICollection<SevenZipArchiveEntry> m_Entries;

		SevenZipArchive(SharpCompress.Archives.SevenZip.SevenZipArchive archive)
		{
			m_Archive = archive;
			// Only files are entries: directories are left out.
			List<SevenZipArchiveEntry> entries = new List<SevenZipArchiveEntry>();
			foreach (SharpCompress.Archives.SevenZip.SevenZipArchiveEntry entry in archive.Entries)
			{
				if (!entry.IsDirectory)
				{
					entries.Add(new SevenZipArchiveEntry(entry));
				}
			}
			m_Entries = entries.AsReadOnly();
		}

		// The stream stays open when the archive is disposed; the caller owns it.
		public static SevenZipArchive Open(Stream stream)
		{
			ReaderOptions options = new ReaderOptions();
			options.LeaveStreamOpen = true;
			return new SevenZipArchive(SharpCompress.Archives.SevenZip.SevenZipArchive.Open(stream, options));
		}

		// True when the file starts with the 7z signature; false for a missing file.
		public static bool IsSevenZipFile(string filePath)
		{
			if (!File.Exists(filePath))
			{
				return false;
			}
			return SharpCompress.Archives.SevenZip.SevenZipArchive.IsSevenZipFile(filePath);
		}

		public override ICollection<SevenZipArchiveEntry> Entries
		{
			get { return m_Entries; }
		}

		public override ICollection<SevenZipVolume> Volumes
		{
			get { return m_Archive.Volumes; }
		}

		public override void Dispose()
		{
			m_Archive.Dispose();
		}
	}
}
