// Stand-in for SharpCompress 0.10's SharpCompress.Archive.Zip.ZipArchiveEntry (old API), over the SharpCompress 0.34.2 package.
namespace SharpCompress.Archive.Zip
{
	// An entry added to a new zip archive.
	public class ZipArchiveEntry : IArchiveEntry
	{
		readonly SharpCompress.Archives.Zip.ZipArchiveEntry m_Entry;

		internal ZipArchiveEntry(SharpCompress.Archives.Zip.ZipArchiveEntry entry)
		{
			m_Entry = entry;
		}

		public string FilePath
		{
			get { return m_Entry.Key; }
		}

		public long Size
		{
			get { return m_Entry.Size; }
		}
	}
}
