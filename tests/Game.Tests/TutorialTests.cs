using System.IO;
using UnityEngine;
using Xunit;

/// <summary>Issue 5: the opening CG, its timeline events, the battle tutorial and the menu tutorial's skill step.</summary>
public class TutorialTests : GameTest
{
	string Run(string commands)
	{
		File.WriteAllText(Path.Combine(Folder, "server", "account.json"), "{\"userId\":\"u1\"}");
		string output = RunHost(commands + "\nquit\n", out int code);
		Assert.Equal(0, code);
		Assert.True(!output.Contains("error:"), output);
		return output;
	}

	[Fact]
	public void OpeningCgPlaysOnceThenStartsTheTutorialWithThreeHeroes()
	{
		string output = Run("open CGLogic\nframes 1\nshow CGLogic\nprefs");
		Assert.Contains("CGLogic\n  camera1\n  camera2\n  cameraclear", output);
		Assert.Contains("cg_flag = 1", output);
		Engine.Reset();
		LoadingScene.RegisterScene();
		output = Run("open UIPanel\nset UIPanel name StartRoot\nopen CGLogic\nframes 5\nprefs\nshow StartRoot\nget DDPlayer m_BattlePlayerList.Count");
		Assert.Contains("NewTaskStage_flag = 1", output);
		Assert.Contains("LoadPlayerData - Knight Lv.20", output);
		Assert.Contains("LoadPlayerData - Archer Lv.20", output);
		Assert.Contains("setBattleShader - Character_11006", output);
		Assert.DoesNotContain("setBattleShader - Character_11005", output);
		Assert.Contains("> show StartRoot\n> get DDPlayer m_BattlePlayerList.Count\n= 3", output);
		Assert.Equal("Tutorial", Application.loadedLevelName);
		DDPlayerCharacter archer = MonoSingleton<DDPlayer>.instance.characterList[11005];
		Assert.Equal(10, archer.GetFinalStat(DDSTAT_.shield));
		Assert.Equal(8, archer.m_iClassSkillStep);
		UI.ResourceManager.MainUIState.DoString("CGExit2()");
		Engine.RunFrames(2);
		Assert.Equal("cg", Application.loadedLevelName);
	}

	[Fact]
	public void CgEventsShowDialogPauseUntilClickAndSwitchObjects()
	{
		string output = Run("open UIPanel\nset UIPanel name ShowObject\nopen UISprite\nset UISprite parent ShowObject\nset ShowObject/UISprite name Door\n"
			+ "open UILabel\nset UILabel name HideObject\nopen UISprite\nset UISprite parent HideObject\nset HideObject/UISprite name Door\n"
			+ "open CGAnimationEvent\ncall CGAnimationEvent HideGameObject 1 Door\ncall CGAnimationEvent ShowGameObject 1 Door\nshow ShowObject\nshow HideObject\n"
			+ "call CGAnimationEvent Dialog 2 tx_kelin Hello\npress 1 1\nframes 1\nrelease 1 1\nframes 1\ncall CGAnimationEvent SpeedSlow 3 0.5\n"
			+ "call CGAnimationEvent ShakePosition 4 ShowObject 1\nwait 1.2\ncall CGAnimationEvent EndKill 5");
		Assert.Contains("ShowObject\n  Door  sprite=\n> show HideObject\nHideObject  label=\"\"\n>", output);
		Assert.Contains("Dialog_showDialog - [tx_kelin] Hello\npicName==================>>tx_kelin\ntext=====================>>>Hello\nAMTween.Pause\n> press 1 1\n> frames 1\nAMTween.Resume", output);
		Assert.Contains("AMTween.ShakePosition ShowObject 1 s", output);
		Assert.Contains("AMTween.Stop", output);
		Assert.Equal(0.5f, Time.timeScale);
		Assert.Equal(0.01f, Time.fixedDeltaTime, 4);
		Engine.Build<CGAnimationEvent>().SpeedDefault(6);
		Assert.Equal(1f, Time.timeScale);
	}
}
