using System.Collections.Generic;
using UnityEngine;

/// <summary>The blacksmith cut-scene after an enchant or compose: shows the act for m_fActTime seconds, then calls back.</summary>
public class Acting_BlackSmith : Acting<Acting_BlackSmith>
{
	public IEquip m_ResultEquip;

	public void StartActing(IEquip result, List<IEquip> materials, bool bEnchant, EventDelegate.Callback onEnd, int iGainExp, int iPrevLevel, float fPrevExpRate)
	{
		m_ResultEquip = result;
		CLogger.Log(string.Format("Acting_BlackSmith::StartActing - {0} {1} Lv.{2} (was Lv.{3}), {4} materials, +{5} exp", bEnchant ? "enchant" : "compose", result.m_EquipInfo.name, result.m_iLevel, iPrevLevel, materials.Count, iGainExp));
		StartCoroutine(_Act(onEnd));
	}
}
