using System.Collections.Generic;

/// <summary>
/// The player's items, kept across scenes, with the item tables they need: the equipment sets and the skills that
/// belong to particular weapons. indexInven holds the owned items by their index; m_MaterialEquipList and
/// m_UpgradeEquip are the materials and the result of the last enchant or compose.
/// </summary>
public class DDInventory : MonoSingleton<DDInventory>
{
	public Dictionary<int, DDSetEquipInfo> m_SetItemInfo = new Dictionary<int, DDSetEquipInfo>();
	public Dictionary<int, int> m_SpecifyWeaponSkillInfo = new Dictionary<int, int>();
	public Dictionary<int, IEquip> indexInven = new Dictionary<int, IEquip>();
	public List<IEquip> m_MaterialEquipList = new List<IEquip>();
	public IEquip m_UpgradeEquip;

	protected override void Awake()
	{
		base.Awake();
		DontDestroyOnLoad(gameObject);
	}

	/// <summary>Reads the Item_SetItemList table: set id to the set's name and skill.</summary>
	public void LoadSetItemInfo()
	{
		SQLiteQuery query = Singleton<GameDB>.instance.GetDBConnection(DDDBLIST_.Reference).GetQuary("Select * From Item_SetItemList");
		while (query.Step())
		{
			DDSetEquipInfo info = new DDSetEquipInfo();
			info.name = query.GetString("name");
			info.skillIcon = query.GetString("skill_icon");
			info.skillToolTip = query.GetString("skill_tooltip");
			info.skillStat = query.GetInt32(query.GetOrdinal("skill_stat"));
			m_SetItemInfo[query.GetInt32(query.GetOrdinal("set_id"))] = info;
		}
		query.Close();
	}

	/// <summary>Reads the Item_SpecifyWeaponSkill table: weapon item id to its skill id.</summary>
	public void LoadSpecifyWeaponSkillInfo()
	{
		SQLiteQuery query = Singleton<GameDB>.instance.GetDBConnection(DDDBLIST_.Reference).GetQuary("Select * From Item_SpecifyWeaponSkill");
		while (query.Step())
			m_SpecifyWeaponSkillInfo[query.GetInt32(query.GetOrdinal("item_id"))] = query.GetInt32(query.GetOrdinal("skill_id"));
		query.Close();
	}

	/// <summary>A new level-1 item of that Item_EquipList id, under the next free index (highest + 1).</summary>
	public IEquip AddEquip(int iItemID)
	{
		int iIndex = 0;
		foreach (int i in indexInven.Keys)
			if (i > iIndex)
				iIndex = i;
		IEquip item = new IEquip(iIndex + 1, iItemID, 1, 0);
		indexInven[iIndex + 1] = item;
		return item;
	}
}
