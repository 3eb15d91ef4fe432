using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;
using UnityEngine;

/// <summary>
/// The local player, kept across scenes: the account loaded from the game's server (m_AccountData) with the live
/// objects built from it (heroes, party, items, pets), and the friend list. Changes are saved by SaveData.
/// </summary>
public class DDPlayer : MonoSingleton<DDPlayer>
{
	static readonly JsonSerializerOptions st_JsonOptions = new JsonSerializerOptions { IncludeFields = true, DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull };

	public bool usingFacebook = false;
	public AccountData m_AccountData;
	public List<FriendData> m_FriendList = new List<FriendData>();

	/// <summary>Every hero object by its id; the account's heroes are isPurchased.</summary>
	public Dictionary<uint, DDPlayerCharacter> characterList = new Dictionary<uint, DDPlayerCharacter>();
	/// <summary>The party's hero ids by RESERVED_CHAR_TYPE; 0 = empty.</summary>
	public uint[] m_charSlotNumber = new uint[3];
	/// <summary>The pet in use; null = none.</summary>
	public DDPet m_Pet;

	public AccountData m_PlayerInfo
	{
		get { return m_AccountData; }
	}

	public int coin
	{
		get { return (int)m_AccountData.coin; }
	}

	public int cash
	{
		get { return (int)m_AccountData.cash; }
	}

	/// <summary>The random boost on offer; 0 = none.</summary>
	public int boostItemID
	{
		get { return m_AccountData.boostItemID; }
	}

	protected override void Awake()
	{
		base.Awake();
		DontDestroyOnLoad(gameObject);
	}

	public void LoadData()
	{
		m_AccountData = JsonSerializer.Deserialize<AccountData>(GameServer.LoadAccount(), st_JsonOptions);
		CLogger.Log(string.Format("DDPlayer::LoadData - {0} Lv.{1} cash {2} coin {3} leader {4}", m_AccountData.userId, m_AccountData.level, m_AccountData.cash, m_AccountData.coin, m_AccountData.leader_id));
		ApplyAccountData();
		LoadingController.LoadOK();
	}

	/// <summary>
	/// Builds the live objects from m_AccountData: the heroes and party, the items (worn ones on their heroes) and
	/// the pets' state and the pet in use.
	/// </summary>
	public void ApplyAccountData()
	{
		Singleton<GameDB>.instance.ForceAwake();
		Singleton<DDGameDataParser>.instance.ForceAwake();
		MonoSingleton<DDInventory>.instance.LoadSetItemInfo();
		MonoSingleton<DDInventory>.instance.LoadSpecifyWeaponSkillInfo();

		foreach (DDPlayerCharacter old in characterList.Values)
			Destroy(old.gameObject);
		characterList.Clear();
		foreach (CHR_INFO info in m_AccountData.heroes)
			{
				DDPlayerCharacter character = CreateCharacter(info.id, info.level);
				character.isPurchased = true;
				character.m_iExp = info.exp;
				character.m_iClassSkillStep = info.skillStep;
				info.activeSkills.CopyTo(character.m_iActiveClassSkillNumber, 0);
				foreach (DDAbility skill in character.m_ClassSkillList)
					skill.mounted = System.Array.IndexOf(character.m_iActiveClassSkillNumber, skill.m_ClassSkillInfo.step) >= 0;
				characterList[info.id] = character;
			}
		m_charSlotNumber = new uint[3];
		m_AccountData.party.CopyTo(m_charSlotNumber, 0);

		Dictionary<int, IEquip> inven = MonoSingleton<DDInventory>.instance.indexInven;
		inven.Clear();
		foreach (ItemData data in m_AccountData.items)
			{
				IEquip item = new IEquip(data.index, data.id, data.level, data.exp);
				inven[data.index] = item;
				if (data.hero == 0)
					continue;
				item.mountCharacter = characterList[data.hero];
				DDEquipSystem equip = item.mountCharacter.m_EquipSystem;
				switch (item.m_EquipInfo.part)
				{
				case DDEQUIPPART_.HEAD_: equip.m_Head = item; break;
				case DDEQUIPPART_.BODY_: equip.m_Body = item; break;
				case DDEQUIPPART_.WEAPON_: equip.m_Weapon = item; break;
				}
			}
		foreach (DDPlayerCharacter character in characterList.Values)
			character.UpdateStats_OnlyCharacter();

		foreach (NPC_INFO info in m_AccountData.pets)
			{
				DDPetInfo petInfo = Singleton<DDGameDataParser>.instance.GetPetInfo_PetID(info.id);
				petInfo.level = info.level;
				petInfo.upgradeStack = info.stack;
				petInfo.checkNew = info.isNew;
			}
		m_Pet = null;
		if (m_AccountData.pet != 0)
		{
			m_Pet = new DDPet();
			m_Pet.m_PetInfo = Singleton<DDGameDataParser>.instance.GetPetInfo_PetID(m_AccountData.pet);
		}
		CLogger.Log(string.Format("DDPlayer::ApplyAccountData - {0} heroes, {1} items, pet {2}", characterList.Count, inven.Count, m_AccountData.pet));
	}

	/// <summary>A new hero object "Character_&lt;id&gt;" under the player's, not purchased and in no list.</summary>
	public DDPlayerCharacter CreateCharacter(uint iCharID, int iLevel)
	{
		GameObject go = new GameObject("Character_" + iCharID);
		go.transform.parent = transform;
		DDPlayerCharacter character = go.AddComponent<DDPlayerCharacter>();
		character.Init(iCharID, iLevel);
		return character;
	}

	/// <summary>
	/// Writes the account back to the server: the sections the player owns are rebuilt from the live objects and put
	/// over the account file's; the server's sections ("friends", "accounts", ...) stay as the file has them.
	/// </summary>
	public void SaveData()
	{
		m_AccountData.heroes = new List<CHR_INFO>();
		foreach (DDPlayerCharacter character in characterList.Values)
		{
			if (!character.isPurchased)
				continue;
			CHR_INFO info = new CHR_INFO();
			info.id = character.m_iCharID;
			info.level = character.m_iLevel;
			info.exp = character.m_iExp;
			info.skillStep = character.m_iClassSkillStep;
			info.activeSkills = (int[])character.m_iActiveClassSkillNumber.Clone();
			info.items = null;
			m_AccountData.heroes.Add(info);
		}
		m_AccountData.party = (uint[])m_charSlotNumber.Clone();
		DDPlayerCharacter leader;
		if (characterList.TryGetValue(m_charSlotNumber[(int)RESERVED_CHAR_TYPE.TYPE_LEADER], out leader))
		{
			m_AccountData.leader_id = leader.m_iCharID;
			m_AccountData.leader_level = leader.m_iLevel;
		}

		m_AccountData.items = new List<ItemData>();
		foreach (IEquip item in MonoSingleton<DDInventory>.instance.indexInven.Values)
		{
			ItemData data = new ItemData();
			data.index = item.m_EquipInfo.index;
			data.id = item.m_EquipInfo.id;
			data.level = item.m_iLevel;
			data.exp = item.m_iExp;
			data.hero = item.mountCharacter != null ? item.mountCharacter.m_iCharID : 0;
			m_AccountData.items.Add(data);
		}

		m_AccountData.pets = new List<NPC_INFO>();
		foreach (DDPetInfo petInfo in Singleton<DDGameDataParser>.instance.GetPetInfoList())
		{
			if (petInfo.level == 0)
				continue;
			NPC_INFO info = new NPC_INFO();
			info.id = petInfo.petID;
			info.level = petInfo.level;
			info.stack = petInfo.upgradeStack;
			info.isNew = petInfo.checkNew;
			m_AccountData.pets.Add(info);
		}
		m_AccountData.pet = m_Pet != null ? m_Pet.m_PetInfo.petID : 0;

		JsonObject file = JsonNode.Parse(GameServer.LoadAccount()).AsObject();
		JsonObject account = JsonSerializer.SerializeToNode(m_AccountData, st_JsonOptions).AsObject();
		foreach (KeyValuePair<string, JsonNode> pair in account)
			if (pair.Key != "accounts")
				file[pair.Key] = pair.Value.DeepClone();
		GameServer.SaveAccount(file.ToJsonString(new JsonSerializerOptions { WriteIndented = true }));
		CLogger.Log(string.Format("DDPlayer::SaveData - coin {0} cash {1} heroes {2} items {3}", m_AccountData.coin, m_AccountData.cash, m_AccountData.heroes.Count, m_AccountData.items.Count));
	}

	public bool IsCharacterHold(uint iCharID)
	{
		DDPlayerCharacter character;
		return characterList.TryGetValue(iCharID, out character) && character.isPurchased;
	}

	/// <summary>Whether the player has fAmount of the currency numbered eCurrency; pays nothing.</summary>
	public bool CheckAvailablePurchase(uint eCurrency, float fAmount)
	{
		return IsResourcesEnough((CurrencyType)eCurrency, (int)fAmount);
	}

	public bool IsResourcesEnough(CurrencyType eCurrency, int iAmount)
	{
		return GetCurrencyValue(eCurrency) >= iAmount;
	}

	/// <summary>The player's total of the currency: Gold = coin, Cash and Gems = cash, Energy = play tickets.</summary>
	public int GetCurrencyValue(CurrencyType eCurrency)
	{
		switch (eCurrency)
		{
		case CurrencyType.Gold: return (int)m_AccountData.coin;
		case CurrencyType.Cash:
		case CurrencyType.Gems: return (int)m_AccountData.cash;
		case CurrencyType.Energy: return m_AccountData.ticket;
		case CurrencyType.Friendship: return m_AccountData.friendShip;
		}
		return 0;
	}

	private void SetCurrencyValue(CurrencyType eCurrency, int iValue)
	{
		switch (eCurrency)
		{
		case CurrencyType.Gold: m_AccountData.coin = iValue; break;
		case CurrencyType.Cash:
		case CurrencyType.Gems: m_AccountData.cash = iValue; break;
		case CurrencyType.Energy: m_AccountData.ticket = iValue; break;
		case CurrencyType.Friendship: m_AccountData.friendShip = iValue; break;
		}
	}

	public void UpdateCoin(int iCoin)
	{
		SetCurrencyValue(CurrencyType.Gold, iCoin);
	}

	public void UpdateCash(int iCash)
	{
		SetCurrencyValue(CurrencyType.Cash, iCash);
	}

	public void UpdateFriendship(int iFriendship)
	{
		SetCurrencyValue(CurrencyType.Friendship, iFriendship);
	}

	/// <summary>Lowers the currency's total by iAmount (no save).</summary>
	public void SubtractResources(CurrencyType eCurrency, int iAmount)
	{
		SetCurrencyValue(eCurrency, GetCurrencyValue(eCurrency) - iAmount);
	}

	/// <summary>
	/// A stage start from the in-game item shop: uses one play ticket and pays each item picked there in its currency.
	/// Saves.
	/// </summary>
	public void PayStageStart()
	{
		UI_IngameItemShop shop = MonoSingleton<UI_IngameItemShop>.instance;
		SubtractResources(CurrencyType.Energy, 1);
		for (DD_INGAME_CONSUME_ITEM item = DD_INGAME_CONSUME_ITEM.HEALTH_UP_; item <= DD_INGAME_CONSUME_ITEM.COOLDOWN_; ++item)
		{
			if (!UI_IngameItemShop.GetCheckConsumeItem(item))
				continue;
			SubtractResources(shop.GetCunsumeCurrency(item), shop.GetConsumeItemCost(item));
			CLogger.Log("DDPlayer::PayStageStart - item " + UI_IngameItemShop.GetConsumeItemID(item) + " for " + shop.GetConsumeItemCost(item) + " " + shop.GetCunsumeCurrency(item));
		}
		SaveWithItemShop();
	}

	/// <summary>
	/// Saves. While the in-game item shop is open, the totals show its picks' costs taken off and its close puts back
	/// the totals it holds: the picks are given back for the save, and the shop takes the saved totals as its own.
	/// </summary>
	public void SaveWithItemShop()
	{
		UI_IngameItemShop shop = MonoSingleton<UI_IngameItemShop>.isCreated ? MonoSingleton<UI_IngameItemShop>.instance : null;
		if (shop == null || !shop.gameObject.activeInHierarchy)
		{
			SaveData();
			return;
		}
		for (DD_INGAME_CONSUME_ITEM item = DD_INGAME_CONSUME_ITEM.HEALTH_UP_; item <= DD_INGAME_CONSUME_ITEM.COOLDOWN_; ++item)
			if (UI_IngameItemShop.GetCheckConsumeItem(item))
				SubtractResources(shop.GetCunsumeCurrency(item), -shop.GetConsumeItemCost(item));
		SaveData();
		shop._UpdateResources(coin, cash, m_AccountData.friendShip);
	}

	/// <summary>Whether the inventory holds System_Param 'MaxInventory' items or more.</summary>
	public static bool IsInventoryFull()
	{
		return MonoSingleton<DDInventory>.instance.indexInven.Count >= int.Parse(MonoSingleton<DDGame>.instance.m_SystemParam["MaxInventory"]);
	}

	/// <summary>
	/// Grants iCount of the Item_ItemList item (no save): ids 1..5 are the currencies, an Item_EquipList id adds
	/// that many items, any other adds to the consumables.
	/// </summary>
	public void AddItem(int iItemID, int iCount)
	{
		if (iItemID >= (int)CurrencyType.Gold && iItemID <= (int)CurrencyType.Friendship)
			SetCurrencyValue((CurrencyType)iItemID, GetCurrencyValue((CurrencyType)iItemID) + iCount);
		else if (Singleton<DDGameDataParser>.instance.GetEquipInfo(iItemID) != null)
			for (int i = 0; i < iCount; i++)
				MonoSingleton<DDInventory>.instance.AddEquip(iItemID);
		else
			m_AccountData.consumables[iItemID] = GetItemCount(iItemID) + iCount;
	}

	/// <summary>How many of the consumable item the player has.</summary>
	public int GetItemCount(int iItemID)
	{
		int iCount;
		m_AccountData.consumables.TryGetValue(iItemID, out iCount);
		return iCount;
	}

	/// <summary>Uses iCount of the consumable item (no save); false, using none, when there are fewer.</summary>
	public bool UseItem(int iItemID, int iCount)
	{
		if (GetItemCount(iItemID) < iCount)
			return false;
		m_AccountData.consumables[iItemID] = GetItemCount(iItemID) - iCount;
		return true;
	}

	public void LoadFriendList()
	{
		m_FriendList = JsonSerializer.Deserialize<List<FriendData>>(GameServer.LoadFriends(), st_JsonOptions);
		CLogger.Log("DDPlayer::LoadFriendList - " + m_FriendList.Count + " friends");
		LoadingController.LoadOK();
	}

	/// <summary>
	/// The summary of the account with that id on the game's server: the account itself, or one it links to; null
	/// when there is none.
	/// </summary>
	public CAccountInfo GetAccountInfo(string guid)
	{
		AccountData account;
		try
		{
			account = JsonSerializer.Deserialize<AccountData>(GameServer.LoadAccount(), st_JsonOptions);
		}
		catch (FileNotFoundException)
		{
			return null;
		}
		if (account.userId == guid)
			return account;
		CAccountInfo info = null;
		if (account.accounts != null)
			account.accounts.TryGetValue(guid, out info);
		return info;
	}

	/// <summary>
	/// Raises the caught pet one level, paying its Pet_UpgradeList price and using one stacked copy; false, changing
	/// nothing, without a stack or when the player cannot pay. Saves.
	/// </summary>
	public bool UpgradePet(DDPetInfo petInfo)
	{
		DDPetUpgradeInfo upgradeInfo = Singleton<DDGameDataParser>.instance.GetPetUpgradeInfo(petInfo.grade, petInfo.level);
		if (petInfo.upgradeStack == 0 || upgradeInfo == null || !IsResourcesEnough(upgradeInfo.currency, upgradeInfo.upgradeCost))
			return false;
		SubtractResources(upgradeInfo.currency, upgradeInfo.upgradeCost);
		++petInfo.level;
		--petInfo.upgradeStack;
		SaveData();
		return true;
	}

	/// <summary>Puts the pet in use (null takes it out). Saves.</summary>
	public void UsePet(DDPetInfo petInfo)
	{
		m_Pet = null;
		if (petInfo != null)
		{
			m_Pet = new DDPet();
			m_Pet.m_PetInfo = petInfo;
		}
		SaveData();
	}

	/// <summary>The result of the last stage played.</summary>
	public GameResultData m_GameResultData = new GameResultData();

	/// <summary>The heroes in the battle, the first in front.</summary>
	public List<DDPlayerCharacter> m_BattlePlayerList = new List<DDPlayerCharacter>();

	/// <summary>The battle heroes are the party's (m_charSlotNumber, empty slots skipped); the stage is not cleared yet.</summary>
	public void StartBattleGame()
	{
		m_GameResultData.gameClear = false;
		m_BattlePlayerList.Clear();
		foreach (uint iCharID in m_charSlotNumber)
			if (iCharID != 0)
				_AddBattlePlayer(characterList[iCharID]);
		GameManager.getInstance().SpeedNum = GetItemCount(60017);
		CLogger.Log("DDPlayer::StartBattleGame - " + m_BattlePlayerList.Count + " heroes, " + GetItemCount(60017) + " speed items");
	}

	/// <summary>
	/// Puts hero iPID into the battle (slot -1 = an extra helper at the end); a hero the account lacks is made,
	/// not purchased.
	/// </summary>
	public DDPlayerCharacter ToBattlePlayer(int iSlot, int iPID)
	{
		DDPlayerCharacter character;
		if (!characterList.TryGetValue((uint)iPID, out character))
		{
			character = CreateCharacter((uint)iPID, 1);
			characterList[(uint)iPID] = character;
		}
		if (iSlot < 0 || iSlot >= m_BattlePlayerList.Count)
			_AddBattlePlayer(character);
		else
			m_BattlePlayerList.Insert(iSlot, character);
		CLogger.Log("DDPlayer::ToBattlePlayer - " + character.m_CharacterInfo.name + " joins the battle");
		return character;
	}

	/// <summary>Gives the hero the ability; a weapon skill becomes the skill it fires.</summary>
	public void LoadSkill(DDPlayerCharacter character, int iAbilityID)
	{
		DDAbility ability = Singleton<DDGameDataParser>.instance.CreateAbility(iAbilityID, 1, false);
		ability.transform.parent = character.transform;
		if (ability is Ability_WeaponSkill)
			character.m_SpecifyWeaponSkill = (Ability_WeaponSkill)ability;
	}

	/// <summary>Takes hero iPID out of the battle; a hero the account does not own is destroyed.</summary>
	public void UnBattlePlayer(int iPID)
	{
		DDPlayerCharacter character;
		if (!characterList.TryGetValue((uint)iPID, out character))
			return;
		m_BattlePlayerList.Remove(character);
		if (!character.isPurchased)
		{
			characterList.Remove((uint)iPID);
			Destroy(character.gameObject);
		}
		CLogger.Log("DDPlayer::UnBattlePlayer - " + iPID + " leaves the battle");
	}

	/// <summary>Empties the battle, destroying the heroes the account does not own.</summary>
	public void RemoveAllPlayer()
	{
		foreach (DDPlayerCharacter character in m_BattlePlayerList.ToArray())
			UnBattlePlayer((int)character.m_iCharID);
		m_BattlePlayerList.Clear();
	}

	/// <summary>
	/// Makes hero iPID at pm.Level (not purchased) with pm's model and equipment and puts it into the battle.
	/// </summary>
	public DDPlayerCharacter LoadPlayerData(uint iPID, PlayerModel pm, int iSlot)
	{
		DDPlayerCharacter character = CreateCharacter(iPID, pm.Level);
		characterList[iPID] = character;
		GameObject model = Resources.Load(pm.prefab) as GameObject;
		if (model != null)
			((GameObject)Instantiate(model)).transform.parent = character.transform;
		character.m_EquipSystem.m_Weapon = _LoadEquip(pm.WeaponID);
		character.m_EquipSystem.m_Head = _LoadEquip(pm.HeadID);
		character.m_EquipSystem.m_Body = _LoadEquip(pm.BodyID);
		character.UpdateStats_OnlyCharacter();
		_AddBattlePlayer(character);
		CLogger.Log(string.Format("DDPlayer::LoadPlayerData - {0} Lv.{1} ({2})", character.m_CharacterInfo.name, pm.Level, pm.prefab));
		return character;
	}

	/// <summary>A worn item not in the inventory; null when Item_EquipList has no such item.</summary>
	private IEquip _LoadEquip(int iItemID)
	{
		if (Singleton<DDGameDataParser>.instance.GetEquipInfo(iItemID) == null)
			return null;
		return new IEquip(0, iItemID, 1, 0);
	}

	private void _AddBattlePlayer(DDPlayerCharacter character)
	{
		if (character.animation == null)
			character.gameObject.AddComponent<Animation>();
		m_BattlePlayerList.Add(character);
	}

	/// <summary>Lua Player_PayCash(amount): pays that many diamonds and saves; false, paying nothing, when short.</summary>
	[AOT.MonoPInvokeCallback(typeof(Game.lua.lua_CFunction))]
	public static int Lua_PayCash(System.IntPtr L)
	{
		KeraLua.Lua lua = KeraLua.Lua.FromIntPtr(L);
		int iAmount = (int)lua.ToInteger(1);
		bool bPaid = instance.IsResourcesEnough(CurrencyType.Cash, iAmount);
		if (bPaid)
		{
			instance.SubtractResources(CurrencyType.Cash, iAmount);
			instance.SaveData();
		}
		lua.PushBoolean(bPaid);
		return 1;
	}

	/// <summary>Lua Player_UseItem(id, count): uses that many of the consumable and saves; false when short.</summary>
	[AOT.MonoPInvokeCallback(typeof(Game.lua.lua_CFunction))]
	public static int Lua_UseItem(System.IntPtr L)
	{
		KeraLua.Lua lua = KeraLua.Lua.FromIntPtr(L);
		bool bUsed = instance.UseItem((int)lua.ToInteger(1), (int)lua.ToInteger(2));
		if (bUsed)
			instance.SaveData();
		lua.PushBoolean(bUsed);
		return 1;
	}

	/// <summary>Lua Player_RecordStage(stars, score): the stage played is cleared; keeps its best stars and score and saves.</summary>
	[AOT.MonoPInvokeCallback(typeof(Game.lua.lua_CFunction))]
	public static int Lua_RecordStage(System.IntPtr L)
	{
		KeraLua.Lua lua = KeraLua.Lua.FromIntPtr(L);
		int iStageID = MonoSingleton<DDGame>.instance.m_iStageID;
		StageClearData data = instance.m_AccountData.stages.Find(d => d.id == iStageID);
		if (data == null)
		{
			data = new StageClearData();
			data.id = iStageID;
			instance.m_AccountData.stages.Add(data);
		}
		data.stars = System.Math.Max(data.stars, (int)lua.ToInteger(1));
		data.score = System.Math.Max(data.score, (int)lua.ToInteger(2));
		instance.m_GameResultData.gameClear = true;
		instance.SaveData();
		return 0;
	}

	/// <summary>
	/// Learns the hero's next class skill step, paying the skill's Ability_ClassSkillList price in coin (Gold) or
	/// cash; false, changing nothing, when the player cannot pay. Saves.
	/// </summary>
	public bool LearnClassSkill(DDPlayerCharacter character, DDAbility ability, CurrencyType eCurrency)
	{
		int iPrice = eCurrency == CurrencyType.Gold ? ability.m_ClassSkillInfo.buyCoin : ability.m_ClassSkillInfo.buyCash;
		if (!IsResourcesEnough(eCurrency, iPrice))
			return false;
		SubtractResources(eCurrency, iPrice);
		++character.m_iClassSkillStep;
		SaveData();
		return true;
	}

	/// <summary>Puts the learned class skill into the hero's first empty open slot (slot i opens at step i*4+1); false when none is free. Saves.</summary>
	public bool UseClassSkill(DDPlayerCharacter character, DDAbility ability)
	{
		int[] slots = character.m_iActiveClassSkillNumber;
		for (int i = 0; i < slots.Length; i++)
			if (slots[i] == 0 && character.m_iClassSkillStep >= i * 4 + 1)
			{
				slots[i] = ability.m_ClassSkillInfo.step;
				ability.mounted = true;
				SaveData();
				return true;
			}
		return false;
	}

	/// <summary>Takes the class skill out of the hero's slots. Saves.</summary>
	public void ReleaseClassSkill(DDPlayerCharacter character, DDAbility ability)
	{
		int i = System.Array.IndexOf(character.m_iActiveClassSkillNumber, ability.m_ClassSkillInfo.step);
		if (i >= 0)
			character.m_iActiveClassSkillNumber[i] = 0;
		ability.mounted = false;
		SaveData();
	}

	/// <summary>The summed counts of the mails holding play tickets (item 4) and friendship (item 5), from the mail answer.</summary>
	public int totalMailTicket;
	public int totalMailFriendship;
}
