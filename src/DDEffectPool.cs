using UnityEngine;

/// <summary>
/// The pool of effect objects (its children), made on first use and kept across scenes. SceneChange puts every
/// effect back, inactive, before the scene changes.
/// </summary>
public class DDEffectPool : MonoBehaviour
{
	private static DDEffectPool st_EffectPool;

	public static bool isCreate
	{
		get { return st_EffectPool != null; }
	}

	public static DDEffectPool GetEffectPool()
	{
		if (st_EffectPool == null)
		{
			st_EffectPool = new GameObject("DDEffectPool").AddComponent<DDEffectPool>();
			DontDestroyOnLoad(st_EffectPool.gameObject);
		}
		return st_EffectPool;
	}

	public void SceneChange()
	{
		foreach (Transform effect in transform)
			effect.gameObject.SetActive(false);
	}
}
