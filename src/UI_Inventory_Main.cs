using UnityEngine;

/// <summary>
/// The inventory list window: which items it lists for (the mode and the item being enchanted or composed) and the
/// order the slots ask for.
/// </summary>
public class UI_Inventory_Main : MonoSingleton<UI_Inventory_Main>
{
	public INVENTORYMODE_ m_Mode = INVENTORYMODE_.Normal_;
	public IEquip m_FocusEquip;
	public EQUIPSORT_ m_EquipSort = EQUIPSORT_.DEFAULT_;

	public void UpdateInventory(INVENTORYMODE_ eMode, IEquip focusEquip, bool bKeepScroll)
	{
		m_Mode = eMode;
		m_FocusEquip = focusEquip;
		CLogger.Log(string.Format("UI_Inventory_Main::UpdateInventory - {0}, {1} items", eMode, MonoSingleton<DDInventory>.instance.indexInven.Count));
	}

	public void SortEquipClick(EQUIPSORT_ eSort)
	{
		m_EquipSort = eSort;
		UpdateInventory(m_Mode, m_FocusEquip, false);
	}

	public void SortDefault()
	{
		m_EquipSort = EQUIPSORT_.DEFAULT_;
	}
}
