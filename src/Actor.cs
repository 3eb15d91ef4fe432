using UnityEngine;

/// <summary>
/// An object spawned from an IObjectPool: OnDeactive hides it and gives it back to its pool.
/// </summary>
public class Actor : MonoBehaviour
{
	public IObjectPool m_ObjectPool;

	public void OnDeactive()
	{
		gameObject.SetActive(false);
		if (m_ObjectPool != null)
			m_ObjectPool.ReturnObject(gameObject);
	}
}
