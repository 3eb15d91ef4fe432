using System;
using UnityEngine;

/// <summary>
/// Helpers for loading the player models and handling their child objects.
/// </summary>
public static class DataCentre
{
	/// <summary>
	/// The direct child of that name, or null.
	/// </summary>
	public static GameObject getChild(GameObject parent, string name)
	{
		Transform t = parent.transform.Find(name);
		return t != null ? t.gameObject : null;
	}

	public static void ChildDestroy(GameObject obj)
	{
		UnityEngine.Object.Destroy(obj);
	}

	/// <summary>
	/// The asset at path from the downloaded asset bundles. This build ships no asset bundles, so no
	/// bundle holds any path: null, and the callers load from Resources instead.
	/// </summary>
	public static UnityEngine.Object LoadAssetBundle(string path, Type type)
	{
		return null;
	}

	/// <summary>
	/// Puts obj and everything below it on the layer.
	/// </summary>
	public static void SetLayerChildren(GameObject obj, int layer)
	{
		foreach (Transform t in obj.GetComponentsInChildren<Transform>(true))
			t.gameObject.layer = layer;
	}

	/// <summary>
	/// Destroys every child of obj.
	/// </summary>
	public static void removeAllChild(GameObject obj)
	{
		foreach (Transform child in obj.transform)
			UnityEngine.Object.Destroy(child.gameObject);
	}

	/// <summary>
	/// The clip at path, from an asset bundle or else from Resources.
	/// </summary>
	public static AnimationClip LoadAnimationClip(string path)
	{
		return (LoadAssetBundle(path, typeof(AnimationClip)) ?? Resources.Load(path, typeof(AnimationClip))) as AnimationClip;
	}
}
