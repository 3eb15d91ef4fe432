using System.Collections.Generic;

/// <summary>
/// The player's items, kept across scenes, with the item tables they need: the equipment sets and the skills that
/// belong to particular weapons.
/// </summary>
public class DDInventory : MonoSingleton<DDInventory>
{
	public Dictionary<int, string> m_SetItemInfo = new Dictionary<int, string>();
	public Dictionary<int, int> m_SpecifyWeaponSkillInfo = new Dictionary<int, int>();

	protected override void Awake()
	{
		base.Awake();
		DontDestroyOnLoad(gameObject);
	}

	/// <summary>Reads the Item_SetItemList table: set id to set name.</summary>
	public void LoadSetItemInfo()
	{
		SQLiteQuery query = Singleton<GameDB>.instance.GetDBConnection(DDDBLIST_.Reference).GetQuary("Select * From Item_SetItemList");
		while (query.Step())
			m_SetItemInfo[query.GetInt32(query.GetOrdinal("set_id"))] = query.GetString("name");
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
}
