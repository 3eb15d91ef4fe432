using UnityEngine;

/// <summary>
/// Plays one named effect: its object (a child of the effect pool) is made by InitEffectCaller and shown by Play,
/// under the point (ATTACH_) or at its position (ROOT_); Stop hides it, UnloadEffect destroys it.
/// </summary>
public class DDEffectCaller
{
	private GameObject m_Effect;
	private EFFECTCALLTYPE_ m_eCallType;

	public void InitEffectCaller(string strEffectName, EFFECTCALLTYPE_ eCallType, Transform parent)
	{
		m_eCallType = eCallType;
		m_Effect = new GameObject(strEffectName);
		m_Effect.transform.parent = parent != null ? parent : DDEffectPool.GetEffectPool().transform;
		m_Effect.SetActive(false);
	}

	public void Play(Transform point)
	{
		if (m_eCallType == EFFECTCALLTYPE_.ATTACH_)
			m_Effect.transform.parent = point;
		Play(point.position);
	}

	public void Play(Vector3 vPos)
	{
		m_Effect.transform.position = vPos;
		m_Effect.SetActive(true);
		CLogger.Log("DDEffectCaller::Play - " + m_Effect.name);
	}

	public void Stop()
	{
		if (m_Effect != null)
			m_Effect.SetActive(false);
	}

	public Transform GetEffect()
	{
		return m_Effect != null ? m_Effect.transform : null;
	}

	public void UnloadEffect()
	{
		if (m_Effect != null)
			Object.Destroy(m_Effect);
		m_Effect = null;
	}
}
