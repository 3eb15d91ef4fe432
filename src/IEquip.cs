/// <summary>
/// One item the player owns: its reference data, enchant level and total exp, the exp bounds of its level
/// (Item_ExpList), the cost of one enchant material (Item_GradeList), the hero wearing it, its ability and its set.
/// </summary>
public class IEquip
{
	public static int st_iMaxGrade = 6;

	public DDEquipInfo m_EquipInfo;
	public int m_iLevel = 1;
	public int m_iExp = 0;
	public int m_iLastReqExp;
	public int m_iReqExp;
	public int m_iUseCoin;
	public CurrencyType m_UpgradeCurrency;
	public DDPlayerCharacter mountCharacter;
	public DDAbility m_Ability;
	public DDSetEquipInfo m_SetEquipInfo;

	public IEquip(int iIndex, int iItemID, int iLevel, int iExp)
	{
		m_EquipInfo = Singleton<DDGameDataParser>.instance.GetEquipInfo(iItemID);
		m_EquipInfo.index = iIndex;
		m_iLevel = iLevel;
		m_iExp = iExp;
		m_iUseCoin = Singleton<DDGameDataParser>.instance.GetItemUseCoin(m_EquipInfo.grade, out m_UpgradeCurrency);
		if (m_EquipInfo.abilityID != 0)
			m_Ability = Singleton<DDGameDataParser>.instance.CreateAbility(m_EquipInfo.abilityID, 1, false);
		MonoSingleton<DDInventory>.instance.m_SetItemInfo.TryGetValue(m_EquipInfo.setID, out m_SetEquipInfo);
		UpdateReqExp();
	}

	/// <summary>Sets m_iLastReqExp and m_iReqExp, the total exp at the start and end of m_iLevel.</summary>
	public void UpdateReqExp()
	{
		m_iLastReqExp = Singleton<DDGameDataParser>.instance.GetItemReqExp(m_iLevel - 1);
		m_iReqExp = Singleton<DDGameDataParser>.instance.GetItemReqExp(m_iLevel);
	}

	/// <summary>The number of items in the item's set; 0 without a set.</summary>
	public int GetMaxSetEquipCount()
	{
		if (m_EquipInfo.setID == 0)
			return 0;
		return Singleton<DDGameDataParser>.instance.GetSetEquipCount(m_EquipInfo.setID);
	}

	/// <summary>The number of items of the item's set its wearer wears; 0 when it is not worn or has no set.</summary>
	public int GetCharacter_Mount_SetEquipCount()
	{
		if (mountCharacter == null || m_EquipInfo.setID == 0)
			return 0;
		DDEquipSystem equip = mountCharacter.m_EquipSystem;
		int iCount = 0;
		foreach (IEquip item in new IEquip[] { equip.m_Head, equip.m_Body, equip.m_Weapon })
			if (item != null && item.m_EquipInfo.setID == m_EquipInfo.setID)
				++iCount;
		return iCount;
	}

	/// <summary>How far the item is through its level's exp, 0..1.</summary>
	public float GetExpValue()
	{
		if (m_iReqExp == m_iLastReqExp)
			return 1f;
		return (float)(m_iExp - m_iLastReqExp) / (m_iReqExp - m_iLastReqExp);
	}

	/// <summary>Whether the hero may wear the item: its class is the hero's or COMMON_.</summary>
	public bool CheckClass(DDPlayerCharacter character)
	{
		return m_EquipInfo.equipClass == DDCHARACTERCLASS_.COMMON_ || m_EquipInfo.equipClass == character.m_CharacterInfo.charClass;
	}
}
