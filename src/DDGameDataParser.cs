/*
 * Turns the reference database's tables into game objects, reading each table through GameDB's
 * Reference connection. Most getters load their table into a private dictionary or list on first
 * call and serve later calls from that cache. Some lookups (Character_GradeList,
 * Character_ExpList, Pet_UpgradeList, currency names) scan their whole table on every call
 * instead. Character, monster and equip getters hand out clones, so callers can change stats
 * without touching the cache; pets, stages, themes and the equip list are shared objects.
 * SetStageMonsterData fills a per-stage monster set, which GetStageMonsterInfo serves until the
 * next stage replaces it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's data tables as objects. Each getter reads its table from the reference database on first use.
/// </summary>
public class DDGameDataParser : Singleton<DDGameDataParser>
{
	/// <summary>
	/// Set once by ForceAwake; nothing else reads it, and no table is loaded by waking.
	/// </summary>
	private bool m_bAwake = false;

	/// <summary>
	/// Keyed by Character_ChrList.item_id cast to uint; the values are the parser's originals and
	/// GetCharacterInfo only hands out clones.
	/// </summary>
	private Dictionary<uint, DDCharacterInfo> m_CharacterInfo;
	private Dictionary<int, MonsterInfo> m_MonsterInfo;
	private Dictionary<int, DDAbilityInfo> m_AbilityInfo;
	/// <summary>
	/// Skill gauge cost by ability id, holding only rows whose type is exactly "WeaponSkill"; an id
	/// found here makes CreateAbility build an Ability_WeaponSkill.
	/// </summary>
	private Dictionary<int, int> m_WeaponSkillGage;
	private Dictionary<int, DDClassAbilityInfo> m_ClassAbilityInfo;
	/// <summary>
	/// Each class's ability ids in ascending step order, because the query that fills it sorts by
	/// step.
	/// </summary>
	private Dictionary<DDCHARACTERCLASS_, List<int>> m_ClassSkillIDList;
	private Dictionary<int, DDPetInfo> m_PetInfo;
	private Dictionary<int, DDEquipInfo> m_EquipInfo;
	/// <summary>
	/// Each value is {max_level, material_exp, use_coin, currency}, read by position at indexes 0
	/// to 3.
	/// </summary>
	private Dictionary<int, int[]> m_ItemGradeInfo;
	private Dictionary<int, int> m_ItemReqExp;
	private Dictionary<int, string> m_CurrencyIconName;

	public void ForceAwake()
	{
		if (m_bAwake)
			return;
		m_bAwake = true;
		CLogger.Log("DDGameDataParser::ForceAwake");
	}

	/// <summary>
	/// Returns every row of the table; the caller must Step through it and then Close the query.
	/// </summary>
	private SQLiteQuery Query(string strTable)
	{
		return Singleton<GameDB>.instance.GetDBConnection(DDDBLIST_.Reference).GetQuary("Select * From " + strTable);
	}

	/// <summary>
	/// Looks up the column's ordinal by name and then reads it as a 32-bit int.
	/// </summary>
	private static int Int(SQLiteQuery query, string strColumn)
	{
		return query.GetInt32(query.GetOrdinal(strColumn));
	}

	/// <summary>"FIGHTER" is FIGHTER_; an unknown name is CLASS_MAX_.</summary>
	public static DDCHARACTERCLASS_ GetClass(string strClass)
	{
		DDCHARACTERCLASS_ eClass;
		// The class text gets "_" appended, so "MAGE" parses to MAGE_. Without ignoreCase the
		// match is case-sensitive, so "mage" falls through to CLASS_MAX_.
		if (Enum.TryParse(strClass + "_", out eClass))
			return eClass;
		return DDCHARACTERCLASS_.CLASS_MAX_;
	}

	/// <summary>A new copy of the hero's Character_ChrList row (its stats its own); null when there is none.</summary>
	public DDCharacterInfo GetCharacterInfo(uint iCharID)
	{
		if (m_CharacterInfo == null)
		{
			m_CharacterInfo = new Dictionary<uint, DDCharacterInfo>();
			SQLiteQuery query = Query("Character_ChrList");
			while (query.Step())
			{
				DDCharacterInfo info = new DDCharacterInfo();
				info.name = query.GetString("name");
				info.alias = query.GetString("alias");
				info.iconPath = query.GetString("icon_sprite_name");
				info.grade = Int(query, "grade");
				info.charClass = GetClass(query.GetString("class"));
				info.weaponSkillNumber = Int(query, "weapon_skill");
				info.originalStats.SetStat(DDSTAT_.Hp, Int(query, "hp"));
				info.originalStats.SetStat(DDSTAT_.MeleeAttack, Int(query, "melee_attack"));
				info.originalStats.SetStat(DDSTAT_.SkillAttack, Int(query, "skill_attack"));
				info.originalStats.SetStat(DDSTAT_.Recovery, Int(query, "recovery"));
				// A repeated item_id overwrites the earlier row, so the last row read wins.
				m_CharacterInfo[(uint)Int(query, "item_id")] = info;
			}
			query.Close();
		}
		DDCharacterInfo row;
		if (!m_CharacterInfo.TryGetValue(iCharID, out row))
			return null;
		// Clone gives the copy its own originalStats, so buffs on a hero never change the cached
		// row.
		return row.Clone();
	}

	/// <summary>A new copy of the monster's Character_NpcList row at rate 100; null when there is none.</summary>
	public MonsterInfo GetMonsterInfo(int iNpcID)
	{
		if (m_MonsterInfo == null)
		{
			m_MonsterInfo = new Dictionary<int, MonsterInfo>();
			SQLiteQuery query = Query("Character_NpcList");
			while (query.Step())
			{
				MonsterInfo info = new MonsterInfo();
				info.id = Int(query, "item_id");
				info.name = query.GetString("name");
				info.iconName = query.GetString("icon_name");
				info.level = Int(query, "level");
				info.originalStats.SetStat(DDMONSTERSTAT_.Hp, Int(query, "hp"));
				info.originalStats.SetStat(DDMONSTERSTAT_.Attack, Int(query, "attack"));
				// ApplyStat runs once on the cached row, so every clone already carries its
				// result.
				info.ApplyStat();
				m_MonsterInfo[info.id] = info;
			}
			query.Close();
		}
		MonsterInfo row;
		if (!m_MonsterInfo.TryGetValue(iNpcID, out row))
			return null;
		return row.Clone();
	}

	/// <summary>
	/// Loads two tables behind the single m_AbilityInfo null check, so m_ClassAbilityInfo and
	/// m_ClassSkillIDList exist only after this runs.
	/// </summary>
	private void LoadAbilityList()
	{
		if (m_AbilityInfo != null)
			return;
		m_AbilityInfo = new Dictionary<int, DDAbilityInfo>();
		m_WeaponSkillGage = new Dictionary<int, int>();
		SQLiteQuery query = Query("Ability_AbilityList");
		while (query.Step())
		{
			DDAbilityInfo info = new DDAbilityInfo();
			info.id = Int(query, "ability_id");
			info.charName = query.GetString("name");
			info.iconSpriteName = query.GetString("icon_name");
			info.toolTip = query.GetString("tooltip");
			info.statValue = Int(query, "stat_value");
			m_AbilityInfo[info.id] = info;
			if (query.GetString("type") == "WeaponSkill")
				m_WeaponSkillGage[info.id] = Int(query, "skill_gage");
		}
		query.Close();

		m_ClassAbilityInfo = new Dictionary<int, DDClassAbilityInfo>();
		m_ClassSkillIDList = new Dictionary<DDCHARACTERCLASS_, List<int>>();
		// Sorting by step keeps each class's list in step order. A list index equals step - 1 only
		// when the steps run 1, 2, 3 and so on without gaps.
		query = Singleton<GameDB>.instance.GetDBConnection(DDDBLIST_.Reference).GetQuary("Select * From Ability_ClassSkillList Order By step");
		while (query.Step())
		{
			DDClassAbilityInfo info = new DDClassAbilityInfo();
			info.step = Int(query, "step");
			info.requireLevel = Int(query, "require_level");
			info.buyCoin = Int(query, "buy_coin");
			info.buyCash = Int(query, "buy_cash");
			int iAbilityID = Int(query, "ability_id");
			// An ability id listed under two classes appears in both lists but keeps only the last
			// row's step and price.
			m_ClassAbilityInfo[iAbilityID] = info;
			DDCHARACTERCLASS_ eClass = GetClass(query.GetString("class"));
			if (!m_ClassSkillIDList.ContainsKey(eClass))
				m_ClassSkillIDList[eClass] = new List<int>();
			m_ClassSkillIDList[eClass].Add(iAbilityID);
		}
		query.Close();
	}

	/// <summary>
	/// A new ability on its own object "Ability_&lt;id&gt;": an Ability_WeaponSkill for a weapon skill, else a
	/// DDAbility; a class skill gets its m_ClassSkillInfo.
	/// </summary>
	public DDAbility CreateAbility(int iAbilityID, int iLevel, bool bUnused)
	{
		LoadAbilityList();
		GameObject go = new GameObject("Ability_" + iAbilityID);
		DDAbility ability;
		int iGage;
		// An ability becomes a weapon skill only when Ability_AbilityList typed it "WeaponSkill";
		// every other ability is a plain DDAbility.
		if (m_WeaponSkillGage.TryGetValue(iAbilityID, out iGage))
		{
			Ability_WeaponSkill weaponSkill = go.AddComponent<Ability_WeaponSkill>();
			weaponSkill.m_iSkillGage = iGage;
			ability = weaponSkill;
		}
		else
			ability = go.AddComponent<DDAbility>();
		// The indexer throws KeyNotFoundException for an id missing from Ability_AbilityList,
		// after the GameObject above already exists.
		ability.m_AbilityInfo = m_AbilityInfo[iAbilityID];
		DDClassAbilityInfo classInfo;
		// A non-class skill leaves classInfo null, so m_ClassSkillInfo is null for it.
		m_ClassAbilityInfo.TryGetValue(iAbilityID, out classInfo);
		ability.m_ClassSkillInfo = classInfo;
		return ability;
	}

	/// <summary>New abilities of the class's skill line, index = step - 1.</summary>
	public List<DDAbility> CreateClassSkillList(DDCHARACTERCLASS_ eClass)
	{
		LoadAbilityList();
		List<DDAbility> list = new List<DDAbility>();
		List<int> ids;
		// A class with no Ability_ClassSkillList rows, including CLASS_MAX_, yields an empty list.
		if (m_ClassSkillIDList.TryGetValue(eClass, out ids))
			foreach (int iAbilityID in ids)
				list.Add(CreateAbility(iAbilityID, 1, false));
		return list;
	}

	/// <summary>The pet's one DDPetInfo object (the same every call); null when there is no such pet.</summary>
	public DDPetInfo GetPetInfo_PetID(int iPetID)
	{
		LoadPetList();
		DDPetInfo petInfo;
		// The returned object is the cache's own, so a change to it (such as level) is seen by
		// every later caller.
		m_PetInfo.TryGetValue(iPetID, out petInfo);
		return petInfo;
	}

	/// <summary>Every pet's DDPetInfo object.</summary>
	public IEnumerable<DDPetInfo> GetPetInfoList()
	{
		LoadPetList();
		return m_PetInfo.Values;
	}

	private void LoadPetList()
	{
		if (m_PetInfo == null)
		{
			m_PetInfo = new Dictionary<int, DDPetInfo>();
			SQLiteQuery query = Query("Pet_PetList");
			while (query.Step())
			{
				DDPetInfo info = new DDPetInfo();
				info.petID = Int(query, "pet_id");
				info.name = query.GetString("name");
				info.iconSpriteName = query.GetString("icon_name");
				// Unlike GetClass, Enum.Parse throws on a class text that names no PETCLASS_
				// value.
				info.petClass = (PETCLASS_)Enum.Parse(typeof(PETCLASS_), query.GetString("class") + "_");
				info.grade = Int(query, "grade");
				info.catchDescription = query.GetString("catch_desc");
				info.attackDescription = query.GetString("attack_desc");
				info.comboAttackDescription = query.GetString("combo_desc");
				info.finalStat = Int(query, "stat");
				// The invariant culture makes "1.5" parse the same on a device whose locale writes
				// decimals with a comma.
				info.finalActCycle = float.Parse(query.GetString("act_cycle"), System.Globalization.CultureInfo.InvariantCulture);
				m_PetInfo[info.petID] = info;
			}
			query.Close();
		}
	}

	/// <summary>A new copy of the item's Item_EquipList row with its name and icon; null when there is none.</summary>
	public DDEquipInfo GetEquipInfo(int iItemID)
	{
		LoadEquipList();
		DDEquipInfo row;
		if (!m_EquipInfo.TryGetValue(iItemID, out row))
			return null;
		return row.Clone();
	}

	private void LoadEquipList()
	{
		if (m_EquipInfo == null)
		{
			// Names and icons come from Item_ItemList, so it is read first. An equip id missing
			// from it throws at names[info.id] below.
			Dictionary<int, string[]> names = new Dictionary<int, string[]>();
			SQLiteQuery query = Query("Item_ItemList");
			while (query.Step())
				names[Int(query, "item_id")] = new string[] { query.GetString("name"), query.GetString("icon_name") };
			query.Close();

			m_EquipInfo = new Dictionary<int, DDEquipInfo>();
			query = Query("Item_EquipList");
			while (query.Step())
			{
				DDEquipInfo info = new DDEquipInfo();
				info.id = Int(query, "item_id");
				info.name = names[info.id][0];
				info.iconName = names[info.id][1];
				info.grade = Int(query, "grade");
				info.equipClass = GetClass(query.GetString("class"));
				// Part text gets "_" appended, so "WEAPON" becomes WEAPON_; an unknown part
				// throws.
				info.part = (DDEQUIPPART_)Enum.Parse(typeof(DDEQUIPPART_), query.GetString("part") + "_");
				info.stats.SetStat(DDEQUIPSTAT_.Hp, Int(query, "hp"));
				info.stats.SetStat(DDEQUIPSTAT_.MeleeAttack, Int(query, "melee_attack"));
				info.stats.SetStat(DDEQUIPSTAT_.SkillAttack, Int(query, "skill_attack"));
				info.abilityID = Int(query, "ability_id");
				info.setID = Int(query, "set_id");
				m_EquipInfo[info.id] = info;
			}
			query.Close();
		}
	}

	/// <summary>The number of Item_EquipList items of the set.</summary>
	public int GetSetEquipCount(int iSetID)
	{
		// Counts over the cached table, so a set_id shared by three Item_EquipList rows gives 3.
		LoadEquipList();
		int iCount = 0;
		foreach (DDEquipInfo info in m_EquipInfo.Values)
			if (info.setID == iSetID)
				++iCount;
		return iCount;
	}

	/// <summary>The Item_GradeList row of the grade: max_level, material_exp, use_coin, currency.</summary>
	private int[] GetItemGradeInfo(int iGrade)
	{
		if (m_ItemGradeInfo == null)
		{
			m_ItemGradeInfo = new Dictionary<int, int[]>();
			SQLiteQuery query = Query("Item_GradeList");
			while (query.Step())
				m_ItemGradeInfo[Int(query, "grade")] = new int[] { Int(query, "max_level"), Int(query, "material_exp"), Int(query, "use_coin"), Int(query, "currency") };
			query.Close();
		}
		// An unknown grade throws KeyNotFoundException rather than returning a default.
		return m_ItemGradeInfo[iGrade];
	}

	public int GetItemMaxLevel(int iGrade)
	{
		return GetItemGradeInfo(iGrade)[0];
	}

	/// <summary>The coin one enchant material of an item of this grade costs, and its currency.</summary>
	public int GetItemUseCoin(int iGrade, out CurrencyType eCurrency)
	{
		int[] row = GetItemGradeInfo(iGrade);
		// The currency column holds CurrencyType numbers; for example, 1 maps to Gold and 4 to
		// Energy.
		eCurrency = (CurrencyType)row[3];
		return row[2];
	}

	/// <summary>The total exp an item needs to finish the level (Item_ExpList); 0 below level 1.</summary>
	public int GetItemReqExp(int iLevel)
	{
		if (m_ItemReqExp == null)
		{
			m_ItemReqExp = new Dictionary<int, int>();
			SQLiteQuery query = Query("Item_ExpList");
			while (query.Step())
				m_ItemReqExp[Int(query, "level")] = Int(query, "req_exp");
			query.Close();
		}
		int iReqExp;
		// TryGetValue leaves 0 for a level the table lacks, such as 0 or a level past the last
		// row.
		m_ItemReqExp.TryGetValue(iLevel, out iReqExp);
		return iReqExp;
	}

	/// <summary>The icon of the currency's Item_ItemList resource row.</summary>
	public string GetCurrencyIconName(CurrencyType eCurrency)
	{
		if (m_CurrencyIconName == null)
		{
			m_CurrencyIconName = new Dictionary<int, string>();
			// Only Resource rows are cached, keyed by item_id, which matches the CurrencyType
			// numbers. A currency with no such row, such as None (0) when no row has id 0, returns
			// null.
			SQLiteQuery query = Singleton<GameDB>.instance.GetDBConnection(DDDBLIST_.Reference).GetQuary("Select * From Item_ItemList Where category = 'Resource'");
			while (query.Step())
				m_CurrencyIconName[Int(query, "item_id")] = query.GetString("icon_name");
			query.Close();
		}
		string strIcon;
		m_CurrencyIconName.TryGetValue((int)eCurrency, out strIcon);
		return strIcon;
	}

	/// <summary>The highest level a hero of the grade reaches (Character_GradeList).</summary>
	public int GetCharacterMaxLevel(int iGrade)
	{
		// Not cached, so every call reads the whole table. A grade listed twice takes the last
		// row's max_level, and an unknown grade gives 0.
		int iMaxLevel = 0;
		SQLiteQuery query = Query("Character_GradeList");
		while (query.Step())
			if (Int(query, "grade") == iGrade)
				iMaxLevel = Int(query, "max_level");
		query.Close();
		return iMaxLevel;
	}

	/// <summary>The exp one enchant material of the grade gives (Item_GradeList.material_exp).</summary>
	public int GetExpectedExp(int iGrade)
	{
		return GetItemGradeInfo(iGrade)[1];
	}

	/// <summary>The price of a pet's next level at the grade and level (Pet_UpgradeList); null when there is none.</summary>
	public DDPetUpgradeInfo GetPetUpgradeInfo(int iGrade, int iLevel)
	{
		// Scans the full table on each call; when several rows match, the last one wins.
		DDPetUpgradeInfo info = null;
		SQLiteQuery query = Query("Pet_UpgradeList");
		while (query.Step())
			if (Int(query, "grade") == iGrade && Int(query, "level") == iLevel)
			{
				info = new DDPetUpgradeInfo();
				info.upgradeCost = Int(query, "cost");
				info.currency = (CurrencyType)Int(query, "currency");
			}
		query.Close();
		return info;
	}

	/// <summary>The name of the currency's Item_ItemList resource row.</summary>
	public string GetCurrencyName(CurrencyType eCurrency)
	{
		string strName = null;
		// Scans every Item_ItemList row, not only Resource rows, so a non-resource item whose id
		// matches the currency's number would also be picked up.
		SQLiteQuery query = Query("Item_ItemList");
		while (query.Step())
			if (Int(query, "item_id") == (int)eCurrency)
				strName = query.GetString("name");
		query.Close();
		return strName;
	}

	/// <summary>The total exp a hero needs to finish the level (Character_ExpList); 0 below level 1.</summary>
	public int GetCharacterReqExp(int iLevel)
	{
		// Uncached full scan on each call; a missing level leaves 0.
		int iReqExp = 0;
		SQLiteQuery query = Query("Character_ExpList");
		while (query.Step())
			if (Int(query, "level") == iLevel)
				iReqExp = Int(query, "req_exp");
		query.Close();
		return iReqExp;
	}

	/// <summary>Every Item_EquipList row (the parser's own objects; read only).</summary>
	public IEnumerable<DDEquipInfo> GetEquipInfoList()
	{
		LoadEquipList();
		return m_EquipInfo.Values;
	}

	private List<LevelThemeData> m_LevelThemeDataList;
	private List<StageData> m_StageDataList;

	/// <summary>The Stage_ThemeList rows, index = LEVELTHEME__ value.</summary>
	public List<LevelThemeData> levelThemeDataList
	{
		get
		{
			if (m_LevelThemeDataList == null)
			{
				m_LevelThemeDataList = new List<LevelThemeData>();
				// Sorting by theme makes the list index equal the theme value only when themes are
				// numbered 0, 1, 2 and so on without gaps.
				SQLiteQuery query = Singleton<GameDB>.instance.GetDBConnection(DDDBLIST_.Reference).GetQuary("Select * From Stage_ThemeList Order By theme");
				while (query.Step())
				{
					LevelThemeData data = new LevelThemeData();
					data.theme = (LEVELTHEME__)Int(query, "theme");
					data.name = query.GetString("name");
					data.activeStory = Int(query, "active_story");
					m_LevelThemeDataList.Add(data);
				}
				query.Close();
			}
			return m_LevelThemeDataList;
		}
	}

	/// <summary>The theme's stages (Stage_StageList) by stage number.</summary>
	public List<StageData> GetStageDataList(LEVELTHEME__ theme)
	{
		if (m_StageDataList == null)
		{
			m_StageDataList = new List<StageData>();
			// Sorting by theme and stage_number keeps each FindAll result in stage order.
			SQLiteQuery query = Singleton<GameDB>.instance.GetDBConnection(DDDBLIST_.Reference).GetQuary("Select * From Stage_StageList Order By theme, stage_number");
			while (query.Step())
			{
				StageData data = new StageData();
				data.stageID = Int(query, "stage_id");
				data.theme = (LEVELTHEME__)Int(query, "theme");
				data.stageNumber = Int(query, "stage_number");
				data.activeStory = Int(query, "active_story");
				data.name = query.GetString("name");
				data.description = query.GetString("description");
				data.clientIcon = query.GetString("client_icon");
				data.clientName = query.GetString("client_name");
				data.clientNickName = query.GetString("client_nickname");
				data.targetDesc = query.GetString("target_desc");
				data.missionType = (DD_Stage_Mission_Type_)Enum.Parse(typeof(DD_Stage_Mission_Type_), query.GetString("mission_type") + "_");
				List<MonsterInfo> bosses = new List<MonsterInfo>();
				// RemoveEmptyEntries turns "" into no bosses and "12,,15" into two. An id with no
				// Character_NpcList row adds null to the array.
				foreach (string id in query.GetString("boss_list").Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
					bosses.Add(GetMonsterInfo(int.Parse(id)));
				data.bossInfoList = bosses.ToArray();
				data.clearTime = Int(query, "clear_time");
				data.rewardGold = Int(query, "reward_gold");
				m_StageDataList.Add(data);
			}
			query.Close();
		}
		// FindAll builds a new list on every call, but its StageData elements are the shared
		// cached objects.
		return m_StageDataList.FindAll(data => data.theme == theme);
	}

	/// <summary>
	/// Filled by SetStageMonsterData and read by GetStageMonsterInfo; it holds one copy per monster
	/// id for the current stage.
	/// </summary>
	private Dictionary<int, MonsterInfo> m_StageMonsterInfo = new Dictionary<int, MonsterInfo>();
	private List<DDPetInfo> m_BattlePetInfo = new List<DDPetInfo>();

	/// <summary>The battle keeps only the pet in use (the DDPetInfo objects themselves stay).</summary>
	public void RemoveUnUserPet()
	{
		// Cleared first so that only the current pet remains; with no pet the list ends empty.
		m_BattlePetInfo.Clear();
		DDPet pet = MonoSingleton<DDPlayer>.instance.m_Pet;
		if (pet != null)
			m_BattlePetInfo.Add(pet.m_PetInfo);
		CLogger.Log("DDGameDataParser::RemoveUnUserPet - " + m_BattlePetInfo.Count + " pet in battle");
	}

	/// <summary>The stage's monsters (Stage_StageList.monster_list and boss_list), as copies for the battle.</summary>
	public void SetStageMonsterData(int iStageID)
	{
		// Cleared so the previous stage's monsters do not linger into this one.
		m_StageMonsterInfo.Clear();
		SQLiteQuery query = Query("Stage_StageList");
		while (query.Step())
			if (Int(query, "stage_id") == iStageID)
				foreach (string strID in (query.GetString("monster_list") + "," + query.GetString("boss_list")).Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
					m_StageMonsterInfo[int.Parse(strID)] = GetMonsterInfo(int.Parse(strID));
		query.Close();
		CLogger.Log("DDGameDataParser::SetStageMonsterData - stage " + iStageID + ": " + string.Join(",", m_StageMonsterInfo.Keys));
	}

	/// <summary>The stage's copy of the monster, else a new copy of its Character_NpcList row.</summary>
	public MonsterInfo GetStageMonsterInfo(int iNpcID)
	{
		MonsterInfo info;
		// The same stage copy comes back on every call. An id outside the stage gets a fresh copy
		// each time, which is never stored.
		if (m_StageMonsterInfo.TryGetValue(iNpcID, out info))
			return info;
		return GetMonsterInfo(iNpcID);
	}

	/// <summary>The hero learns the class skills of its class up to iLevel (Ability_ClassSkillList.require_level).</summary>
	public void UpdateStateSkill(DDPlayerCharacter character, int iPID, int iLevel, int iUnused)
	{
		// Takes the step of the last skill in list order whose requireLevel is at most iLevel.
		// With require levels 1, 5 and 10 for steps 1 to 3, level 7 gives step 2; a level below
		// every requirement gives 0.
		int iStep = 0;
		foreach (DDAbility skill in character.m_ClassSkillList)
			if (skill.m_ClassSkillInfo.requireLevel <= iLevel)
				iStep = skill.m_ClassSkillInfo.step;
		character.m_iClassSkillStep = iStep;
		CLogger.Log("DDGameDataParser::UpdateStateSkill - " + iPID + " class skill step " + iStep);
	}
}
