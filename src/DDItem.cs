using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An item lying in the level (dropped by a monster); activeItemList holds the live ones. PickUp counts it for
/// the stage's star conditions and removes it.
/// </summary>
public class DDItem : DDObject
{
	public static List<DDItem> activeItemList = new List<DDItem>();

	public GameManager.ItemType m_ItemType;

	public void PickUp()
	{
		GameManager.getInstance().AddItemNum(m_ItemType);
		activeItemList.Remove(this);
		gameObject.SetActive(false);
		CLogger.Log("DDItem::PickUp - " + m_ItemType);
	}
}
