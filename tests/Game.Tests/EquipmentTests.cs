/*
 * Equipment tests write a fixed account file, load it through DDPlayer.LoadData, build the equip,
 * item-info, enchant, compose and recommendation UIs with the Engine harness, act on them, then
 * check both the in-memory inventory and the saved account read back through Saved(). Load builds
 * a MessageBoxController for later steps; the delete flow confirms through its ClickAccept.
 * OpenEquipScreen builds the skill panel and equip screen, adds the components they need, and
 * fills the character list. Items are addressed by their index field through Inven.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

public class EquipmentTests : GameTest
{
	/// <summary>
	/// Hero 11004 wears items 1 and 2, and the rest are free. Items 3 to 7 are level 1 and serve as
	/// enchant materials. Items 8 and 9 are identical 21101 pieces at level 10, the compose pair.
	/// </summary>
	const string Account = @"{ ""userId"": ""guest-0601"", ""coin"": 20000, ""cash"": 100, ""party"": [11004, 11005, 0],
		""heroes"": [ {""id"": 11004, ""level"": 8, ""exp"": 3000, ""skillStep"": 2, ""activeSkills"": [1, 0, 0, 0]},
		              {""id"": 11005, ""level"": 3, ""exp"": 450, ""skillStep"": 0, ""activeSkills"": [0, 0, 0, 0]} ],
		""items"": [ {""index"": 1, ""id"": 21101, ""level"": 3, ""exp"": 350, ""hero"": 11004},
		             {""index"": 2, ""id"": 21307, ""level"": 1, ""exp"": 0, ""hero"": 11004},
		             {""index"": 3, ""id"": 21302, ""level"": 1, ""exp"": 0, ""hero"": 0},
		             {""index"": 4, ""id"": 21202, ""level"": 1, ""exp"": 0, ""hero"": 0},
		             {""index"": 5, ""id"": 21102, ""level"": 1, ""exp"": 0, ""hero"": 0},
		             {""index"": 6, ""id"": 21102, ""level"": 1, ""exp"": 0, ""hero"": 0},
		             {""index"": 7, ""id"": 21202, ""level"": 1, ""exp"": 0, ""hero"": 0},
		             {""index"": 8, ""id"": 21101, ""level"": 10, ""exp"": 5500, ""hero"": 0},
		             {""index"": 9, ""id"": 21101, ""level"": 10, ""exp"": 5500, ""hero"": 0} ] }";

	/// <summary>
	/// The inventory keyed by each item's index field, so Inven[5] is the item with index 5, not
	/// the fifth item.
	/// </summary>
	Dictionary<int, IEquip> Inven { get { return MonoSingleton<DDInventory>.instance.indexInven; } }

	void Load(string account = Account)
	{
		File.WriteAllText(AccountFile, account);
		Engine.Build<MessageBoxController>();
		MonoSingleton<DDPlayer>.instance.LoadData();
	}

	JsonNode SavedItem(int index)
	{
		// Returns null when the saved account has no item with that index, which the delete and
		// enchant checks rely on.
		return Saved()["items"].AsArray().FirstOrDefault(i => (int)i["index"] == index);
	}

	UI_CharacterEquip OpenEquipScreen()
	{
		UI_ClassSkill_Main skills = Engine.Build<UI_ClassSkill_Main>();
		foreach (Button_Skill b in skills.m_ButtonSkillList)
			b.m_IconSprite.gameObject.AddComponent<UIButton>();
		// The dictionary asks Engine.Build for three entries in m_StarSprList; the other builders
		// in this file use the same form for their lists.
		UI_CharacterEquip screen = Engine.Build<UI_CharacterEquip>(new Dictionary<string, int> { { "m_StarSprList", 3 } });
		// The stat labels get an Animation component before the first refresh.
		foreach (UILabel l in new[] { screen.m_HpLabel, screen.m_AddHpLabel, screen.m_AttLabel, screen.m_AddAttLabel, screen.m_RecoveryLabel, screen.m_AddRecoveryLabel })
			l.gameObject.AddComponent<Animation>();
		screen.UpdateCharacterList();
		return screen;
	}

	[Fact]
	public void EquipmentScreenShowsTheLeaderThenTheClickedHero()
	{
		Load();
		UI_CharacterEquip screen = OpenEquipScreen();
		Engine.RunFor(1f);
		Assert.Equal(2, screen.m_CharacterScrollBar.transform.childCount);
		UIIcon_Character_Inven leader = screen.m_CharacterScrollBar.transform.GetChild(0).GetComponent<UIIcon_Character_Inven>();
		Assert.True(leader.m_LeaderSpr.gameObject.activeSelf);
		Assert.Equal("Knight", screen.m_NameLabel.text);
		// The leader's bonuses (+50 HP, +20 attack) come from the two items it wears.
		Assert.Equal("/30", screen.m_MaxLevelLabel.text);
		Assert.Equal(0.25f, screen.m_ExpSlider.value, 3);
		Assert.Equal("+50", screen.m_AddHpLabel.text);
		Assert.Equal("+20", screen.m_AddAttLabel.text);
		Assert.Equal("Knight Helm", screen.m_HeadEquipIcon.m_NameLabel.text);
		Assert.Equal("UI_CSkill_F1", screen.m_ClassSkillIconList[0].spriteName);

		// Clicking the second hero, who wears nothing, clears the bonus label and hides the head
		// slot.
		UICamera.Click(screen.m_CharacterScrollBar.transform.GetChild(1).gameObject);
		Assert.Equal("Archer", screen.m_NameLabel.text);
		Assert.Equal(string.Empty, screen.m_AddHpLabel.text);
		Assert.False(screen.m_HeadEquipIcon.gameObject.activeSelf);
	}

	[Fact]
	public void ItemIconShowsTheItemAndOpensTheInventorySortedForItsSlot()
	{
		Load();
		OpenEquipScreen();
		Button_ItemIcon icon = Engine.Build<Button_ItemIcon>(new Dictionary<string, int> { { "m_StarSprList", 6 } });
		icon.m_EquipSort = EQUIPSORT_.HEAD_;
		// The enchant label shows level minus one, or "Max" at the top level: item 8 at level 10
		// shows "Max", item 1 at level 3 shows "+2", and an info at level 2 shows "+1".
		icon.UpdateEquip(Inven[8]);
		Assert.Equal("Max", icon.m_EnchantLabel.text);
		Assert.Equal("UI_Item_KnightHelm", icon.m_IconSpr.spriteName);
		icon.UpdateEquip(Inven[1]);
		Assert.Equal("+2", icon.m_EnchantLabel.text);
		// A null equip hides the icon; UpdateIcon shows it again.
		icon.UpdateEquip(null);
		Assert.False(icon.gameObject.activeSelf);
		icon.UpdateIcon(new Button_Item_Info { level = 2, grade = 2, iconPath = "UI_Item_LeatherCap", itemName = "Leather Cap" });
		Assert.True(icon.gameObject.activeSelf);
		Assert.Equal("+1", icon.m_EnchantLabel.text);

		// Clicking the icon opens the inventory with the icon's HEAD_ sort and hides the skill
		// panel.
		MonoSingleton<UI_Inventory_Main>.instance.gameObject.SetActive(false);
		UICamera.Click(icon.gameObject);
		Assert.True(MonoSingleton<UI_Inventory_Main>.instance.gameObject.activeSelf);
		Assert.False(MonoSingleton<UI_ClassSkill_Main>.instance.gameObject.activeSelf);
		Assert.Equal(EQUIPSORT_.HEAD_, MonoSingleton<UI_Inventory_Main>.instance.m_EquipSort);
	}

	[Fact]
	public void ItemInfoMountsUnmountsAndDeletesAndTheAccountShowsIt()
	{
		Load();
		UI_CharacterEquip screen = OpenEquipScreen();
		UI_Inventory_ItemInfo info = Engine.Build<UI_Inventory_ItemInfo>(new Dictionary<string, int> { { "m_StarGradeSprList", 6 } });
		// The second hero is selected first, so Mount puts item 3 on hero 11005.
		UICamera.Click(screen.m_CharacterScrollBar.transform.GetChild(1).gameObject);
		info.UpdateEquipInfo(Inven[3], false);
		Assert.Equal("精灵", info.m_ClassLabel.text);
		Assert.True(info.m_MountSprite.gameObject.activeSelf);

		// Mounting saves the hero id at once and adds +30 attack on the equip screen; Unmount
		// writes 0 back and clears the label.
		info.Mount();
		Assert.Equal(11005, (int)SavedItem(3)["hero"]);
		Assert.Equal("+30", screen.m_AddAttLabel.text);
		info.ReUpdate();
		Assert.True(info.m_UnmountSprite.gameObject.activeSelf);

		info.Unmount();
		Assert.Equal(0, (int)SavedItem(3)["hero"]);
		Assert.Equal(string.Empty, screen.m_AddAttLabel.text);

		info.UpdateEquipInfo(Inven[4], false);
		Assert.True(info.m_MountSprite.gameObject.activeSelf);
		info.UpdateEquipInfo(Inven[2], false);
		UICamera.Click(screen.m_CharacterScrollBar.transform.GetChild(1).gameObject);
		info.UpdateEquipInfo(Inven[5], false);
		// Release asks for confirmation in the message box; accepting removes item 5 from memory
		// and from the save, and hides the info panel.
		info.Release();
		MonoSingleton<MessageBoxController>.instance.ClickAccept();
		Assert.False(Inven.ContainsKey(5));
		Assert.Null(SavedItem(5));
		Assert.False(info.gameObject.activeSelf);
	}

	UI_Enchant OpenEnchant(IEquip target)
	{
		UI_Enchant enchant = Engine.Build<UI_Enchant>(new Dictionary<string, int> { { "m_MaterialIconList", 4 }, { "m_GradeStarSprList", 6 } });
		Popup_EnchantConfirm confirm = Engine.Build<Popup_EnchantConfirm>(new Dictionary<string, int> { { "m_EquipIconList", 4 } });
		confirm.gameObject.SetActive(false);
		enchant.m_PopupConfirmWindow = confirm.gameObject;
		enchant.UpdateEnchantUI(target);
		return enchant;
	}

	[Fact]
	public void EnchantConsumesMaterialsPaysAndLevelsTheTarget()
	{
		Load();
		OpenEquipScreen();
		UI_Enchant enchant = OpenEnchant(Inven[1]);
		// Five materials are offered but only four fit, so item 7 is left out; removing item 3 and
		// adding it back refills the freed slot.
		foreach (int i in new[] { 3, 4, 5, 6, 7 })
			enchant.AddMaterial(Inven[i]);
		Assert.Equal(4, enchant.enchantMaterials.Count);
		enchant.RemoveMaterial(Inven[3]);
		enchant.AddMaterial(Inven[3]);
		// Four level-1 materials cost 400 gold and are worth 800 exp.
		Assert.Equal("400", enchant.m_GoldLabel.text);
		Assert.Equal("800 点", enchant.m_ExpectedExpLabel.text);

		enchant.PopupConfirm();
		Popup_EnchantConfirm confirm = MonoSingleton<Popup_EnchantConfirm>.instance;
		Assert.True(confirm.gameObject.activeSelf);
		Assert.True(confirm.m_NormalWarningLable.gameObject.activeSelf);
		Assert.Equal(-105f, confirm.m_EquipIconList[0].transform.localPosition.x);

		enchant.StartEnchant();
		Engine.RunFor(3f);
		IEquip target = Inven[1];
		// 350 starting exp plus 800 gives 1150, which reaches level 5.
		Assert.Equal(1150, target.m_iExp);
		Assert.Equal(5, target.m_iLevel);
		Assert.Equal(4, MonoSingleton<DDInventory>.instance.m_MaterialEquipList.Count);
		Assert.False(confirm.gameObject.activeSelf);
		Assert.Equal(0f, MonoSingleton<FadeShadow>.instance.m_fAlpha);
		JsonObject saved = Saved();
		// 20000 minus 400 leaves 19600 coins; nine items minus four used materials leaves five.
		Assert.Equal(19600, (int)saved["coin"]);
		Assert.Equal(5, saved["items"].AsArray().Count);
		Assert.Equal(5, (int)SavedItem(1)["level"]);
		// Calling DDInventory.Enchant directly, at no cost, takes a level-10 item with 5450 exp
		// past level 10 to 11.
		MonoSingleton<DDInventory>.instance.Enchant(target = new IEquip(0, 21202, 10, 5450), new List<IEquip> { Inven[2] }, CurrencyType.Gold, 0);
		Assert.Equal(11, target.m_iLevel);
	}

	[Fact]
	public void EnchantThePlayerCannotPayOpensNothing()
	{
		// With only 50 coins the one-material enchant can't be paid: the confirm popup stays
		// hidden, all nine items remain, and the coins are unchanged.
		Load(Account.Replace("\"coin\": 20000", "\"coin\": 50"));
		OpenEquipScreen();
		UI_Enchant enchant = OpenEnchant(Inven[1]);
		enchant.AddMaterial(Inven[3]);
		enchant.PopupConfirm();
		Assert.False(MonoSingleton<Popup_EnchantConfirm>.instance.gameObject.activeSelf);
		Assert.Equal(9, Inven.Count);
		Assert.Equal(50, MonoSingleton<DDPlayer>.instance.coin);
	}

	[Fact]
	public void ComposeTurnsTwoMaxLevelItemsIntoOneOfTheNextGrade()
	{
		Load();
		OpenEquipScreen();
		UI_Compose compose = Engine.Build<UI_Compose>(new Dictionary<string, int> { { "m_EquipIconList", 2 } });
		Popup_ComposeConfirm confirm = Engine.Build<Popup_ComposeConfirm>(new Dictionary<string, int> { { "m_EquipIconList", 2 } });
		confirm.gameObject.SetActive(false);
		compose.m_ConfirmPopup = confirm.gameObject;
		// Items 8 and 9 form a valid pair, which enables the start button; item 3 has a different
		// id and is refused. The cost is 100 gold.
		compose.EnableComposeUI(Inven[8]);
		Assert.True(compose.m_DisableStartComposeSpr.gameObject.activeSelf);
		compose.AddComposeUI(Inven[9]);
		Assert.False(compose.AddComposeUI(Inven[3]));
		Assert.True(compose.m_StartComposeSpr.gameObject.activeSelf);
		Assert.Equal("100", compose.m_GoldLabel.text);

		compose.PopupConfirm();
		Assert.True(confirm.gameObject.activeSelf);
		compose.StartCompose();
		Engine.RunFor(3f);
		// The two 21101 pieces become one 21102: nine items drop to eight, no free 21101 is left,
		// and 20000 minus 100 leaves 19900 coins.
		Assert.Equal(8, Inven.Count);
		Assert.DoesNotContain(Inven.Values, i => i.m_EquipInfo.id == 21101 && i.mountCharacter == null);
		IEquip result = MonoSingleton<DDInventory>.instance.m_UpgradeEquip;
		Assert.Equal(21102, result.m_EquipInfo.id);
		Assert.False(compose.gameObject.activeSelf);
		Assert.Equal(19900, (int)Saved()["coin"]);
		Assert.Equal(21102, (int)SavedItem(result.m_EquipInfo.index)["id"]);
		// Two fresh 21305 items composed at a cost of 1600 give a 21306, which is saved under the
		// new item's index.
		MonoSingleton<DDInventory>.instance.Compose(MonoSingleton<DDInventory>.instance.AddEquip(21305), MonoSingleton<DDInventory>.instance.AddEquip(21305), CurrencyType.Gold, 1600);
		Assert.Equal(21306, (int)SavedItem(MonoSingleton<DDInventory>.instance.m_UpgradeEquip.m_EquipInfo.index)["id"]);
	}

	[Fact]
	public void RecommendationEnchantsAWornItemWithFourLowMaterials()
	{
		// Item 2 (worn by hero 11004) becomes id 21001, and items 10 (21307) and 11 (21207) are
		// added before item 9, giving eleven items.
		Load(Account.Replace("\"id\": 21307, \"level\": 1", "\"id\": 21001, \"level\": 1").Replace("\"index\": 9,", "\"index\": 10, \"id\": 21307, \"level\": 1, \"exp\": 0, \"hero\": 0}, {\"index\": 11, \"id\": 21207, \"level\": 1, \"exp\": 0, \"hero\": 0}, {\"index\": 9,"));
		Popup_Recommend_Enchant popup = Engine.Build<Popup_Recommend_Enchant>(new Dictionary<string, int> { { "m_MaterialItemIcon_Arr", 4 } });
		Engine.Build<UI_GameResult>();
		Assert.True(popup.CheckEnchantAble(Inven[10], null));
		Assert.Equal("Knight", popup.m_CharacterNameLabel.text);
		Assert.Equal("1600", popup.m_EnchantGoldLabel.text);

		// Enchanting the worn item 2 to level 3 uses four materials, so eleven items drop to seven
		// and 20000 minus 1600 leaves 18400 coins. Both the popup and the result screen close.
		popup.ClickEnchantButton();
		Engine.RunFor(5f);
		Assert.Equal(3, Inven[2].m_iLevel);
		Assert.Equal(7, Inven.Count);
		Assert.Equal(18400, (int)Saved()["coin"]);
		Assert.False(popup.gameObject.activeSelf);
		Assert.False(MonoSingleton<UI_GameResult>.instance.gameObject.activeSelf);
	}
}
