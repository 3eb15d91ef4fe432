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

	/// <summary>Puts the item on the hero in its part's slot; an item already there comes off. Saves.</summary>
	public void Mount(IEquip item, DDPlayerCharacter character)
	{
		if (item.mountCharacter != null)
			Unmount(item);
		DDEquipSystem equip = character.m_EquipSystem;
		IEquip old = GetPart(equip, item.m_EquipInfo.part);
		if (old != null)
			old.mountCharacter = null;
		SetPart(equip, item.m_EquipInfo.part, item);
		item.mountCharacter = character;
		character.UpdateStats_OnlyCharacter();
		MonoSingleton<DDPlayer>.instance.SaveData();
	}

	/// <summary>Takes the item off its wearer. Saves.</summary>
	public void Unmount(IEquip item)
	{
		DDPlayerCharacter character = item.mountCharacter;
		if (character == null)
			return;
		if (GetPart(character.m_EquipSystem, item.m_EquipInfo.part) == item)
			SetPart(character.m_EquipSystem, item.m_EquipInfo.part, null);
		item.mountCharacter = null;
		character.UpdateStats_OnlyCharacter();
		MonoSingleton<DDPlayer>.instance.SaveData();
	}

	/// <summary>Deletes the item from the inventory (taking it off first). Saves.</summary>
	public void RemoveEquip(IEquip item)
	{
		_Remove(item);
		MonoSingleton<DDPlayer>.instance.SaveData();
	}

	/// <summary>
	/// Feeds the materials into the target: they are consumed, iCost of eCurrency is paid, the target gains each
	/// material's grade exp and rises a level at each level's exp (up to its grade's max level). m_UpgradeEquip and
	/// m_MaterialEquipList tell what happened. Saves.
	/// </summary>
	public void Enchant(IEquip target, List<IEquip> materials, CurrencyType eCurrency, int iCost)
	{
		MonoSingleton<DDPlayer>.instance.SubtractResources(eCurrency, iCost);
		m_MaterialEquipList = new List<IEquip>(materials);
		foreach (IEquip material in materials)
		{
			target.m_iExp += Singleton<DDGameDataParser>.instance.GetExpectedExp(material.m_EquipInfo.grade);
			_Remove(material);
		}
		int iMaxLevel = Singleton<DDGameDataParser>.instance.GetItemMaxLevel(target.m_EquipInfo.grade);
		while (target.m_iLevel < iMaxLevel && target.m_iExp >= target.m_iReqExp)
		{
			++target.m_iLevel;
			target.UpdateReqExp();
		}
		m_UpgradeEquip = target;
		MonoSingleton<DDPlayer>.instance.SaveData();
	}

	/// <summary>
	/// Combines the two items into one new item of the next grade and the same part (the first such Item_EquipList
	/// row), paying iCost of eCurrency; both are consumed. m_UpgradeEquip is the new item. Saves.
	/// </summary>
	public void Compose(IEquip first, IEquip second, CurrencyType eCurrency, int iCost)
	{
		int iResultID = 0;
		foreach (DDEquipInfo info in Singleton<DDGameDataParser>.instance.GetEquipInfoList())
			if (info.grade == first.m_EquipInfo.grade + 1 && info.part == first.m_EquipInfo.part && (iResultID == 0 || info.id < iResultID))
				iResultID = info.id;
		MonoSingleton<DDPlayer>.instance.SubtractResources(eCurrency, iCost);
		m_MaterialEquipList = new List<IEquip> { first, second };
		_Remove(first);
		_Remove(second);
		m_UpgradeEquip = AddEquip(iResultID);
		MonoSingleton<DDPlayer>.instance.SaveData();
	}

	void _Remove(IEquip item)
	{
		if (item.mountCharacter != null)
		{
			DDPlayerCharacter character = item.mountCharacter;
			SetPart(character.m_EquipSystem, item.m_EquipInfo.part, null);
			item.mountCharacter = null;
			character.UpdateStats_OnlyCharacter();
		}
		indexInven.Remove(item.m_EquipInfo.index);
	}

	static IEquip GetPart(DDEquipSystem equip, DDEQUIPPART_ ePart)
	{
		switch (ePart)
		{
		case DDEQUIPPART_.HEAD_: return equip.m_Head;
		case DDEQUIPPART_.BODY_: return equip.m_Body;
		default: return equip.m_Weapon;
		}
	}

	static void SetPart(DDEquipSystem equip, DDEQUIPPART_ ePart, IEquip item)
	{
		switch (ePart)
		{
		case DDEQUIPPART_.HEAD_: equip.m_Head = item; break;
		case DDEQUIPPART_.BODY_: equip.m_Body = item; break;
		default: equip.m_Weapon = item; break;
		}
	}
}
