using UnityEngine;

/// <summary>
/// Scene singleton: instance is the live component, else one found in the scene, else a new object carrying it.
/// </summary>
public class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
	static T m_Instance;

	public static T instance
	{
		get
		{
			if (m_Instance == null)
			{
				m_Instance = (T)FindObjectOfType(typeof(T));
				if (m_Instance == null)
					m_Instance = new GameObject(typeof(T).Name).AddComponent<T>();
			}
			return m_Instance;
		}
		set { m_Instance = value; }
	}

	public static bool isCreated
	{
		get { return m_Instance != null; }
	}

	protected virtual void Awake()
	{
		if (m_Instance == null)
			m_Instance = this as T;
	}
}
