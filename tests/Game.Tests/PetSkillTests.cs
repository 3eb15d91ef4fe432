/*
 * Drives the pet and class-skill screens against an account file written for each test, then reads
 * both the widgets and the saved JSON back. Each test writes the account, builds the message box
 * and loads the player before building any screen. Purchases are checked as changes to coin, cash,
 * level, stack and skill fields in the saved file. The grid and selection tests add a UIButton to
 * each skill icon, because the icon sprite is asserted through that component.
 */
using System.Collections.Generic;
using System.IO;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

public class PetSkillTests : GameTest
{
	/// <summary>
	/// Baseline account: 1000 coin and 20 cash, knight 11004 at level 8 with skill step 2 and skill
	/// 1 in the first active slot. Pet 1 is level 2 with two stacks, pet 2 is a new catch with no
	/// stack, and no pet is equipped.
	/// </summary>
	const string Account = @"{ ""userId"": ""guest-0701"", ""coin"": 1000, ""cash"": 20, ""party"": [11004, 0, 0],
		""heroes"": [ {""id"": 11004, ""level"": 8, ""exp"": 3000, ""skillStep"": 2, ""activeSkills"": [1, 0, 0, 0]} ],
		""pets"": [ {""id"": 1, ""level"": 2, ""stack"": 2, ""isNew"": false}, {""id"": 2, ""level"": 1, ""stack"": 0, ""isNew"": true} ], ""pet"": 0 }";

	/// <summary>
	/// The optional argument lets a test start from an edited copy of the baseline.
	/// </summary>
	void Load(string account = Account)
	{
		File.WriteAllText(AccountFile, account);
		Engine.Build<MessageBoxController>();
		MonoSingleton<DDPlayer>.instance.LoadData();
	}

	[Fact]
	public void PetScreenSelectsTheNewestCatchThenUsesAndUpgradesTheClickedPet()
	{
		Load();
		// The dictionary sizes the listed array fields: four pet buttons and three stack sprites.
		// With no pet equipped, the screen opens on the new catch, No. 002, and shows no price.
		UI_Pet screen = Engine.Build<UI_Pet>(new Dictionary<string, int> { { "m_ButtonList", 4 }, { "m_StackSprites", 3 } });
		Assert.Equal("No. 002", screen.m_PetIDLabel.text);
		Assert.Equal("辅助", screen.m_ClassLabel.text);
		Assert.False(screen.m_PriceLabel.gameObject.activeSelf);
		Assert.True(screen.m_ButtonList[2].m_UnknownSpr.gameObject.activeSelf);

		// Clicking pet 1 shows its upgrade price of 200. Using it saves pet 1 as the equipped pet
		// and turns the button text to the unequip wording.
		UICamera.Click(screen.m_ButtonList[0].gameObject);
		Assert.Equal("Puppy", screen.m_PetNameLabel.text);
		Assert.Equal("200", screen.m_PriceLabel.text);
		screen.ClickUseButton();
		Assert.Equal("卸下宠物", screen.m_UseButtonLabel.text);
		Assert.Equal(1, (int)Saved()["pet"]);

		// The upgrade spends 200 coin and one stack: coin goes 1000 → 800, level 2 → 3 and stack 2
		// → 1, all written to the account.
		screen.ClickUpgradeButton();
		Assert.Equal("3", screen.m_LevelLabel.text);
		Assert.Equal("1", screen.m_StackLabel.text);
		JsonObject saved = Saved();
		Assert.Equal(800, (int)saved["coin"]);
		Assert.Equal(3, (int)saved["pets"][0]["level"]);
		Assert.Equal(1, (int)saved["pets"][0]["stack"]);

		// Using the equipped pet again unequips it and saves 0.
		screen.ClickUseButton();
		Assert.Equal(0, (int)Saved()["pet"]);
		Assert.Equal("装备宠物", screen.m_UseButtonLabel.text);
	}

	[Fact]
	public void PetUpgradeTheCannotPayOrHasNoStackChangesNothing()
	{
		// With 100 coin, pet 1's price of 200 can't be paid, and pet 2 has no stack. Both upgrades
		// return false, and neither the level nor the coin changes.
		Load(Account.Replace("\"coin\": 1000", "\"coin\": 100"));
		DDPetInfo puppy = Singleton<DDGameDataParser>.instance.GetPetInfo_PetID(1);
		Assert.False(MonoSingleton<DDPlayer>.instance.UpgradePet(puppy));
		Assert.False(MonoSingleton<DDPlayer>.instance.UpgradePet(Singleton<DDGameDataParser>.instance.GetPetInfo_PetID(2)));
		Assert.Equal(2, puppy.level);
		Assert.Equal(100, MonoSingleton<DDPlayer>.instance.coin);
	}

	[Fact]
	public void LevelUpOfferLevelsThePetUntilNoStackIsLeftThenEndsTheResultScene()
	{
		Load();
		// The result screen is built first so that the popup's final close can be checked against
		// it.
		UI_GameResult result = Engine.Build<UI_GameResult>();
		Popup_Recommend_PetLevelUp popup = Engine.Build<Popup_Recommend_PetLevelUp>();
		// The price rises with level: 200 at level 2 and 300 at level 3, so two upgrades take coin
		// 1000 → 800 → 500. Each click needs about a second of engine time before the labels
		// refresh. Once the second upgrade uses the last stack, both the popup and the result
		// screen close.
		popup.CheckUpgradeable_CapturePet(Singleton<DDGameDataParser>.instance.GetPetInfo_PetID(1));
		Assert.Equal("Lv. 2", popup.m_LevelLabel.text);
		Assert.Equal("200", popup.m_PriceLabel.text);
		popup.ClickUpgradePet();
		Engine.RunFor(1.2f);
		Assert.Equal("Lv. 3", popup.m_LevelLabel.text);
		Assert.Equal("1", popup.m_StackCountLabel.text);
		popup.ClickUpgradePet();
		Engine.RunFor(1.2f);
		Assert.False(popup.gameObject.activeSelf);
		Assert.False(result.gameObject.activeSelf);
		Assert.Equal(500, (int)Saved()["coin"]);
		// A grade-2 pet at level 9 with one stack is priced at 45, so the price depends on more
		// than the level.
		popup.CheckUpgradeable_CapturePet(new DDPetInfo { grade = 2, level = 9, upgradeStack = 1 });
		Assert.Equal("45", popup.m_PriceLabel.text);
	}

	[Fact]
	public void UnlockPetPlaysLockerThenUnlockerThenShowsThePetAndClosesToTheReward()
	{
		Load();
		UI_GameResult result = Engine.Build<UI_GameResult>();
		// The reward pivot starts hidden so that Close can be seen to show it again. The message
		// window is hidden so that its return marks the end of the animation sequence.
		result.m_RewardPivot.SetActive(false);
		UIUnlockPet unlock = Engine.Build<UIUnlockPet>();
		unlock.mMessageWindow.SetActive(false);
		unlock.UpdateUI(Singleton<DDGameDataParser>.instance.GetPetInfo_PetID(2));
		// After one frame the locker has given way to the unlocker. Two more frames bring up the
		// pet's name and icon.
		Engine.RunFrames(1);
		Assert.False(unlock.mLockerAnimation.gameObject.activeSelf);
		Assert.True(unlock.mUnlockerAnimation.gameObject.activeSelf);
		Engine.RunFrames(2);
		Assert.Equal("Owl", unlock.mPetNameLabel.text);
		Assert.Equal("UI_Pet_Owl", unlock.mPetIcon.spriteName);
		Assert.True(unlock.mMessageWindow.activeSelf);
		unlock.Close();
		Assert.False(unlock.gameObject.activeSelf);
		Assert.True(result.m_RewardPivot.activeSelf);
	}

	/// <summary>
	/// An info panel is built and closed first so that the grid has one to open. The grid gets
	/// eight skill buttons, and each icon gets a UIButton.
	/// </summary>
	UI_ClassSkill_Main OpenGrid()
	{
		Engine.Build<UI_ClassSkillInfo>(new Dictionary<string, int> { { "m_FuncButtonList", 4 } }).Close();
		UI_ClassSkill_Main grid = Engine.Build<UI_ClassSkill_Main>(new Dictionary<string, int> { { "m_ButtonSkillList", 8 } });
		foreach (Button_Skill b in grid.m_ButtonSkillList)
			b.m_IconSprite.gameObject.AddComponent<UIButton>();
		return grid;
	}

	[Fact]
	public void SkillGridShowsTheHerosSkillsAndAClickMarksItAndOpensItsInfo()
	{
		Load();
		UI_ClassSkill_Main grid = OpenGrid();
		DDPlayerCharacter knight = MonoSingleton<DDPlayer>.instance.characterList[11004];
		// For the level-8 knight, skill 1 sits in an active slot and shows its activate mark.
		// Skill 3 needs level 3 and costs 300 coin, so its info offers learning with coin.
		grid.UpdateSkillWindow(knight);
		Button_Skill first = grid.m_ButtonSkillList[0], third = grid.m_ButtonSkillList[2];
		Assert.Equal("Power Up", first.m_SkillNameLabel.text);
		Assert.Equal("Lv. 1", first.m_LvLabel.text);
		Assert.Equal("UI_CSkill_F1", first.m_IconSprite.GetComponent<UIButton>().normalSprite);
		Assert.True(first.m_ActivateSymbol.activeSelf);
		Assert.False(third.m_ActivateSymbol.activeSelf);

		// The button is moved so that the selection marker's position proves it followed the
		// click.
		third.transform.position = new Vector3(3, 1, 0);
		UICamera.Click(third.gameObject);
		Assert.Equal(third.transform.position, grid.m_SelectSprite.transform.position);
		UI_ClassSkillInfo info = MonoSingleton<UI_ClassSkillInfo>.instance;
		Assert.Equal("Dash damage +30", info.m_SkillToolTipLabel.text);
		Assert.Equal("等级要求: Lv 3", info.m_SkillRequireLevel.text);
		Assert.True(info.m_FuncButtonList[(int)SkillButtonState.LearnCoin].gameObject.activeSelf);
		Assert.Equal("300", info.m_LearnCoinLabel.text);

		// The debug path parses the typed ID 5001 into a weapon skill. That skill is set on the
		// character and handed to its equip system, and the gauge maximum becomes 80.
		grid.m_Debug_InputSkillLabel.text = "5001";
		grid.GetSkillID();
		Assert.Equal(5001, knight.m_SpecifyWeaponSkill.m_AbilityInfo.id);
		Assert.Same(knight.m_SpecifyWeaponSkill, knight.m_EquipSystem.m_SpecifyWeaponAbility);
		Assert.Equal(80, knight.m_iMaxGage);
		// Redrawing for a newly created hero fills all eight buttons from that hero's skills.
		grid.UpdateSkillWindow(MonoSingleton<DDPlayer>.instance.CreateCharacter(11003, 1));
		Assert.Equal("Mountain King", grid.m_ButtonSkillList[7].m_SkillNameLabel.text);
	}

	[Fact]
	public void SkillInfoUsesReleasesAndLearnsTheClickedSkillThenRefreshesTheScreens()
	{
		// At level 3 the hero has step 2, with skill 1 active. The first Action on skill 2 leaves
		// the panel open while skill 1 holds the slot. Releasing skill 1 closes the panel and
		// empties the equip icon. Using skill 2 then puts F2 in that slot and lights its activate
		// mark.
		Load(Account.Replace("\"level\": 8", "\"level\": 3"));
		UI_ClassSkill_Main grid = OpenGrid();
		UI_CharacterEquip equip = Engine.Build<UI_CharacterEquip>(new Dictionary<string, int> { { "m_StarSprList", 3 } });
		foreach (UILabel l in new[] { equip.m_HpLabel, equip.m_AddHpLabel, equip.m_AttLabel, equip.m_AddAttLabel, equip.m_RecoveryLabel, equip.m_AddRecoveryLabel })
			l.gameObject.AddComponent<Animation>();
		equip.UpdateCharacterList();
		UI_ClassSkillInfo info = MonoSingleton<UI_ClassSkillInfo>.instance;

		UICamera.Click(grid.m_ButtonSkillList[1].gameObject);
		info.Action();
		Assert.True(info.gameObject.activeSelf);
		UICamera.Click(grid.m_ButtonSkillList[0].gameObject);
		info.Action();
		Assert.False(info.gameObject.activeSelf);
		Assert.Equal("EmptySprite", equip.m_ClassSkillIconList[0].spriteName);
		UICamera.Click(grid.m_ButtonSkillList[1].gameObject);
		info.Action();
		Assert.Equal("UI_CSkill_F2", equip.m_ClassSkillIconList[0].spriteName);
		Assert.True(grid.m_ButtonSkillList[1].m_ActivateSymbol.activeSelf);

		// Skill 3 is learned for 300 coin and then offers Use. Skill 4 is learned for its 20 cash.
		// Skill 5 can't be paid with 0 cash and still offers LearnCash. The account ends at step
		// 4, slot skill 2, 700 coin and 0 cash.
		UICamera.Click(grid.m_ButtonSkillList[2].gameObject);
		info.Action();
		Assert.True(info.m_FuncButtonList[(int)SkillButtonState.Use].gameObject.activeSelf);
		UICamera.Click(grid.m_ButtonSkillList[3].gameObject);
		Assert.Equal("20", info.m_LearnCashLabel.text);
		info.Action();
		UICamera.Click(grid.m_ButtonSkillList[4].gameObject);
		info.Action();
		Assert.True(info.m_FuncButtonList[(int)SkillButtonState.LearnCash].gameObject.activeSelf);
		JsonObject saved = Saved();
		Assert.Equal(4, (int)saved["heroes"][0]["skillStep"]);
		Assert.Equal(2, (int)saved["heroes"][0]["activeSkills"][0]);
		Assert.Equal(700, (int)saved["coin"]);
		Assert.Equal(0, (int)saved["cash"]);
	}

	[Fact]
	public void SelectionWindowActsOnTheShownSkillAndCloseGivesBackThePanels()
	{
		// Building the selection window hides the character info panel. Opening it from the equip
		// screen shows the knight and his first skill, which is active and so offers Release.
		// Action releases it and the button becomes Use.
		Load(Account.Replace("\"level\": 8", "\"level\": 3"));
		UI_CharacterInfo panel = Engine.Build<UI_CharacterInfo>();
		Engine.Build<UI_CharacterStory>();
		UI_SelectClassSkill window = Engine.Build<UI_SelectClassSkill>(new Dictionary<string, int> { { "m_ButtonSkillList", 8 }, { "m_FuncButtonList", 4 } });
		Assert.False(panel.gameObject.activeSelf);
		foreach (Button_Skill b in window.m_ButtonSkillList)
			b.m_IconSprite.gameObject.AddComponent<UIButton>();
		Engine.Build<UI_CharacterEquip>().m_TargetCharacter = MonoSingleton<DDPlayer>.instance.characterList[11004];
		MonoSingleton<UI_CharacterEquip>.instance.OpenSelectClassSkill();
		Assert.Equal("Brave Blade Knight", window.m_CharacterNameLabel.text);
		Assert.Equal("Power Up", window.m_SkillNameLabel.text);
		Assert.True(window.m_FuncButtonList[(int)SkillButtonState.Release].gameObject.activeSelf);
		window.Action();
		Assert.True(window.m_FuncButtonList[(int)SkillButtonState.Use].gameObject.activeSelf);

		// The clicked button gets its selected mark. Skills 3 and 4 are then learned for 300 coin
		// and 20 cash. Close brings the info panel back showing level 3, and the slot is saved
		// empty.
		UICamera.Click(window.m_ButtonSkillList[2].gameObject);
		Assert.True(window.m_ButtonSkillList[2].m_SelectedSymbol.activeSelf);
		Assert.Equal("300", window.m_LearnCoinLabel.text);
		window.Action();
		UICamera.Click(window.m_ButtonSkillList[3].gameObject);
		window.Action();
		window.Close();
		Assert.False(window.gameObject.activeSelf);
		Assert.True(panel.gameObject.activeSelf);
		Assert.Equal("3", panel.m_LevelLabel.text);
		JsonObject saved = Saved();
		Assert.Equal(4, (int)saved["heroes"][0]["skillStep"]);
		Assert.Equal(0, (int)saved["heroes"][0]["activeSkills"][0]);
		Assert.Equal(700, (int)saved["coin"]);
		Assert.Equal(0, (int)saved["cash"]);
	}
}
