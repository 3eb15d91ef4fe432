/*
 * Scrolls the credits view by a fixed 100 each time the panel is enabled.
 */
using UnityEngine;

public class UI_Credit : MonoBehaviour 
{
	public UIScrollView m_ScrollView;

	float m_fScrollFactor = 100f;

	void OnEnable()
	{
		m_ScrollView.Scroll(m_fScrollFactor);
	}
}
