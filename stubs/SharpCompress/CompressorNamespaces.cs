// Stand-in for SharpCompress 0.10's namespaces SharpCompress.Compressor.LZMA and SharpCompress.Compressor.PPMd (old API):
// src imports them without using a type from them; each holds one internal type so that the namespace exists.
namespace SharpCompress.Compressor.LZMA
{
	internal static class LzmaNamespace
	{
	}
}

namespace SharpCompress.Compressor.PPMd
{
	internal static class PPMdNamespace
	{
	}
}
