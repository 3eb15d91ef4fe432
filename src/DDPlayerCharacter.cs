using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One hero, on its own object under DDPlayer's: its reference data, level and exp, what it wears, its class skill
/// line (m_ClassSkillList, index = step - 1; steps 1..m_iClassSkillStep learned; m_iActiveClassSkillNumber = the
/// steps in its four slots, 0 = empty) and the weapon skill it fires (the worn weapon's skill, else its own).
/// </summary>
public class DDPlayerCharacter : MonoBehaviour
{
	public uint m_iCharID;
	public int m_iLevel = 1;
	public int m_iExp = 0;
	public bool isPurchased = false;
	public DDCharacterInfo m_CharacterInfo;
	public DDEquipSystem m_EquipSystem = new DDEquipSystem();
	public int m_iClassSkillStep = 0;
	public int[] m_iActiveClassSkillNumber = new int[4];
	public List<DDAbility> m_ClassSkillList = new List<DDAbility>();
	public Ability_WeaponSkill m_SpecifyWeaponSkill;

	private Ability_WeaponSkill m_WeaponSkill;

	/// <summary>Makes the hero iCharID (Character_ChrList) at iLevel, with its class skills and own weapon skill.</summary>
	public void Init(uint iCharID, int iLevel)
	{
		m_iCharID = iCharID;
		m_iLevel = iLevel;
		m_CharacterInfo = Singleton<DDGameDataParser>.instance.GetCharacterInfo(iCharID);
		m_ClassSkillList = Singleton<DDGameDataParser>.instance.CreateClassSkillList(m_CharacterInfo.charClass);
		foreach (DDAbility ability in m_ClassSkillList)
			ability.transform.parent = transform;
		if (m_CharacterInfo.weaponSkillNumber != 0)
		{
			m_WeaponSkill = Singleton<DDGameDataParser>.instance.CreateAbility(m_CharacterInfo.weaponSkillNumber, 1, false) as Ability_WeaponSkill;
			m_WeaponSkill.transform.parent = transform;
		}
		UpdateStats_OnlyCharacter();
	}

	public DDAbility GetClassSkill(int iStep)
	{
		return m_ClassSkillList[iStep - 1];
	}

	/// <summary>The stat at the hero's level plus the same-named stats of the items it wears.</summary>
	public int GetFinalStat(DDSTAT_ eStat)
	{
		int iValue = m_CharacterInfo.originalLevelStats.GetStat(eStat);
		DDEQUIPSTAT_ eEquipStat;
		if (Enum.TryParse(eStat.ToString(), out eEquipStat))
			foreach (IEquip item in new IEquip[] { m_EquipSystem.m_Head, m_EquipSystem.m_Body, m_EquipSystem.m_Weapon })
				if (item != null)
					iValue += item.m_EquipInfo.stats.GetStat(eEquipStat);
		return iValue;
	}

	/// <summary>
	/// Refreshes what depends on the worn items: the worn weapon's skill (Item_SpecifyWeaponSkill, else none) and
	/// the weapon skill the hero fires (that, else its own).
	/// </summary>
	public void UpdateStats_OnlyCharacter()
	{
		int iSkillID = 0;
		if (m_EquipSystem.m_Weapon != null)
			MonoSingleton<DDInventory>.instance.m_SpecifyWeaponSkillInfo.TryGetValue(m_EquipSystem.m_Weapon.m_EquipInfo.id, out iSkillID);
		DDAbility ability = m_EquipSystem.m_SpecifyWeaponAbility;
		if (ability != null && ability.m_AbilityInfo.id != iSkillID)
		{
			Destroy(ability.gameObject);
			ability = null;
		}
		if (ability == null && iSkillID != 0)
		{
			ability = Singleton<DDGameDataParser>.instance.CreateAbility(iSkillID, 1, false);
			ability.transform.parent = transform;
		}
		m_EquipSystem.m_SpecifyWeaponAbility = ability;
		m_SpecifyWeaponSkill = ability as Ability_WeaponSkill;
		if (m_SpecifyWeaponSkill == null)
			m_SpecifyWeaponSkill = m_WeaponSkill;
	}

	/// <summary>Abilities given to the hero besides its class skills.</summary>
	public List<DDAbility> m_AbilityList = new List<DDAbility>();
	/// <summary>The weapon skill gauge needed to fire m_SpecifyWeaponSkill.</summary>
	public int m_iMaxGage;

	/// <summary>How far the hero is through its level's exp, 0..1 (Character_ExpList).</summary>
	public float GetExpValue()
	{
		int iLastReqExp = Singleton<DDGameDataParser>.instance.GetCharacterReqExp(m_iLevel - 1);
		int iReqExp = Singleton<DDGameDataParser>.instance.GetCharacterReqExp(m_iLevel);
		if (iReqExp == iLastReqExp)
			return 1f;
		return (float)(m_iExp - iLastReqExp) / (iReqExp - iLastReqExp);
	}

	/// <summary>A class skill takes its step's place in m_ClassSkillList; any other ability joins m_AbilityList.</summary>
	public void SetSkill(DDAbility ability)
	{
		if (ability.m_ClassSkillInfo != null)
			m_ClassSkillList[ability.m_ClassSkillInfo.step - 1] = ability;
		else
			m_AbilityList.Add(ability);
	}

	public void SetMaxGage(int iMaxGage)
	{
		m_iMaxGage = iMaxGage;
	}

	/// <summary>The hero is dashing (speed item).</summary>
	[NonSerialized] public bool m_bDash = false;

	/// <summary>The hero dashes ahead (the speed item's effect).</summary>
	public void UseSpeedItem(bool bAuto)
	{
		m_bDash = true;
		CLogger.Log("DDPlayerCharacter::UseSpeedItem - " + m_CharacterInfo.name + " dashes");
	}

	/// <summary>Fires the hero's weapon skill.</summary>
	public void UseWeaponSkill()
	{
		if (m_SpecifyWeaponSkill == null)
			return;
		CLogger.Log("DDPlayerCharacter::UseWeaponSkill - " + m_CharacterInfo.name + " fires " + m_SpecifyWeaponSkill.m_AbilityInfo.charName);
	}

	/// <summary>The hero's passive value of the stat, x1000.</summary>
	public int GetPassiveState(DDSTAT_ eStat)
	{
		return GetFinalStat(eStat) * 1000;
	}
}
