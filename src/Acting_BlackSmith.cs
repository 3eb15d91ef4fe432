using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>The blacksmith cut-scene after an enchant or compose: shows the act for m_fActTime seconds, then calls back.</summary>
public class Acting_BlackSmith : MonoSingleton<Acting_BlackSmith>
{
	public float m_fActTime = 1f;
	public GameObject m_ActObject;
	public IEquip m_ResultEquip;

	public void StartActing(IEquip result, List<IEquip> materials, bool bEnchant, EventDelegate.Callback onEnd, int iGainExp, int iPrevLevel, float fPrevExpRate)
	{
		m_ResultEquip = result;
		CLogger.Log(string.Format("Acting_BlackSmith::StartActing - {0} {1} Lv.{2} (was Lv.{3}), {4} materials, +{5} exp", bEnchant ? "enchant" : "compose", result.m_EquipInfo.name, result.m_iLevel, iPrevLevel, materials.Count, iGainExp));
		StartCoroutine(_Act(onEnd));
	}

	IEnumerator _Act(EventDelegate.Callback onEnd)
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
