// Stand-in for SharpCompress 0.10's SharpCompress.Archive.AbstractWritableArchive<TEntry,TVolume> (old API), over the SharpCompress 0.34.2 package.
using System;
using System.IO;
using SharpCompress.Common;

namespace SharpCompress.Archive
{
	// An archive that entries are added to and that is then written out. The helpers in
	// src/SharpCompress/Archive/AbstractWritableArchiveExtensions.cs are built on these two members.
	public abstract class AbstractWritableArchive<TEntry, TVolume> : AbstractArchive<TEntry, TVolume>
		where TEntry : IArchiveEntry
		where TVolume : IVolume
	{
		// The source is read when the archive is saved. With closeStream set, the archive closes the
		// source when it is disposed.
		public abstract TEntry AddEntry(string key, Stream source, bool closeStream, long size = 0, DateTime? modified = null);

		// Writes every entry to stream with the given compression; stream is left open.
		public abstract void SaveTo(Stream stream, CompressionInfo compressionInfo);
	}
}
