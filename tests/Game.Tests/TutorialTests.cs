/*
 * Drives the game host through scripted text commands and checks both its transcript and the
 * engine state left behind, for the opening CG, its timeline events, the battle tutorial and the
 * menu tutorial's skill step. The transcript echoes each command as "> command", so many
 * assertions pin what a command printed by quoting the text between two echoes. BattleTutorial
 * builds the shared battle setup, to which each battle test appends its own inputs. Lines reduces
 * a transcript to the spoken dialogue text. The swipe test instead builds a TutorialManager
 * directly and drives input frame by frame.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The opening CG, its timeline events, the battle tutorial and the menu tutorial's skill step.</summary>
public class TutorialTests : GameTest
{
	/// <summary>
	/// The account file is rewritten before every run so each host run starts from the same user.
	/// "quit" is appended so the host exits. A run fails on a non-zero exit code or any "error:"
	/// text, and the whole transcript is the failure message.
	/// </summary>
	string Run(string commands)
	{
		File.WriteAllText(AccountFile, "{\"userId\":\"u1\"}");
		string output = RunHost(commands + "\nquit\n", out int code);
		Assert.Equal(0, code);
		Assert.True(!output.Contains("error:"), output);
		return output;
	}

	[Fact]
	public void OpeningCgPlaysOnceThenStartsTheTutorialWithThreeHeroes()
	{
		// First run: the CG lists its three camera children and persists cg_flag = 1.
		string output = Run("open CGLogic\nframes 1\nshow CGLogic\nprefs");
		Assert.Contains("CGLogic\n  camera1\n  camera2\n  cameraclear", output);
		Assert.Contains("cg_flag = 1", output);
		// The engine is reset and the loading scene registered again so that a second, fresh host
		// run sees the flag saved by the first.
		Engine.Reset();
		LoadingScene.RegisterScene();
		output = Run("open UIPanel\nset UIPanel name StartRoot\nopen CGLogic\nframes 5\nprefs\nshow StartRoot\nget DDPlayer m_BattlePlayerList.Count");
		Assert.Contains("NewTaskStage_flag = 1", output);
		Assert.Contains("LoadPlayerData - Knight Lv.20", output);
		Assert.Contains("LoadPlayerData - Archer Lv.20", output);
		// Only character 11006 gets the battle shader here, not 11005, even though both are in the
		// character list.
		Assert.Contains("setBattleShader - Character_11006", output);
		Assert.DoesNotContain("setBattleShader - Character_11005", output);
		// The battle player count is read right after "show StartRoot" and is 3.
		Assert.Contains("> show StartRoot\n> get DDPlayer m_BattlePlayerList.Count\n= 3", output);
		Assert.Equal("Tutorial", Application.loadedLevelName);
		DDPlayerCharacter archer = MonoSingleton<DDPlayer>.instance.characterList[11005];
		Assert.Equal(10, archer.GetFinalStat(DDSTAT_.shield));
		Assert.Equal(8, archer.m_iClassSkillStep);
		// Each hero has exactly a head, body and weapon item, in that order, and each item's part
		// matches its slot.
		foreach (DDPlayerCharacter hero in MonoSingleton<DDPlayer>.instance.characterList.Values)
			Assert.Equal(new DDEQUIPPART_?[] { DDEQUIPPART_.HEAD_, DDEQUIPPART_.BODY_, DDEQUIPPART_.WEAPON_ }, new[] { hero.m_EquipSystem.m_Head, hero.m_EquipSystem.m_Body, hero.m_EquipSystem.m_Weapon }.Select(e => e?.m_EquipInfo.part));
		// CGExit2 runs through the main UI Lua state, and after two frames the loaded level is
		// "cg".
		UI.ResourceManager.MainUIState.DoString("CGExit2()");
		Engine.RunFrames(2);
		Assert.Equal("cg", Application.loadedLevelName);
	}

	[Fact]
	public void CgEventsShowDialogPauseUntilClickAndSwitchObjects()
	{
		// Two parents each hold a child named Door; Hide and Show act on the Door under the object
		// named HideObject and ShowObject respectively.
		string output = Run("open UIPanel\nset UIPanel name ShowObject\nopen UISprite\nset UISprite parent ShowObject\nset ShowObject/UISprite name Door\n"
			+ "open UILabel\nset UILabel name HideObject\nopen UISprite\nset UISprite parent HideObject\nset HideObject/UISprite name Door\n"
			+ "open CGAnimationEvent\ncall CGAnimationEvent HideGameObject 1 Door\ncall CGAnimationEvent ShowGameObject 1 Door\nshow ShowObject\nshow HideObject\n"
			+ "call CGAnimationEvent Dialog 2 tx_kelin Hello\npress 1 1\nframes 1\nrelease 1 1\nframes 1\ncall CGAnimationEvent SpeedSlow 3 0.5\n"
			+ "call CGAnimationEvent ShakePosition 4 ShowObject 1\nwait 1.2\ncall CGAnimationEvent EndKill 5");
		// Only ShowObject still lists its Door; HideObject's Door is no longer shown.
		Assert.Contains("ShowObject\n  Door  sprite=\n> show HideObject\nHideObject  label=\"\"\n>", output);
		// The dialog pauses the tween, and it resumes in the first frame after the press, before
		// the release.
		Assert.Contains("Dialog_showDialog - [tx_kelin] Hello\npicName==================>>tx_kelin\ntext=====================>>>Hello\nAMTween.Pause\n> press 1 1\n> frames 1\nAMTween.Resume", output);
		Assert.Contains("AMTween.ShakePosition ShowObject 1 s", output);
		Assert.Contains("AMTween.Stop", output);
		// SpeedSlow 0.5 halves timeScale, and fixedDeltaTime becomes 0.01, which is Unity's
		// default 0.02 scaled by 0.5.
		Assert.Equal(0.5f, Time.timeScale);
		Assert.Equal(0.01f, Time.fixedDeltaTime, 4);
		// SpeedDefault is called on a freshly built component after the host run and still
		// restores the global timeScale to 1.
		Engine.Build<CGAnimationEvent>().SpeedDefault(6);
		Assert.Equal(1f, Time.timeScale);
	}

	/// <summary>
	/// Right moves the pointer 30 px right and 5 px down; Left moves it 30 px left and 5 px up.
	/// Each press and release is followed by a frame so the input is seen.
	/// </summary>
	const string Right = "press 100 100\nframes 1\nrelease 130 105\nframes 1\n", Left = "press 200 100\nframes 1\nrelease 170 95\nframes 1\n";

	/// <summary>A battle scene's tutorial objects, and one auto line a step ("S03" for TS_03); TS_01 says an auto line, then one to tap.</summary>
	static string BattleTutorial(string extra)
	{
		string s = "call DDPlayer ToBattlePlayer 0 11004\nopen DDPartySystem\nopen DDGameManager\nopen TimeController\nopen UI_SkillGage\n"
			+ "open UI_TargetMonsterIcon\nopen NPCDialog\nopen DDGameConfig\nset DDGameConfig m_bFullAssetMode true\nopen DDGame\n"
			+ "open UserInputGuide m_LeftMoveGuide=2\nset UserInputGuide/m_LeftMoveGuide[0] active false\nset UserInputGuide/m_LeftMoveGuide[1] active false\n"
			+ "open TutorialManager m_HandMove=2\nadd TutorialManager/obstaclePrefab DDObject\nadd TutorialManager/m_HandMove[0] Animation\n"
			+ "add TutorialManager/m_HandMove[1] Animation\nopen UILabel\nset UILabel name Label\nset Label parent TutorialManager/m_ShadowSprite\n"
			+ "set TutorialManager/m_ShadowSprite/Label active false\n" + extra;
		// The list has no 04 step, so no S04 line is expected.
		foreach (string step in "02_ChangeDirection 03_Attack 05_ItemHeal 06_ItemShiled 07_ItemDash 08_ItemMagnet 09_Target 10_UseWeaponSkill 11_TargetDown 12_Bridge 13_SideJump 14_TagThief 15_DoubleJump 16_TagElf 17_Lucia 18_Helical 19_Boss".Split(' '))
			s += "set TutorialManager m_TS_" + step + ".m_Dialog_Arr m_strText=S" + step.Substring(0, 2) + ";m_bAutoDialog=true;m_fTextUpdateTime=0.1\n";
		// "|" separates dialog entries. The second TS_01 entry is not auto, so it waits for a tap.
		// StartTutorial comes last, after every step's dialog has been set.
		return s + "set TutorialManager m_TS_01_TutorialStart.m_Dialog_Arr m_strText=Welcome;m_bAutoDialog=true;m_fTextUpdateTime=0.5|m_strText=Tap me\n"
			+ "call TutorialManager StartTutorial\n";
	}

	static string Lines(string output)
	{
		// Keeps only "NPCDialog - " lines and drops the speaker before the first ": ". For
		// example, "NPCDialog - tx_yase: Tap me" gives "Tap me".
		return string.Join(" ", output.Split('\n').Where(l => l.StartsWith("NPCDialog - ")).Select(l => l.Substring(l.IndexOf(": ") + 2)));
	}

	[Fact]
	public void BattleTutorialPlaysItsStepsInOrderThenFadesToWhiteAndLoadsTheGame()
	{
		string output = Run(BattleTutorial("") + "wait 6\nget DDGameManager m_bInput\npress 1 1\nframes 1\nrelease 1 1\nwait 2.5\n"
			+ "show UserInputGuide\nget TimeController controlTimeScale\n" + Right + "show UserInputGuide\nwait 1.1\n" + Left
			+ "wait 3.5\nget TutorialManager m_ShadowSprite.color\nwait 2\nshow TutorialManager/m_ShadowSprite\n"
			+ "call TutorialManager runAfterMessageEndTutorial\nframes 1\nprefs\nshow DDGame\ncall Application get_loadedLevelName");
		Assert.Equal("Welcome Tap me S02 S03 S05 S06 S07 S08 S09 S10 S11 S12 S13 S14 S15 S16 S17 S18 S19", Lines(output));
		// Input stays off while the second TS_01 line waits for its tap.
		Assert.Contains("NPCDialog - tx_yase: Tap me\n> get DDGameManager m_bInput\n= False", output);
		// After the tap, the left move guide [0] and the touch guide are shown, and
		// controlTimeScale is false.
		Assert.Contains("UserInputGuide\n  m_LeftMoveGuide[0]\n  m_TouchGuide\n> get TimeController controlTimeScale\n= False", output);
		// After the right swipe, only the touch guide remains.
		Assert.Contains("frames 1\n> show UserInputGuide\nUserInputGuide\n  m_TouchGuide\n> wait 1.1", output);
		// The shadow fades to white. The pattern accepts any alpha from 0.100 to 0.899, so the
		// check lands mid-fade.
		Assert.Matches(@"color\n= RGBA\(1\.000, 1\.000, 1\.000, 0\.[1-8]\d\d\)", output);
		Assert.Contains("m_ShadowSprite  sprite=\n  Label  label=\"\"", output);
		// Ending the tutorial saves FullAssetMode_PlayTutorial and loads "game". The battle player
		// list is then empty.
		Assert.Contains("FullAssetMode_PlayTutorial = 1\n> show DDGame\n> call Application get_loadedLevelName\n= game", output);
		Assert.Empty(MonoSingleton<DDPlayer>.instance.m_BattlePlayerList);
	}

	[Fact]
	public void TestDebugSkipsSteps09To18()
	{
		// With testDebug set, the dialog jumps from S08 straight to S19.
		string output = Run(BattleTutorial("set TutorialManager testDebug true\n") + "wait 6\npress 1 1\nframes 1\nrelease 1 1\nwait 2.5\n" + Right + "wait 1.1\n" + Left + "wait 2");
		Assert.Equal("Welcome Tap me S02 S03 S05 S06 S07 S08 S19", Lines(output));
	}

	[Fact]
	public void SwipesShorterThan20PxSteeperThan45DegreesOrTheOtherWayAreIgnored()
	{
		TutorialManager tm = Engine.Build<TutorialManager>();
		// Step 2 is the change-direction step. m_TutorialStep_Son chooses the expected direction:
		// 0 for right and 1 for left.
		tm.m_TutorialStep = 2;
		// Arms the step with m_Isforce, holds a press for a frame, releases at the given offset
		// and reports whether the step cleared m_Isforce, which marks an accepted swipe.
		bool Swipe(int son, float dx, float dy)
		{
			tm.m_TutorialStep_Son = son;
			tm.m_Isforce = true;
			Input.Press(100, 100);
			Engine.RunFrames(1);
			Assert.True(StatePC_Foward.activeInput);
			Input.Release(100 + dx, 100 + dy);
			Engine.RunFrames(1);
			Assert.False(StatePC_Foward.activeInput);
			return !tm.m_Isforce;
		}
		// In order: 15 px is too short, (30, 40) is steeper than 45 degrees, a leftward swipe is
		// the wrong way, and (30, -25) passes because |dy| < |dx|.
		Assert.False(Swipe(0, 15, 0));
		Assert.False(Swipe(0, 30, 40));
		Assert.False(Swipe(0, -30, 0));
		Assert.True(Swipe(0, 30, -25));
		// For the left step: -19 px is under 20, (-30, -35) is too steep, and (-30, 20) passes.
		Assert.False(Swipe(1, -19, 0));
		Assert.False(Swipe(1, -30, -35));
		Assert.True(Swipe(1, -30, 20));
	}

	[Fact]
	public void MenuSkillStepGuidesFiveButtonsOverTheShadowThenEnds()
	{
		string buttons = "";
		// Four named buttons are each bound to the matching field of the skill step; the fifth
		// button guided is the message box's AcceptBtn.
		foreach (string b in new[] { "Skill_Btn", "Skill_Icon", "Skill_Purchase", "Skill_Equip" })
			buttons += "open UIButton\nset UIButton name " + b + "\nset MenuTutorialManager m_MT_MENU_05_SKILL." + b + " " + b + "\n";
		// Skill_Btn starts on layer 5 and the shadow starts hidden.
		string output = Run("open NPCDialog\nopen UserInputGuide\nopen MessageBoxController\nopen MenuTutorialManager\n" + buttons
			+ "set Skill_Btn layer 5\nset MenuTutorialManager/m_Shadow active false\n"
			+ "set MenuTutorialManager m_MT_MENU_05_SKILL.m_Dialog_Arr m_strText=Skills;m_bAutoDialog=true|m_strText=Learn one|m_strText=Done\n"
			+ "call MenuTutorialManager StartSkillTutorial\nwait 0.6\nshow MenuTutorialManager\nshow UserInputGuide\n"
			+ "get UserInputGuide m_TouchGuide.transform.localEulerAngles\nget Skill_Btn gameObject.layer\nclick Skill_Btn\nframes 1\n"
			+ "get Skill_Btn gameObject.layer\nwait 1.5\npress 1 1\nframes 1\nrelease 1 1\nwait 1\nshow UserInputGuide\nclick Skill_Icon\nframes 1\n"
			+ "show UserInputGuide\nclick Skill_Purchase\nframes 1\nset MessageBoxController active true\nframes 1\nshow UserInputGuide\n"
			+ "get MessageBoxController gameObject.layer\nclick MessageBoxController/AcceptBtn\nframes 1\nget MessageBoxController AcceptBtn.layer\n"
			+ "show MessageBoxController\nshow UserInputGuide\nclick Skill_Equip\nwait 0.5\npress 1 1\nframes 1\nrelease 1 1\nwait 1.5\nshow MenuTutorialManager");
		// While guided, the shadow shows, the touch guide sits at (-100, -435) turned 180 degrees
		// about z, and Skill_Btn is lifted to layer 7.
		Assert.Contains("MenuTutorialManager\n  m_Shadow\n> show UserInputGuide\nUserInputGuide\n  m_TouchGuide  pos=(-100.0, -435.0, 0.0)\n"
			+ "> get UserInputGuide m_TouchGuide.transform.localEulerAngles\n= (-0.0, 0.0, 180.0)\n> get Skill_Btn gameObject.layer\n= 7", output);
		// Clicking Skill_Btn returns it to layer 5.
		Assert.Contains("> get Skill_Btn gameObject.layer\n= 5", output);
		Assert.Equal("Skills Learn one Done", Lines(output));
		Assert.Contains("pos=(-124.0, -82.0, 0.0)\n> click Skill_Icon", output);
		Assert.Contains("pos=(112.0, 25.0, 0.0)\n> click Skill_Purchase", output);
		// The message box is lifted to layer 7 while guided, and its AcceptBtn is on layer 6 after
		// the click.
		Assert.Contains("pos=(140.0, -187.0, 0.0)\n> get MessageBoxController gameObject.layer\n= 7", output);
		Assert.Contains("AcceptBtn.layer\n= 6\n> show MessageBoxController\n> show UserInputGuide\nUserInputGuide\n  m_TouchGuide  pos=(108.0, 9.0, 0.0)", output);
		Assert.Contains("NPCDialog - NPC_frost: Done", output);
		// After EndSequence, the manager lists no children, so the shadow is hidden again.
		Assert.Contains("MenuTutorialManager::EndSequence - MT_MENU_05_SKILL\n> show MenuTutorialManager\nMenuTutorialManager\n", output);
		Assert.EndsWith("MenuTutorialManager\n> quit\n", output);
	}
}
