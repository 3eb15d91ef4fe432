// Stand-in for SharpCompress 0.10's SharpCompress.Archive.Zip.ZipArchive (old API; writing only), over the SharpCompress 0.34.2 package.
using System;
using System.Collections.Generic;
using System.IO;
using SharpCompress.Common;
using SharpCompress.Common.Zip;
using SharpCompress.Writers;

namespace SharpCompress.Archive.Zip
{
	// A new zip archive: entries are added, then SaveTo writes the zip. ZipVolume is the package's
	// SharpCompress.Common.Zip.ZipVolume (the old API had a type of the same full name); a new
	// archive has none.
	public class ZipArchive : AbstractWritableArchive<ZipArchiveEntry, ZipVolume>
	{
		readonly SharpCompress.Archives.Zip.ZipArchive m_Archive;
		readonly List<ZipArchiveEntry> m_Entries = new List<ZipArchiveEntry>();

		ZipArchive(SharpCompress.Archives.Zip.ZipArchive archive)
		{
			m_Archive = archive;
		}

		public static ZipArchive Create()
		{
			return new ZipArchive(SharpCompress.Archives.Zip.ZipArchive.Create());
		}

		public override ZipArchiveEntry AddEntry(string key, Stream source, bool closeStream, long size = 0, DateTime? modified = null)
		{
			ZipArchiveEntry entry = new ZipArchiveEntry(m_Archive.AddEntry(key, source, closeStream, size, modified));
			m_Entries.Add(entry);
			return entry;
		}

		public override void SaveTo(Stream stream, CompressionInfo compressionInfo)
		{
			WriterOptions options = new WriterOptions(compressionInfo.Type);
			options.LeaveStreamOpen = true;
			m_Archive.SaveTo(stream, options);
		}

		public override ICollection<ZipArchiveEntry> Entries
		{
			get { return m_Entries.AsReadOnly(); }
		}

		public override ICollection<ZipVolume> Volumes
		{
			get { return m_Archive.Volumes; }
		}

		// Closes the sources that were added with closeStream set.
		public override void Dispose()
		{
			m_Archive.Dispose();
		}
	}
}
