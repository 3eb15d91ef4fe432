using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The object pools by name; a pool is made on its first request, with the prefab "Prefabs/UI/Lobby/&lt;name&gt;".
/// </summary>
public static class ObjectSpawner
{
	private class ObjectPool : IObjectPool
	{
		private string m_strName;
		private string m_strPrefabPath;
		private Stack<GameObject> m_Free = new Stack<GameObject>();

		public ObjectPool(string strName, string strPrefabPath)
		{
			m_strName = strName;
			m_strPrefabPath = strPrefabPath;
		}

		public T SpawnObject2D<T>(Transform parent, Vector3 localPos) where T : Component
		{
			GameObject go = null;
			while (m_Free.Count > 0 && go == null)
				go = m_Free.Pop();
			if (go == null)
			{
				Object prefab = Resources.Load(m_strPrefabPath);
				go = prefab != null ? (GameObject)Object.Instantiate(prefab) : new GameObject(m_strName);
				if (go.GetComponent<T>() == null)
					go.AddComponent<T>();
			}
			Actor actor = go.GetComponent<Actor>();
			if (actor != null)
				actor.m_ObjectPool = this;
			go.transform.parent = parent;
			go.transform.localPosition = localPos;
			go.SetActive(true);
			return go.GetComponent<T>();
		}

		public void ReturnObject(GameObject go)
		{
			m_Free.Push(go);
		}
	}

	private static Dictionary<string, IObjectPool> st_Pools = new Dictionary<string, IObjectPool>();

	public static IObjectPool GetObjectPool(string strPoolName)
	{
		IObjectPool pool;
		if (!st_Pools.TryGetValue(strPoolName, out pool))
		{
			pool = new ObjectPool(strPoolName, "Prefabs/UI/Lobby/" + strPoolName);
			st_Pools[strPoolName] = pool;
		}
		return pool;
	}

	/// <summary>
	/// Makes the pool poolName of the prefab at strPrefabPath (copies are made as they are asked for); an existing
	/// pool of that name is given back.
	/// </summary>
	public static IObjectPool CreateObjectPool<T>(string strPrefabPath, int iPreloadCount, string strPoolName) where T : Component
	{
		IObjectPool pool;
		if (!st_Pools.TryGetValue(strPoolName, out pool))
		{
			pool = new ObjectPool(strPoolName, strPrefabPath);
			st_Pools[strPoolName] = pool;
		}
		return pool;
	}
}
