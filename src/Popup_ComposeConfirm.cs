/*
 * Each time it is enabled, hides every icon slot and then shows and fills one slot per equip in
 * the compose list, so the slot array must be at least as long as that list.
 */
using UnityEngine;
public class Popup_ComposeConfirm : MonoSingleton<Popup_ComposeConfirm>
{
	public Button_ItemIcon[] m_EquipIconList;

	public void OnEnable()
	{
		for(int i = 0; i < m_EquipIconList.Length; ++i)
		{
			m_EquipIconList[i].gameObject.SetActive(false);
		}

		for(int i = 0; i < UI_Compose.instance.composeEquipList.Count; ++i)
		{
			m_EquipIconList[i].gameObject.SetActive(true);
			m_EquipIconList[i].UpdateEquip(UI_Compose.instance.composeEquipList[i]);
		}
	}

	public void Close()
	{
		gameObject.SetActive(false);
	}
}
