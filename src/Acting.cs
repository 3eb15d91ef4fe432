using System.Collections;
using UnityEngine;

/// <summary>A cut-scene: shows its act object for m_fActTime seconds, then calls back.</summary>
public class Acting<T> : MonoSingleton<T> where T : MonoBehaviour
{
	public float m_fActTime = 1f;
	public GameObject m_ActObject;

	protected IEnumerator _Act(EventDelegate.Callback onEnd)
	{
		if (m_ActObject == null)
		{
			m_ActObject = new GameObject("Act");
			m_ActObject.transform.parent = transform;
		}
		m_ActObject.SetActive(true);
		yield return new WaitForSeconds(m_fActTime);
		m_ActObject.SetActive(false);
		onEnd();
	}
}
