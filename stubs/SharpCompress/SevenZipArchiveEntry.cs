// Stand-in for SharpCompress 0.10's SharpCompress.Archive.SevenZip.SevenZipArchiveEntry (old API), over the SharpCompress 0.34.2 package.
using System.IO;

namespace SharpCompress.Archive.SevenZip
{
	// A file in a 7z archive.
	public class SevenZipArchiveEntry : IArchiveEntry
	{
		readonly SharpCompress.Archives.SevenZip.SevenZipArchiveEntry m_Entry;

		internal SevenZipArchiveEntry(SharpCompress.Archives.SevenZip.SevenZipArchiveEntry entry)
		{
			m_Entry = entry;
		}

		// The path inside the archive, '/'-separated as 7z stores it.
		public string FilePath
		{
			get { return m_Entry.Key; }
		}

		public long Size
		{
			get { return m_Entry.Size; }
		}

		// A stream of the unpacked bytes, which the caller disposes; null for an empty file, which has
		// no packed data.
		public Stream OpenEntryStream()
		{
			return m_Entry.OpenEntryStream();
		}
	}
}
