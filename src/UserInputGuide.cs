using UnityEngine;

/// <summary>
/// The tutorial's input guides: the swipe guides (m_LeftMoveGuide: right, left) and the touch guide (a hand shown
/// at a UI position and turn).
/// </summary>
public class UserInputGuide : MonoSingleton<UserInputGuide>
{
	public GameObject[] m_LeftMoveGuide;
	public GameObject m_TouchGuide;

	public void SetPosition_TouchGuide(bool bShow)
	{
		m_TouchGuide.SetActive(bShow);
	}

	public void SetPosition_TouchGuide(bool bShow, Vector3 vPos)
	{
		SetPosition_TouchGuide(bShow, vPos, Quaternion.identity);
	}

	public void SetPosition_TouchGuide(bool bShow, Vector3 vPos, Quaternion qRot)
	{
		m_TouchGuide.transform.localPosition = vPos;
		m_TouchGuide.transform.localRotation = qRot;
		m_TouchGuide.SetActive(bShow);
	}
}
