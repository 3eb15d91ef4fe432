// Stand-in for SharpCompress 0.10's SharpCompress.Archive.IArchiveEntry (old API), over the SharpCompress 0.34.2 package.
namespace SharpCompress.Archive
{
	// An entry of an archive: its path inside the archive and its unpacked size.
	public interface IArchiveEntry
	{
		string FilePath { get; }
		long Size { get; }
	}
}
