/*
 * Shows a monster HP bar only while HP is below max and above zero; full or non-positive HP hides
 * the bar at the end of the frame.
 */
using UnityEngine;
using System.Collections;

public class UI_Monster_HPBar : MonoBehaviour 
{
	public UISprite m_FillBar;
	public UISprite m_BackBar;

	public	void UpdateHPBar(int iHP, int iMaxHP)
	{
		if(iMaxHP == iHP || iHP <= 0)
		{
			// The coroutine is started on DDPartySystem instead of this object, so it can still
			// start when this bar is already inactive.
			DDPartySystem.system.StartCoroutine(SetDeactive());
			return;
		}
		else 
		{
			if(gameObject.activeSelf == false)
			{
				gameObject.SetActive(true);
			}
		}
		m_FillBar.fillAmount = Mathf.Clamp01((float)iHP / (float)iMaxHP);

	}

	IEnumerator SetDeactive()
	{
		yield return new WaitForEndOfFrame();
		gameObject.SetActive(false);
	}
}
