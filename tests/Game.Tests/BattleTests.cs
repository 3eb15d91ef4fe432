/*
 * Battle tests that drive the game through the command host: each run loads a fixed account, sends
 * a script of open, call, set, get, show, add, press, frames and wait commands, and checks the
 * echoed transcript and the saved account file. Run puts the same account on disk before every run
 * and rejects a nonzero exit or any "error:" line, so every run starts from one known save.
 * Expected text is matched against whole stretches of echo, where "> " comes before a command and
 * "= " before a returned value, so the order of lines is part of what is tested. A few checks read
 * game singletons directly or call BattleOver in this process with the console redirected.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Stage start and end, score and stars, the speed item, monsters (through the host).</summary>
public class BattleTests : GameTest
{
	/// <summary>
	/// The account every run starts from: two heroes in a party whose third slot is 0 (the log
	/// counts 2 heroes), cash 7 so that one paid dash of 5 leaves 2 and the next falls short, a
	/// single item 60017 for the first dash, and pet 1, which collects on kills.
	/// </summary>
	const string Account = "{\"userId\":\"u1\",\"coin\":5000,\"cash\":7,\"party\":[11004,11005,0],"
		+ "\"heroes\":[{\"id\":11004,\"level\":8,\"activeSkills\":[0,0,0,0]},{\"id\":11005,\"level\":3,\"activeSkills\":[0,0,0,0]}],"
		+ "\"consumables\":{\"60017\":1},\"pets\":[{\"id\":1,\"level\":2}],\"pet\":1}";

	/// <summary>
	/// Rewrites the account file before each run, so a test that runs twice starts both runs from
	/// Account rather than from what the first run saved; every script opens GameInit and loads the
	/// player first and ends with quit.
	/// </summary>
	string Run(string commands)
	{
		File.WriteAllText(AccountFile, Account);
		string output = RunHost("open GameInit\ncall DDPlayer LoadData\n" + commands + "\nquit\n", out int code);
		Assert.Equal(0, code);
		Assert.DoesNotContain("error:", output);
		return output;
	}

	/// <summary>
	/// Reads the account as the host last wrote it; the saved JSON is indented ("\"cash\": 2"),
	/// unlike the compact Account, so the asserts match that layout.
	/// </summary>
	string SavedAccount()
	{
		return File.ReadAllText(AccountFile);
	}

	[Fact]
	public void StartBattleReadiesThePartyAndTheHelperOnceAndHidesTheMenu()
	{
		// The second StartBattle comes after NewTask_RemoveRole, and only the list count is read
		// after it.
		string output = Run("call GameManager StartBattle 5\nframes 3\nshow GameInit\nget DDGame m_iStageID\nget DDPlayer m_BattlePlayerList.Count\nprefs\n"
			+ "call GameManager NewTask_RemoveRole\ncall GameManager StartBattle 5\nframes 3\nget DDPlayer m_BattlePlayerList.Count");
		Assert.Contains("StartBattleGame - 2 heroes, 1 speed items", output);
		Assert.Contains("SetStageMonsterData - stage 5: 30002", output);
		// Three frames after StartBattle 5 the menu is hidden, show GameInit prints no child
		// (compare the m_MainMenuUI line after a clear in the next test), the stage is 5 and three
		// battle players are listed, one more than the 2 heroes logged.
		Assert.Contains("GameInit::HideMainMenuUI\n> show GameInit\nGameInit\n> get DDGame m_iStageID\n= 5\n> get DDPlayer m_BattlePlayerList.Count\n= 3", output);
		Assert.Contains("tk_NewTaskStep_13 = 0", output);
		// After the role is removed the list holds 2, and that is the last value before quit.
		Assert.EndsWith("= 2\n> quit\n", output);
		// Reads the GameManager singleton directly after the run and expects the stage that was
		// started.
		Assert.Equal(5, (int)GameManager.getInstance().OldBattleId);
	}

	[Fact]
	public void StarsCountTheConditionsMetAndThePassIsSaved()
	{
		// Score 150 against score_100 and one HEALPOTION_ toward item_1_2 give a count of 1 before
		// the second potion; the clear then logs 3 stars, brings GameInit's menu back and saves
		// stage 3 with 3 stars and score 150.
		string output = Run("call GameManager StartBattle 3\nframes 3\nopen NewDDGameManager\ncall GameManager AddStartType score_100\n"
			+ "call GameManager AddStartType item_1_2\ncall GameManager AddIntegration 150\nshow NewDDGameManager/IntegrationLabel\n"
			+ "call GameManager AddItemNum HEALPOTION_\ncall GameManager GetNowStartAmount\ncall GameManager AddItemNum HEALPOTION_\ncall GameManager BattleSucced\nshow GameInit");
		Assert.Contains("IntegrationLabel  label=\"150/100\"", output);
		Assert.Contains("> call GameManager GetNowStartAmount\n= 1", output);
		Assert.Contains("StoryMode_PassSuccess - stage clear: 3 stars, score 150, tasks 1 1", output);
		Assert.Contains("GameInit\n  m_MainMenuUI", output);
		Assert.Contains("\"stages\": [\n    {\n      \"id\": 3,\n      \"stars\": 3,\n      \"score\": 150", SavedAccount());
		// combo_3 and hitless_1 after kills, a strike and a bullet on the party; then cleartime_30 at 20 s and at 40 s.
		string place = "call Wolf PlaceObj DDPartySystem x=0,y=0,z=5 FOWARD_\n", kill = place + "call Wolf Hit iDamage=500\n", count = "call GameManager GetNowStartAmount\n";
		output = Run("call GameManager StartBattle 3\nframes 3\nopen NewDDGameManager\ncall GameManager InitBattleStartData\n" + MonsterScene + "open Monster_Normal\nset Monster_Normal name Wolf\nset Wolf m_iNpcID 30002\ncall Wolf InitObject\nopen MonsterBullet\n"
			+ "call GameManager AddStartType combo_3\ncall GameManager AddStartType hitless_1\n" + kill + kill + place + "call Wolf m_FSM.ChangeState MELEEATTACK_\n" + kill + kill + count
			+ "call MonsterBullet OnCollisionEnter gameObject=DDPlayer/Character_11004\n" + count + kill + kill + kill + count
			+ "call GameManager InitBattleStartData\ncall GameManager AddStartType cleartime_30\nwait 20\ncall GameManager BattleSucced\nwait 20\ncall GameManager BattleSucced");
		// Joins the first digit after each GetNowStartAmount: 1 after four kills with a melee
		// attack between them, 0 after the bullet hits Character_11004, then 1 after three more
		// kills.
		Assert.Equal("101", string.Concat(output.Split("GetNowStartAmount\n= ").Skip(1).Select(s => s[0])));
		// With cleartime_30, the clear at 20 s logs 2 stars and the one at 40 s logs 1 star, with
		// a save between them; the score reads 0 because this run adds no points.
		Assert.Contains("stage clear: 2 stars, score 0, tasks 1 0\n> wait 20\n> call GameManager BattleSucced\nGameInit::EndBattleGame\nDDPlayer::SaveData - coin 5000 cash 7 heroes 2 items 0\nStoryMode_PassSuccess - stage clear: 1 stars", output);
	}

	[Fact]
	public void EndlessScoreLabelAndFailBranchesAndReplay()
	{
		GameManager gm = GameManager.getInstance();
		// For stage 136 the label shows the bare score 40 with no target, BattleOver logs the
		// endless-mode fail with that score, and BattleReplay starts stage 136 again.
		string output = Run("call GameManager StartBattle 136\nframes 3\nopen NewDDGameManager\ncall GameManager AddIntegration 40\nshow NewDDGameManager/IntegrationLabel\n"
			+ "call GameManager BattleOver\ncall GameManager BattleReplay\nframes 3\nget DDGame m_iStageID");
		Assert.Contains("IntegrationLabel  label=\"40\"", output);
		Assert.Contains("StoryMode_EndlessModeFail - the endless run is over: score 40", output);
		// Searching only after the BattleReplay echo ensures the GameStart line belongs to the
		// replay, not to the first start.
		Assert.Contains("DDGame::GameStart - STAGE_ stage 136\n", output.Substring(output.IndexOf("BattleReplay")));
		Engine.Build<NewDDGameManager>();
		// Captures what the three direct BattleOver calls below write, since they run in this
		// process rather than through the host.
		System.IO.StringWriter log = new System.IO.StringWriter();
		System.Console.SetOut(log);
		// The three calls are made with the exit flag set, then at stage 3 without setting it,
		// then at stage 3 with the flag set again; the log must end with the fail panel closing,
		// and the flag must end false.
		gm.isUIExitBattleGame = true;
		gm.BattleOver();
		MonoSingleton<DDGame>.instance.m_iStageID = 3;
		gm.BattleOver();
		gm.isUIExitBattleGame = true;
		gm.BattleOver();
		// Puts Console back on standard output with AutoFlush; without this, later writes would
		// keep going into the StringWriter.
		System.Console.SetOut(new System.IO.StreamWriter(System.Console.OpenStandardOutput()) { AutoFlush = true });
		Assert.Contains("MainUI_ShowPlayer - the main menu shows the player", log.ToString());
		Assert.Contains("StoryMode_PassFail - the stage fail panel shows\n", log.ToString());
		Assert.EndsWith("StoryMode_OnCloseStageFailPanel - the stage map shows\n", log.ToString());
		Assert.False(gm.isUIExitBattleGame);
	}

	[Fact]
	public void SpeedItemUsesTheHeldItemThenPaysFiveDiamondsUntilShort()
	{
		string output = Run("call GameManager StartBattle 3\nframes 3\nopen NewDDGameManager\nadd NewDDGameManager/tipsObject UIPanel\nopen BattleSpeed\nopen DDPartySystem\nframes 1\n"
			+ "call NewDDGameManager UseSpeedItem\nshow BattleSpeed\ncall NewDDGameManager UseSpeedItem\nwait 21\n"
			+ "call NewDDGameManager UseSpeedItem\nshow NewDDGameManager/tipsLabel\nwait 2.1\nshow NewDDGameManager/tipsObject\nwait 21\n"
			+ "call NewDDGameManager UseSpeedItem\nshow NewDDGameManager/tipsLabel");
		// first is the text before the BattleSpeed echo: the held item is used, the Knight dashes,
		// and the excluded confirmation line is not yet written.
		string first = output.Substring(0, output.IndexOf("> show BattleSpeed"));
		Assert.Contains("Knight dashes", first);
		Assert.Contains("used 1 of item 60017", first);
		Assert.DoesNotContain("加速-Ok", first);
		// With the item spent, the counter label reads 0.
		Assert.Contains("zhezhao  sprite=\n  num  label=\"0\"", output);
		// Three pieces mean two dashes: the held item and the paid one after 21 s. The second
		// call, made at once, adds none, and so does the last call, made short of diamonds.
		Assert.Equal(3, output.Split("Knight dashes").Length);
		Assert.Contains("paid 5 diamonds", output);
		Assert.Contains("tipsLabel  label=\"成功消费5钻购买冲刺!\"", output);
		// tipsObject prints nothing 2.1 s after the paid dash, so the tip is gone by then.
		Assert.Contains("> show NewDDGameManager/tipsObject\n> wait", output);
		Assert.Contains("tipsLabel  label=\"提示钻石不足，无法购买加速道具.\"", output);
		// 7 − 5 leaves cash 2, below the next price of 5, and the single item 60017 is spent.
		Assert.Contains("\"cash\": 2", SavedAccount());
		Assert.Contains("\"60017\": 0", SavedAccount());
	}

	[Fact]
	public void BattleButtonsFireTheSkillTurnThePartyUnlessLockedAndCallTheMenu()
	{
		string output = Run("""
			call GameManager StartBattle 5
			frames 3
			open NewDDGameManager
			open DDPartySystem
			call NewDDGameManager UseWeaponSkill
			set NewDDGameManager isNewTask_ChangeRole_LockButton true
			call NewDDGameManager ChangeCharacterDirection
			get DDPartySystem transform.eulerAngles
			set NewDDGameManager isNewTask_ChangeRole_LockButton false
			call NewDDGameManager ChangeCharacterDirection
			get DDPartySystem transform.eulerAngles
			call NewDDGameManager ToHelpUI
			call NewDDGameManager ToSettingUI
			""");
		Assert.Contains("Knight fires Whirlwind", output);
		// With the lock set, ChangeCharacterDirection leaves the party's angles at zero; once
		// unlocked, the helper's guide step is logged just before the party turns.
		Assert.Contains("ChangeCharacterDirection\n> get DDPartySystem transform.eulerAngles\n= (0.0, 0.0, 0.0)", output);
		Assert.Contains("FunStep_NEW_TASK_ID_CHANGE_LEVEL_5_2 - the helper's turn guide step is done\nDDPartySystem::ChangeCharacterDirection - the party turns", output);
		Assert.Contains("SystemSettingUI_showHelp - the help panel shows", output);
		Assert.Contains("MainUI_Setting_onLoad - the settings panel shows", output);
	}

	/// <summary>
	/// Scene shared by the monster tests. Objects are renamed through paths of their current names,
	/// so MainObject/UIWidget/Camera becomes UICamera before the widget is renamed UI Root (3D); in
	/// the reverse order the path would miss. monsterAttackRate starts at 0, and the melee test
	/// raises it to 100 before Other attacks. The blank last line leaves a trailing newline, so
	/// commands appended after it start on their own line.
	/// </summary>
	const string MonsterScene = """
		call DDPlayer StartBattleGame
		open DDPartySystem
		open ViewModeManager
		open UIPanel
		set UIPanel name MainObject
		open UIWidget
		set UIWidget parent MainObject
		open Camera
		set Camera parent MainObject/UIWidget
		set MainObject/UIWidget/Camera name UICamera
		set MainObject/UIWidget name UI Root (3D)
		open UILabel
		set UILabel name MainBattleObject
		open UISprite
		set UISprite parent MainBattleObject
		open Camera
		set Camera parent MainBattleObject/UISprite
		set MainBattleObject/UISprite name CameraNode
		open DDGameManager
		set DDGameManager monsterAttackRate 0

		""";

	[Fact]
	public void MeleeMonsterTakesHitsDiesFliesOffBodyChecksAndAttacksInAttackMode()
	{
		string output = Run(MonsterScene + """
			open Monster_Normal
			set Monster_Normal name Wolf
			set Wolf m_iNpcID 30002
			call Wolf InitObject
			call Wolf PlaceObj DDPartySystem x=0,y=0,z=5 FOWARD_
			frames 2
			get Wolf m_FSM.currentStateFlag
			show Wolf/m_HPBar
			call Wolf Hit iDamage=50,bMeleeAttack=true
			get Wolf m_FSM.currentStateFlag
			show Wolf/m_HPBar
			show MainObject
			call Wolf AniEvent_EndHitted
			get Wolf m_FSM.currentStateFlag
			call Wolf Hit iDamage=200,bMeleeAttack=true,bCritical=true
			get Wolf m_FSM.currentStateFlag
			get Wolf m_bShootDead
			open Monster_Normal
			set Monster_Normal name Other
			set Other m_iNpcID 30001
			add Other Collider
			call Other InitObject
			call Other PlaceObj DDPartySystem x=1,y=0,z=6 FOWARD_
			call Wolf OnTriggerEnter Other
			get Wolf m_bShootDead
			get Wolf rigidbody.velocity.x
			set DDGameManager monsterAttackRate 100
			call Other PlaceObj DDPartySystem x=1,y=0,z=6 FOWARD_
			frames 2
			get Other m_FSM.currentStateFlag
			wait 0.6
			get Other m_FSM.currentStateFlag
			""");
		// Two frames after placing, the wolf is IDLE_ and its HP bar prints nothing until the
		// first hit.
		Assert.Contains("frames 2\n> get Wolf m_FSM.currentStateFlag\n= IDLE_\n> show Wolf/m_HPBar\n> call Wolf Hit", output);
		// The 50-point melee hit puts it in HITTED_ and shows the bar with its fill and a -50
		// damage label; AniEvent_EndHitted returns it to IDLE_.
		Assert.Contains("= HITTED_\n> show Wolf/m_HPBar\nm_HPBar\n  m_FillBar", output);
		Assert.Contains("HitDamage(Clone)  label=\"-50\"", output);
		Assert.Contains("AniEvent_EndHitted\n> get Wolf m_FSM.currentStateFlag\n= IDLE_", output);
		// The 200-point critical kill brings the pet's pickup, the smoke effect, DEAD_ and
		// m_bShootDead set.
		Assert.Contains("DDPet::OnMonsterKill_DropItem - pet 1 collects", output);
		Assert.Contains("Wolf dies\nDDEffectCaller::Play - Ef_CartoonSmoke", output);
		Assert.Contains("= DEAD_\n> get Wolf m_bShootDead\n= True", output);
		// The wolf's trigger on Other kills Other, leaves the wolf's m_bShootDead false and gives
		// it an x velocity of -7.
		Assert.Contains("Other dies\nDDEffectCaller::Play - Ef_Hit\n> get Wolf m_bShootDead\n= False\n> get Wolf rigidbody.velocity.x\n= -7", output);
		// At rate 100, Other reaches READYATTACK_ after Ef_Angry within two frames, strikes
		// Character_11004 for 10 within 0.6 s and returns to IDLE_.
		Assert.Contains("Ef_Angry\n> get Other m_FSM.currentStateFlag\n= READYATTACK_", output);
		Assert.Contains("Other strikes Character_11004 for 10\n> get Other m_FSM.currentStateFlag\n= IDLE_", output);
	}

	[Fact]
	public void PoisonedKillTicksOnceDeadUntilItsTimeAndARespawnStartsClean()
	{
		string output = Run(MonsterScene + """
			call DDPartySystem activeCharacter.m_CharacterInfo.originalStats.SetStat poisoning 1
			open Monster_Normal
			set Monster_Normal name Wolf
			set Wolf m_iNpcID 30002
			call Wolf InitObject
			call Wolf PlaceObj DDPartySystem x=0,y=0,z=5 FOWARD_
			call Wolf Hit iDamage=200,bMeleeAttack=true,bCritical=true
			wait 1.5
			get Wolf m_iCurrentHp
			call Wolf PlaceObj DDPartySystem x=0,y=0,z=5 FOWARD_
			call Wolf Hit iDamage=200
			frames 3
			call Wolf PlaceObj DDPartySystem x=0,y=0,z=5 FOWARD_
			frames 3
			get Wolf m_iCurrentHp
			get Wolf m_FSM.currentStateFlag
			""");
		// Split counts give two deaths (the critical kill and the plain 200 hit after the
		// re-place) but only one drop.
		Assert.Equal(3, output.Split("Wolf dies").Length);
		Assert.Equal(2, output.Split("Wolf drops").Length);
		// Read 1.5 s after the poisoned kill.
		Assert.Contains("> get Wolf m_iCurrentHp\n= -80\n", output);
		// The last re-place brings the wolf back at 150 HP in IDLE_.
		Assert.EndsWith("= 150\n> get Wolf m_FSM.currentStateFlag\n= IDLE_\n> quit\n", output);
	}

	[Fact]
	public void MeleeMonsterDodgesAwayReturnsToThePartyHeightAndFallsOut()
	{
		string output = Run(MonsterScene + """
			open Monster_Normal
			set Monster_Normal m_iNpcID 30002
			call Monster_Normal InitObject
			call Monster_Normal PlaceObj DDPartySystem x=-1,y=1.4,z=6 FOWARD_
			call Monster_Normal m_FSM.ChangeState DODGESTONE_
			get Monster_Normal rigidbody.velocity
			call Monster_Normal m_FSM.ChangeState RETURNJUMP_
			get Monster_Normal transform.position
			call Monster_Normal m_FSM.ChangeState FALL_
			wait 1.1
			get Monster_Normal gameObject.activeSelf
			get Monster_Normal ActiveMonsterList.Count
			""");
		// Placed at x=-1 and y=1.4, the dodge sets a velocity of -30 on x (the zeros print
		// signed); RETURNJUMP_ moves y from 1.4 to 0 and keeps x and z.
		Assert.Contains("DODGESTONE_\n> get Monster_Normal rigidbody.velocity\n= (-30.0, -0.0, -0.0)", output);
		Assert.Contains("transform.position\n= (-1.0, 0.0, 6.0)", output);
		// 1.1 s after FALL_, the monster is inactive and gone from ActiveMonsterList.
		Assert.EndsWith("= False\n> get Monster_Normal ActiveMonsterList.Count\n= 0\n> quit\n", output);
	}

	[Fact]
	public void ShootingMonsterFiresItsBulletThenRunsAway()
	{
		string output = Run(MonsterScene + """
			open Monster_Shoot
			set Monster_Shoot m_iNpcID 30003
			call Monster_Shoot InitObject
			call Monster_Shoot PlaceObj DDPartySystem x=0,y=0,z=8 FOWARD_
			frames 2
			get Monster_Shoot m_FSM.currentStateFlag
			set Monster_Shoot/m_WeaponPoint position x=0,y=1,z=8
			call Monster_Shoot AniEvent_FireBullet
			get Monster_Shoot m_Bullet.m_AttData.iDamage
			call Monster_Shoot AniEvent_ChangeRunAway
			get Monster_Shoot m_FSM.currentStateFlag
			get Monster_Shoot rigidbody.velocity
			""");
		// Placed 8 ahead, it is shooting within two frames. The bullet leaves at (0, 0.8, 7.8),
		// 0.2 below and behind the weapon point at (0, 1, 8), at speed 7.5 with damage 20, and
		// running away gives a velocity of 8 on z.
		Assert.Contains("frames 2\n> get Monster_Shoot m_FSM.currentStateFlag\n= SHOOT_", output);
		Assert.Contains("MonsterBullet::Shoot - from Monster_Shoot at (0.0, 0.8, 7.8) speed 7.5\n> get Monster_Shoot m_Bullet.m_AttData.iDamage\n= 20", output);
		Assert.Contains("runs away at 8\n> get Monster_Shoot m_FSM.currentStateFlag\n= RUNAWAY_\n> get Monster_Shoot rigidbody.velocity\n= (0.0, 0.0, 8.0)", output);
	}

	[Fact]
	public void ViewModesChaseTheCameraKeepTheSideMonstersAndClearTheBosses()
	{
		string output = Run("""
			call DDPlayer StartBattleGame
			open DDPartySystem
			set DDPartySystem position x=3,y=0,z=20
			open DDGameManager
			open CameraControll
			open ChaseXZNode
			open ViewModeManager
			call ViewModeManager ChangeViewMode FOWARD_
			get CameraControll m_bYAxisChase
			get ChaseXZNode transform.position
			open Monster_Normal
			set Monster_Normal name Far
			set Far m_iNpcID 30002
			call Far InitObject
			open Monster_Normal
			set Monster_Normal name Near
			set Near m_iNpcID 30001
			call Near InitObject
			call ViewModeManager ChangeViewMode SIDE_
			call Far PlaceObj DDPartySystem x=0,y=0,z=9 SIDE_
			call Near PlaceObj DDPartySystem x=0,y=0,z=4 SIDE_
			call ViewModeManager m_State_Side.SearchAttckTarget
			call Near ForceDeactive
			call ViewModeManager m_State_Side.SearchAttckTarget
			call Near PlaceObj DDPartySystem x=0,y=0,z=4 SIDE_
			open Boss_Spector
			call ViewModeManager ChangeViewMode BOSS_
			get Far gameObject.activeSelf
			get Near gameObject.activeSelf
			call ViewModeManager ChangeViewMode FOWARD_
			get Boss_Spector FSM.currentStateFlag
			open Boss_Ogre
			call ViewModeManager ChangeViewMode BOSS_
			call ViewModeManager m_State_Side.SearchAttckTarget
			call ViewModeManager ChangeViewMode HELICAL_
			get CameraControll m_bYAxisChase
			get Boss_Ogre m_FSM.currentStateFlag
			get Boss_Spector FSM.currentStateFlag
			""");
		// In FOWARD_ the camera's Y chase is off and ChaseXZNode sits on the party at (3, 0, 20);
		// HELICAL_ turns the chase on (the True near the end).
		Assert.Contains("DDGameManager::OnBattleViewStart - FOWARD_\n> get CameraControll m_bYAxisChase\n= False\n> get ChaseXZNode transform.position\n= (3.0, 0.0, 20.0)", output);
		// The side view targets the nearer monster (z=4 over z=9) and falls back to Far once Near
		// is deactivated.
		Assert.Contains("= Near (Monster_Normal)\n> call Near ForceDeactive\n> call ViewModeManager m_State_Side.SearchAttckTarget\n= Far (Monster_Normal)", output);
		// Side view ends: every listed monster is taken out; boss view ends with no ogre: the spector is cleared all the same.
		Assert.Contains("OnBattleViewStart - BOSS_\n> get Far gameObject.activeSelf\n= False\n> get Near gameObject.activeSelf\n= False\n", output);
		Assert.Contains("OnBattleViewStart - FOWARD_\n> get Boss_Spector FSM.currentStateFlag\n= Clear\n", output);
		// With an ogre present, the side-state target search in boss view returns nothing.
		Assert.Contains("OnBattleViewStart - BOSS_\n> call ViewModeManager m_State_Side.SearchAttckTarget\n= \n", output);
		Assert.EndsWith("= True\n> get Boss_Ogre m_FSM.currentStateFlag\n= CLEAR_\n> get Boss_Spector FSM.currentStateFlag\n= Clear\n> quit\n", output);
	}

	[Fact]
	public void TimeControllerScalesTimeByPauseCheatSlowMotionAndSkillAct()
	{
		// The Replace removes every echo of a scale read, so in the asserted text each "= value"
		// follows the command that came before the read.
		string output = Run("""
			open DDGameManager
			open TimeController
			set TimeController isStop true
			frames 1
			call Time get_timeScale
			set TimeController isStop false
			press 10 10 1
			frames 2
			call Time get_timeScale
			set DDGameManager m_bCheatMode true
			press 10 10 1
			frames 2
			call Time get_timeScale
			press 10 10 2
			frames 2
			call Time get_timeScale
			press 10 10 2
			frames 2
			call TimeController StartSlowMotion 1
			frames 1
			call Time get_timeScale
			frames 15
			call Time get_timeScale
			frames 10
			call Time get_timeScale
			wait 3
			call Time get_timeScale
			call TimeController StartSlowMotion 1
			call TimeController StartSkillConcentrateAct
			frames 10
			call Time get_timeScale
			call TimeController EndSkillConcentrateAct
			set TimeController isStop true
			frames 1
			set TimeController controlTimeScale false
			set TimeController isStop false
			frames 2
			call Time get_timeScale
			set TimeController controlTimeScale true
			frames 1
			call Time get_timeScale
			call TimeController StartSlowMotion 1
			frames 1
			call Time get_timeScale
			press 10 10 1
			frames 2
			call TimeController OnDestroy
			call Time get_timeScale
			""").Replace("> call Time get_timeScale\n", "");
		// isStop gives a scale of 0 after one frame.
		Assert.Contains("> set TimeController isStop true\n> frames 1\n= 0\n", output);
		// The right button gives 1 without cheat mode and 2.5 with it, and the middle button gives
		// 0.15; the second middle press is not read.
		Assert.Contains("press 10 10 1\n> frames 2\n= 1\n> set DDGameManager m_bCheatMode true\n> press 10 10 1\n> frames 2\n= 2.5\n> press 10 10 2\n> frames 2\n= 0.15\n", output);
		// The scale eases back up from 0.1 rather than snapping to 1, and a skill act ending a slow motion lets the next one start.
		Assert.Contains("StartSlowMotion 1\n> frames 1\n= 0.55\n> frames 15\n= 0.1\n> frames 10\n= 0.44247594\n> wait 3\n= 1\n", output);
		// A skill act during slow motion holds the scale at 0 for 10 frames.
		Assert.Contains("StartSkillConcentrateAct\n> frames 10\n= 0\n", output);
		// With controlTimeScale off, clearing isStop leaves the scale at 0; once it is back on,
		// one frame restores 1, and slow motion again starts at 0.55.
		Assert.Contains("set TimeController isStop false\n> frames 2\n= 0\n> set TimeController controlTimeScale true\n> frames 1\n= 1\n> call TimeController StartSlowMotion 1\n> frames 1\n= 0.55\n", output);
		// After a right press and OnDestroy, the scale reads 1.
		Assert.Contains("OnDestroy\n= 1\n", output);
	}

	[Fact]
	public void BattleUiKeepsItsHudObjectsOverItAndFadesTheAlphaOnes()
	{
		string output = Run("""
			open BattleUI
			add BattleUI ObjectAlphaTo
			set BattleUI position x=2,y=3,z=4
			open Camera
			open UILabel
			set UILabel name HpLabel
			add HpLabel UIUpdatePositionFromWorld
			open UISprite
			set UISprite name Marker
			add Marker UIUpdatePositionFromWorld
			frames 1
			call BattleUI setUIObject HpLabel Camera true
			call BattleUI setUIObject Marker Camera false
			frames 1
			get HpLabel transform.localPosition
			get Marker transform.localPosition
			call BattleUI InitArray
			call BattleUI RenderALphaTo 0.5 0.25
			wait 1
			get HpLabel alpha
			get Marker alpha
			set BattleUI position x=5,y=3,z=4
			call Marker gameObject.SetActive false
			frames 1
			get HpLabel transform.localPosition
			get Marker transform.localPosition
			""");
		// Both UI objects sit at (757.1, 735.7, 4.0) one frame after setUIObject.
		Assert.Contains("get HpLabel transform.localPosition\n= (757.1, 735.7, 4.0)\n> get Marker transform.localPosition\n= (757.1, 735.7, 4.0)", output);
		// After the 1 s fade, only HpLabel, set up with true, is at alpha 0.25; Marker, set up
		// with false, stays at 1.
		Assert.Contains("get HpLabel alpha\n= 0.25\n> get Marker alpha\n= 1\n", output);
		// Moving BattleUI 3 along x moves the active HpLabel from 757.1 to 1172.8, a shift of
		// 415.7 pixels; the deactivated Marker keeps its old position.
		Assert.EndsWith("= (1172.8, 735.7, 4.0)\n> get Marker transform.localPosition\n= (757.1, 735.7, 4.0)\n> quit\n", output);
	}
}
