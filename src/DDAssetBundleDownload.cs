using System.Collections;
using UnityEngine;

/// <summary>
/// The asset bundles: art packs that the "DownloadAssetBundle" scene fetches after install. That scene records the
/// download in PlayerPrefs "AssetBundleVersionDownloaded" (1). This game's art ships in Resources, so loading the
/// bundles at start has none to open.
/// </summary>
public static class DDAssetBundleDownload
{
	public static bool IsAssetBundeVersionDownloaded()
	{
		return PlayerPrefs.GetInt("AssetBundleVersionDownloaded", 0) == 1;
	}

	/// <summary>Loads the downloaded bundles over a frame, then runs callback.</summary>
	public static IEnumerator LoadAssetBundle(EventDelegate.Callback callback)
	{
		yield return null;
		if (callback != null)
			callback();
	}
}
