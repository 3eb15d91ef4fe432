using UnityEngine;

/// <summary>
/// A pool of copies of one prefab: SpawnObject2D reuses a returned copy or makes a new one.
/// </summary>
public interface IObjectPool
{
	/// <summary>An active copy parented under parent at localPos; its T component.</summary>
	T SpawnObject2D<T>(Transform parent, Vector3 localPos) where T : Component;

	/// <summary>Takes back an inactive copy for reuse.</summary>
	void ReturnObject(GameObject go);
}
