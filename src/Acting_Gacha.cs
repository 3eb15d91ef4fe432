using UnityEngine;

/// <summary>The gacha cut-scene: shows the drawn item's icon and name for m_fActTime seconds, then calls back.</summary>
public class Acting_Gacha : Acting<Acting_Gacha>
{
	public IEquip m_Item;

	public void StartAct(IEquip item, EventDelegate.Callback onEnd)
	{
		m_Item = item;
		CLogger.Log(string.Format("Acting_Gacha::StartAct - {0} ({1}, grade {2})", item.m_EquipInfo.name, item.m_EquipInfo.iconName, item.m_EquipInfo.grade));
		StartCoroutine(_Act(onEnd));
	}
}
