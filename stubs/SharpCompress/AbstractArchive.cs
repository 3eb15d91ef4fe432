// Stand-in for SharpCompress 0.10's SharpCompress.Archive.AbstractArchive<TEntry,TVolume> (old API), over the SharpCompress 0.34.2 package.
using System;
using System.Collections.Generic;
using SharpCompress.Common;

namespace SharpCompress.Archive
{
	// IVolume is the package's SharpCompress.Common.IVolume: the old API had an interface of the same full name.
	public abstract class AbstractArchive<TEntry, TVolume> : IDisposable
		where TEntry : IArchiveEntry
		where TVolume : IVolume
	{
		public abstract ICollection<TEntry> Entries { get; }
		public abstract ICollection<TVolume> Volumes { get; }
		public abstract void Dispose();
	}
}
