// Stand-in for SharpCompress 0.10's SharpCompress.Common.CompressionInfo (old API), over the SharpCompress 0.34.2 package.
namespace SharpCompress.Common
{
	// CompressionType is the package's SharpCompress.Common.CompressionType: the old API had an enum
	// of the same full name with the same member names (None, Deflate, BZip2, LZMA, PPMd, ...).
	public class CompressionInfo
	{
		public CompressionType Type { get; set; }
	}
}
