/*
 * Covers stage selection, theme and map buttons, unlock acts, boss mode, the rate prompt, the
 * notice, the mailbox and friend info. Most tests build a screen, drive it with clicks or engine
 * time, and check widgets and the account file. Account is a template whose HERO and END markers
 * Load fills in: who wears item 2, and when this week's boss ends. Some checks read private fields
 * or pending Invoke calls to test timing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class StageBossTests : GameTest
{
	/// <summary>
	/// The party is 11004 and 11005. Item 21307 is always on 11004 and item 21302 goes to HERO, so
	/// Load(0) leaves 11005 unarmed. Story level is 2, cash is 300, and last week's boss award is
	/// still unclaimed.
	/// </summary>
	const string Account = "{\"userId\":\"guest-9\",\"level\":12,\"coin\":5000,\"cash\":300,\"storyLevel\":2,\"party\":[11004,11005,0],"
		+ "\"heroes\":[{\"id\":11004,\"level\":8},{\"id\":11005,\"level\":3}],"
		+ "\"items\":[{\"index\":1,\"id\":21307,\"level\":1,\"hero\":11004},{\"index\":2,\"id\":21302,\"level\":1,\"hero\":HERO}],"
		+ "\"boss\":{\"thisWeek\":{\"bossId\":9001,\"level\":3,\"hp\":2500,\"endUtc\":\"END\"},"
		+ "\"lastWeek\":{\"bossId\":9002,\"level\":2,\"damage\":5300,\"rank\":2,\"award\":true}}}";


	void Load(uint iArmedHero = 11005, string strEnd = "2030-01-06T00:00:00Z")
	{
		File.WriteAllText(AccountFile, Account.Replace("HERO", iArmedHero.ToString()).Replace("END", strEnd));
		MonoSingleton<DDPlayer>.instance.LoadData();
	}

	static Button_Stage StageButton(int iStage)
	{
		// Lists the Town stages into three buttons and returns the one for the 1-based stage
		// number.
		UI_SelectStage select = Engine.Build<UI_SelectStage>(new Dictionary<string, int> { { "m_StageButtonArr", 3 } });
		select.UpdateStageList(LEVELTHEME__.Town);
		return select.m_StageButtonArr[iStage - 1];
	}

	[Fact]
	public void StageButtonStartsItsStageOnceAfterOneSecondWhenTheWholePartyIsArmed()
	{
		Load();
		Engine.Build<CharacterRoot>();
		Button_Stage button = StageButton(2);
		// The second click during the delay doesn't start another game. Nothing exists at 0.5 s,
		// and by 1.1 s stage 2 has started in stage mode.
		button.ClickJoinButton();
		Engine.RunFor(0.5f);
		button.ClickJoinButton();
		Assert.False(MonoSingleton<DDGame>.isCreated);
		Engine.RunFor(0.6f);
		Assert.Equal(2, MonoSingleton<DDGame>.instance.m_iStageID);
		Assert.Equal(DDGAMEMODE.STAGE_, MonoSingleton<DDGame>.instance.m_GameMode);
	}

	[Fact]
	public void StageButtonStartsNothingWithoutLeaderOrWithAnUnarmedHero()
	{
		// Stage 1 is clicked with 11005 unarmed, and stage 2 after the leader slot is emptied. 1.5
		// s later there is still no game.
		Load(0);
		Engine.Build<CharacterRoot>();
		StageButton(1).ClickJoinButton();
		MonoSingleton<CharacterRoot>.instance.m_CharacterList[0] = null;
		StageButton(2).ClickJoinButton();
		Engine.RunFor(1.5f);
		Assert.False(MonoSingleton<DDGame>.isCreated);
	}

	[Fact]
	public void ThemeTabsLockByStoryLevelListStagesAndShowTheirTooltip()
	{
		Load();
		UI_SelectStage select = Engine.Build<UI_SelectStage>(new Dictionary<string, int> { { "m_ThemeButtonArr", 2 }, { "m_StageButtonArr", 4 } });
		Button_Theme town = select.m_ThemeButtonArr[0], forest = select.m_ThemeButtonArr[1];
		// With story level 2, Town is open and Forest is locked.
		town.UpdateThemeButton(LEVELTHEME__.Town);
		forest.UpdateThemeButton(LEVELTHEME__.Forest);
		Assert.False(town.m_LockSprite.gameObject.activeSelf);
		Assert.True(forest.m_LockSprite.gameObject.activeSelf);

		// Clicking the locked tab puts no stage data into the first button, though its sprite
		// changes. Clicking Town marks Town on and Forest off, and hides the fourth stage button.
		forest.ClickTheme();
		Assert.Null(select.m_StageButtonArr[0].GetType().GetField("m_StageData", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(select.m_StageButtonArr[0]));
		Assert.Equal("UI_Button_StageSelect_Forest_O", forest.m_NormalSprite.spriteName);
		town.ClickTheme();
		Assert.Equal("UI_Button_StageSelect_Town_O", town.m_NormalButton.normalSprite);
		Assert.Equal("UI_Button_StageSelect_Forest_X", forest.m_NormalSprite.spriteName);
		Assert.False(select.m_StageButtonArr[3].gameObject.activeSelf);

		// Press shows the theme's name as a tooltip, and Release hides it.
		forest.Press();
		Assert.True(select.m_TooltipPivot.activeSelf);
		Assert.Equal("Forest", select.m_TooltipLabel.text);
		forest.Release();
		Assert.False(select.m_TooltipPivot.activeSelf);
	}

	[Fact]
	public void ThemeCyclesMapButtonShowsStarsAndMovesTheCharacterAndShadowRestores()
	{
		ThemeInfo theme = Engine.Build<ThemeInfo>();
		List<LEVELTHEME__> seen = new List<LEVELTHEME__>();
		// Three changes visit Forest, Catacomb and Town in that order.
		for (int i = 0; i < 3; i++) { theme.ChangeTheme(); seen.Add(theme.theme); }
		Assert.Equal(new[] { LEVELTHEME__.Forest, LEVELTHEME__.Catacomb, LEVELTHEME__.Town }, seen);

		UI_ScrollStage map = Engine.Build<UI_ScrollStage>();
		Button_ScrollStage button = Engine.Build<Button_ScrollStage>();
		button.UpdateStageButton(new StageData { stageID = 5 });
		button.transform.position = new Vector3(3, 4, 0);
		// Two stars light the first two of three. Clicking the button selects stage 5 on the map
		// and moves the map character to the button's position.
		button.ShowStarSprite(2);
		Assert.Equal(new[] { true, true, false }, Array.ConvertAll(button.m_Star_Arr, s => s.gameObject.activeSelf));
		UICamera.Click(button.gameObject);
		Assert.Equal(5, map.m_iSelectStageID);
		Assert.Equal(new Vector3(3, 4, 0), map.m_Character.position);

		int iClosed = 0;
		// The shadow gets a callback and depth 7. Two clicks call back only once, and the panel
		// depth returns to 0.
		map.m_StageShadow.UpdateShadow(() => iClosed++, 7);
		UICamera.Click(map.m_StageShadow.gameObject);
		UICamera.Click(map.m_StageShadow.gameObject);
		Assert.Equal(1, iClosed);
		Assert.Equal(0, map.m_StageShadow.m_Panel.depth);
	}

	[Fact]
	public void UnlockActsPlayInQueueOrderAfterTheLockAnimations()
	{
		UI_UnlockAct act = Engine.Build<UI_UnlockAct>();
		act.m_LockerObj.AddComponent<Animation>();
		act.m_UnlockerObj.AddComponent<Animation>();
		// Queued first, the character act plays first after the lock animations. Each Close moves
		// on to the next act, and Close on the last hides the window. The difficulty act shows its
		// own description and the given color.
		act.AddUnlockActData(new UnlockActData { actType = UnlockActType.Character, mainDesc = "Archer", subDesc = "Swift Arrow", spriteName = "UI_Icon_Archer" });
		act.AddUnlockActData(new UnlockActData { actType = UnlockActType.Difficulty, mainDesc = "HARD", spriteColor = Color.red });
		act.PlayUnlockAct();
		Engine.RunFrames(3);
		Assert.True(act.m_CharacterPivot.activeSelf);
		Assert.Equal("Swift Arrow", act.m_CharacterNickLabel.text);
		act.Close();
		Engine.RunFrames(3);
		Assert.True(act.m_DifficultyPivot.activeSelf);
		Assert.False(act.m_CharacterPivot.activeSelf);
		Assert.Equal("You can play hard!", act.m_DiffDescLabel.text);
		Assert.Equal(Color.red, act.m_DifficultySprite.color);
		act.Close();
		Assert.False(act.gameObject.activeSelf);
	}

	static UI_BossMode BossMode()
	{
		Engine.Build<MessageBoxController>();
		UI_BossMode boss = Engine.Build<UI_BossMode>(new Dictionary<string, int> { { "m_ThisWeekRewardButton", 2 }, { "m_UIPivot_Arr", 5 } });
		boss.m_MoreRewardPivot.gameObject.AddComponent<UIGrid>();
		boss.gameObject.AddComponent<UIScrollView>();
		boss.m_GetRewardButton.gameObject.AddComponent<UISprite>();
		boss.m_LastWeekRankButton.gameObject.AddComponent<UISprite>();
		boss.m_LastWeekRewardPopupPivot.Close();
		return boss;
	}

	[Fact]
	public void BossModeShowsTheServersBossRewardsAndRecordAndClaimsLastWeekOnce()
	{
		// An end time 90 minutes ahead shows as 1 hour 29 minutes once a little time has passed,
		// and the label still agrees 1.1 s later. HP reads 2500 of 30000, and the maximum is also
		// stored on DDGame.
		Load(11005, DateTime.UtcNow.AddMinutes(90).ToString("o"));
		UI_BossMode boss = BossMode();
		boss.UpdateBossMode();
		Assert.False(MonoSingleton<MessageBoxController>.instance.m_NetworkWaitImage.activeSelf);
		Assert.Equal("Red Dragon", boss.m_BossNameLabel.text);
		Assert.Equal("2500/30000", boss.m_BossHPLabel.text);
		Assert.Equal(30000, MonoSingleton<DDGame>.instance.m_iShowBossMaxHP);
		Assert.StartsWith("1 小时, 29 分钟", boss.m_LeftTimeLabel.text);
		Assert.Equal("Gold x3000", boss.m_ThisWeekKillRewardButton.m_RewardLabel.text);
		Assert.Equal("Rank 2", boss.m_ThisWeekRewardButton[1].m_RankTitleLabel.text);
		Assert.Equal(4, boss.m_MoreRewardPivot.childCount);
		Assert.Equal("Cash x50", boss.m_MoreRewardPivot.GetChild(0).GetComponent<Button_BMReward>().m_RewardLabel.text);
		Assert.True(boss.m_GetRewardButton.isEnabled);
		Engine.RunFor(1.1f);
		Assert.StartsWith("1 小时, 29 分钟", boss.m_LeftTimeLabel.text);

		// Only the second of the five pivots is shown for more rewards.
		boss.OpenMoreRewardWindow();
		Assert.Equal(new[] { false, true, false, false, false }, Array.ConvertAll(boss.m_UIPivot_Arr, p => p.activeSelf));

		// The first call opens the popup for last week's boss, and the second claims the reward.
		// After reloading, cash has gone 300 → 340 and the award flag is saved false.
		boss.GetLastWeekReward();
		Assert.Equal("Boss: Frost Giant", boss.m_LastWeekRewardPopupPivot.m_RaidTitleLabel.text);
		Assert.True(boss.m_LastWeekRewardPopupPivot.gameObject.activeSelf);
		boss.GetLastWeekReward();
		MonoSingleton<DDPlayer>.instance.LoadData();
		Assert.Equal(340, MonoSingleton<DDPlayer>.instance.cash);
		Assert.Contains("\"award\": false", File.ReadAllText(AccountFile));
	}

	[Fact]
	public void BossModeResultOpensTheClearOrFailPopupWithTheKillReward()
	{
		// The result flag is consumed so the result shows once. Only the fail popup opens, with
		// the boss name and level, 700 damage and a Gold x4000 reward for boss 9002.
		Load();
		UI_BossMode boss = BossMode();
		DDGame game = MonoSingleton<DDGame>.instance;
		game.m_bBossModeUIResult = true;
		game.m_BossModeBossInfo.name = "Red Dragon";
		game.m_BossModeBossInfo.level = 3;
		game.m_BossModeResultData.bossID = 9002;
		game.m_BossModeResultData.damage = 700;
		boss.m_GameFailResultUI.Close();
		boss.m_GameClearResultUI.Close();
		boss.UpdateBossModeResult();
		Assert.False(game.m_bBossModeUIResult);
		Assert.False(boss.m_GameClearResultUI.gameObject.activeSelf);
		Assert.Equal("Red Dragon Lv.3", boss.m_GameFailResultUI.m_BossLabel.text);
		Assert.Equal("伤害 700点", boss.m_GameFailResultUI.m_DamageLabel.text);
		Assert.Equal("Gold x4000", boss.m_GameFailResultUI.m_RewardButton.m_RewardLabel.text);
	}

	[Fact]
	public void RateUsAsksOnEveryFifthClearedStageOnceAndNeverAfterRating()
	{
		Load();
		Engine.Build<GameInit>();
		// A stage 5 battle is started and won, and Later and OK are each clicked once before the
		// loop's checks.
		GameManager.getInstance().StartBattle(5);
		Engine.RunFrames(3);
		GameManager.getInstance().BattleSucced();
		Engine.Build<MessageBoxController>();
		UIRateUs rate = Engine.Build<UIRateUs>();
		rate.ClickLaterBtn();
		rate.ClickOKBtn();
		// Stages 9, 10, 10 and 15 give no, yes, no, yes: only multiples of five ask, and a stage
		// already asked about is not asked again.
		int[] stages = { 9, 10, 10, 15 };
		List<bool> shown = new List<bool>();
		foreach (int iStage in stages)
		{
			MonoSingleton<DDGame>.instance.GameStart(DDGAMEMODE.STAGE_, iStage);
			rate.CheckShowRateUI();
			shown.Add(rate.m_RateInductionUI.activeSelf);
			rate.ClickLaterBtn();
		}
		Assert.Equal(new[] { false, true, false, true }, shown);

		MonoSingleton<DDGame>.instance.GameStart(DDGAMEMODE.STAGE_, 20);
		rate.CheckShowRateUI();
		// Rate now shows the OK panel between 1.4 s and 1.6 s, and after rating, stage 25 no
		// longer asks.
		rate.ClickRateNowBtn();
		Engine.RunFor(1.4f);
		Assert.False(rate.m_OKUI.activeSelf);
		Engine.RunFor(0.2f);
		Assert.True(rate.m_OKUI.activeSelf);
		MonoSingleton<DDGame>.instance.GameStart(DDGAMEMODE.STAGE_, 25);
		rate.CheckShowRateUI();
		Assert.False(rate.m_RateInductionUI.activeSelf);
	}

	[Fact]
	public void NoticeShowsItsStampOnlyAfterTheFirstInitAndOnClose()
	{
		UI_Notice notice = Engine.Build<UI_Notice>();
		// The first Init, through InitNoticePanelOn, sets IsInitNotice within a frame without
		// showing the stamp. A later Init shows the stamp, and so does Close, which also hides the
		// panel.
		notice.InitNoticePanelOn();
		notice.UI_Stamp.SetActive(false);
		Engine.RunFrames(1);
		Assert.True(notice.IsInitNotice);
		Assert.False(notice.UI_Stamp.activeSelf);
		notice.Init();
		Assert.True(notice.UI_Stamp.activeSelf);
		notice.UI_Stamp.SetActive(false);
		notice.Close();
		Assert.False(notice.NoticePanel.activeSelf);
		Assert.True(notice.UI_Stamp.activeSelf);
	}

	[Fact]
	public void SmallPanelsCloseAndCreditsScroll()
	{
		UI_GameCenter center = Engine.Build<UI_GameCenter>();
		center.Close();
		Assert.False(center.gameObject.activeSelf);
		UI_GooglePlayButton google = Engine.Build<UI_GooglePlayButton>();
		google.Close();
		Assert.False(google.gameObject.activeSelf);
		UI_LastGameResult last = Engine.Build<UI_LastGameResult>();
		last.Close();
		Assert.False(last.gameObject.activeSelf);
		UI_Credit credit = Engine.Build<UI_Credit>();
		// Enabling the credits puts the scroll view at y = 100, as the host test also expects.
		Assert.Equal(100f, credit.m_ScrollView.transform.localPosition.y);
	}

	[Fact]
	public void StageInfoShowsOnlyReachedStagesAndClosesOnTheShadowOrForTheShop()
	{
		Load();
		UI_ScrollStage map = Engine.Build<UI_ScrollStage>();
		// The item shop and the info start closed, with the info panel at depth 30. A Forest
		// stage, not yet reached at story level 2, doesn't open the info.
		UI_StageInfo info = Engine.Build<UI_StageInfo>(new Dictionary<string, int> { { "m_TargetSpriteList", 3 } });
		info.m_ItemShop.Close();
		info.Close();
		info.m_Panel.depth = 30;
		DDGameDataParser parser = Singleton<DDGameDataParser>.instance;
		info.UpdateStageInfo(parser.GetStageDataList(LEVELTHEME__.Forest)[0], "Forest");
		Assert.False(info.gameObject.activeSelf);
		// The third Town stage fills the title, name, client, time, reward and mission labels, and
		// its boss target lights the boss mark. The map shadow sits one depth below the info panel
		// (29 under 30). A sound call is pending and fires within 0.6 s.
		info.UpdateStageInfo(parser.GetStageDataList(LEVELTHEME__.Town)[2], "Town");
		Assert.Equal(new[] { "Town 1-3", "Town Hall", "Kind Mayor", "1:30", "200", "通缉." }, new[] { info.m_StageTitleLabel.text,
			info.m_StageNameLabel.text, info.m_ClientNickNameLabel.text, info.m_TimeLabel.text, info.m_RewardLabel.text, info.m_MissionActLabel.text });
		Assert.Equal("UI_Boss_GoblinKing", info.m_TargetSpriteList[0].spriteName);
		Assert.True(info.m_BossMarkSpr.gameObject.activeSelf);
		Assert.Equal(29, map.m_StageShadow.m_Panel.depth);
		Assert.True(info.IsInvoking("PlayNPCShowSnd"));
		Engine.RunFor(0.6f);
		Assert.False(info.IsInvoking("PlayNPCShowSnd"));
		UICamera.Click(map.m_StageShadow.gameObject);
		Assert.False(info.gameObject.activeSelf);

		info.UpdateStageInfo(parser.GetStageDataList(LEVELTHEME__.Town)[1], "Town");
		Assert.Equal("UI_Mon_Wolf", info.m_TargetSpriteList[0].spriteName);
		Assert.False(info.m_BossMarkSpr.gameObject.activeSelf);
		// Opening the free-play shop closes the info and shows the item shop.
		info.OpenFreePlayShop();
		Assert.False(info.gameObject.activeSelf);
		Assert.True(info.m_ItemShop.gameObject.activeSelf);
	}

	[Fact]
	public void MailboxOpensOnceWhenTheServersMailArrivesAndSwitchesTabs()
	{
		// Mail item 4 counts as tickets (2 + 1 = 3) and item 5 as friendship (10).
		File.WriteAllText(AccountFile, "{\"userId\":\"guest-9\",\"mail\":[{\"index\":1,\"itemId\":4,\"count\":2},{\"index\":2,\"itemId\":5,\"count\":10},{\"index\":3,\"itemId\":4,\"count\":1}]}");
		MonoSingleton<DDPlayer>.instance.LoadData();
		UI_MailBox box = Engine.Build<UI_MailBox>();
		foreach (UISprite tab in new[] { box.m_PointTapSprite, box.m_GiftTapSprite })
		{
			// Each tab gets child objects named Sprite_New and Label before Awake is sent again,
			// so that Awake runs with them in place.
			new GameObject("Sprite_New").AddComponent<UISprite>().transform.parent = tab.transform;
			new GameObject("Label").AddComponent<UILabel>().transform.parent = tab.transform;
		}
		box.SendMessage("Awake");
		box.Close();
		// The box opens one frame after OpenMailbox.
		box.OpenMailbox();
		Assert.False(box.gameObject.activeSelf);
		Engine.RunFrames(1);
		Assert.True(box.gameObject.activeSelf);
		Assert.Equal(3, MonoSingleton<DDPlayer>.instance.totalMailTicket);
		Assert.Equal(10, MonoSingleton<DDPlayer>.instance.totalMailFriendship);

		// The chosen tab takes the _2 sprite and depth 21, the other takes _3 and depth 17, and
		// only the chosen tab's button pivot is shown.
		box.ClickGiftTap();
		Assert.Equal(new[] { "A_UI_Button_overroll_3", "A_UI_Button_overroll_2" }, new[] { box.m_PointTapSprite.spriteName, box.m_GiftTapSprite.spriteName });
		Assert.True(box.m_GiftButtonPivot.activeSelf);
		Assert.False(box.m_PointButtonPivot.activeSelf);
		Assert.Equal(new[] { 21, 17 }, new[] { box.m_GiftTapSprite.depth, box.m_PointTapSprite.depth });
		box.ClickPointTap();
		Assert.Equal(new[] { 21, 17 }, new[] { box.m_PointTapSprite.depth, box.m_GiftTapSprite.depth });
		Assert.True(box.m_PointButtonPivot.activeSelf);
	}

	[Fact]
	public void FriendInfoShowsTheServersHeroWithItsItemsOrNoneAndDestroysItOnClose()
	{
		File.WriteAllText(AccountFile, "{\"userId\":\"guest-9\",\"friends\":[{\"userId\":\"friend-01\",\"heroes\":[{\"id\":11003,\"level\":9},"
			+ "{\"id\":11004,\"level\":7,\"items\":[{\"id\":21001,\"level\":3},{\"id\":21101,\"level\":1},{\"id\":21202,\"level\":1}]}]}]}");
		MonoSingleton<DDPlayer>.instance.LoadData();
		Engine.Build<MessageBoxController>();
		UI_FriendInfo info = Engine.Build<UI_FriendInfo>(new Dictionary<string, int> { { "m_CharacterGradeSpr", 3 } });
		// The friend's knight is built as Character_11004 under the player object but kept out of
		// the player's own character list. The labels show level 7 of 30 and stats with item
		// bonuses, and the equipped items fill the head, body and weapon icons.
		info.UpdateUI("friend-01", 11004, "Mia");
		Assert.Equal(new[] { "Mia", "Brave Blade", "Knight", "UI_Icon_Knight", "7", "/30" }, new[] { info.m_PlayerLabel.text, info.m_CharacterNicknameLabel.text,
			info.m_CharacterNameLabel.text, info.m_CharacterIconSpr.spriteName, info.m_NowLevelLabel.text, info.m_MaxLevelLabel.text });
		Assert.Equal(new[] { true, false, false }, info.m_CharacterGradeSpr.Select(s => s.gameObject.activeSelf));
		Assert.Equal(new[] { "1000", "+200", "100", "+60", "10", "" }, new[] { info.m_HpLabel.text, info.m_AddHpLabel.text,
			info.m_AttLabel.text, info.m_AddAttLabel.text, info.m_RecoveryLabel.text, info.m_AddRecoveryLabel.text });
		Assert.Equal("Flame Slash", info.m_SWSSkillNameLabel.text);
		Assert.True(info.m_SWSPowPivot.activeSelf);
		Assert.Equal(new[] { "Knight Helm", "Leather Vest", "Flame Sword" }, new[] { info.m_HeadEquipIcon.m_NameLabel.text,
			info.m_BodyEquipIcon.m_NameLabel.text, info.m_WeaponEquipIcon.m_NameLabel.text });
		Transform hero = MonoSingleton<DDPlayer>.instance.transform.Find("Character_11004");
		Assert.NotNull(hero);
		Assert.Empty(MonoSingleton<DDPlayer>.instance.characterList);

		// One frame after Close, both the built hero and the info screen are destroyed, which
		// Unity's == null reports. A fresh screen for the friend's 11003, who has no items, shows
		// no weapon icon.
		info.Close();
		Engine.RunFrames(1);
		Assert.True(hero == null);
		Assert.True(info == null);
		Engine.Build<UI_FriendInfo>(new Dictionary<string, int> { { "m_CharacterGradeSpr", 3 } }).UpdateUI("friend-01", 11003, "Mia");
		info = MonoSingleton<UI_FriendInfo>.instance;
		Assert.Equal(new[] { "1500", "Dwarf", "9", "/40" }, new[] { info.m_HpLabel.text, info.m_CharacterNameLabel.text, info.m_NowLevelLabel.text, info.m_MaxLevelLabel.text });
		Assert.Equal(new[] { true, true, false }, info.m_CharacterGradeSpr.Select(s => s.gameObject.activeSelf));
		Assert.False(info.m_WeaponEquipIcon.gameObject.activeSelf);
	}
}
