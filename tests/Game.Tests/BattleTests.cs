using System.IO;
using UnityEngine;
using Xunit;

/// <summary>Issue 4: stage start and end, score and stars, the speed item, monsters (through the host).</summary>
public class BattleTests : GameTest
{
	const string Account = "{\"userId\":\"u1\",\"coin\":5000,\"cash\":7,\"party\":[11004,11005,0],"
		+ "\"heroes\":[{\"id\":11004,\"level\":8,\"activeSkills\":[0,0,0,0]},{\"id\":11005,\"level\":3,\"activeSkills\":[0,0,0,0]}],"
		+ "\"consumables\":{\"60017\":1},\"pets\":[{\"id\":1,\"level\":2}],\"pet\":1}";

	string Run(string commands)
	{
		File.WriteAllText(Path.Combine(Folder, "server", "account.json"), Account);
		string output = RunHost("open GameInit\ncall DDPlayer LoadData\n" + commands + "\nquit\n", out int code);
		Assert.Equal(0, code);
		Assert.DoesNotContain("error:", output);
		return output;
	}

	string SavedAccount()
	{
		return File.ReadAllText(Path.Combine(Folder, "server", "account.json"));
	}

	[Fact]
	public void StartBattleReadiesThePartyAndTheHelperOnceAndHidesTheMenu()
	{
		string output = Run("call GameManager StartBattle 5\nframes 3\nshow GameInit\nget DDGame m_iStageID\nget DDPlayer m_BattlePlayerList.Count\nprefs\n"
			+ "call GameManager NewTask_RemoveRole\ncall GameManager StartBattle 5\nframes 3\nget DDPlayer m_BattlePlayerList.Count");
		Assert.Contains("StartBattleGame - 2 heroes, 1 speed items", output);
		Assert.Contains("SetStageMonsterData - stage 5: 30002", output);
		Assert.Contains("GameInit::HideMainMenuUI\n> show GameInit\nGameInit\n> get DDGame m_iStageID\n= 5\n> get DDPlayer m_BattlePlayerList.Count\n= 3", output);
		Assert.Contains("tk_NewTaskStep_13 = 0", output);
		Assert.EndsWith("= 2\n> quit\n", output);
		Assert.Equal(5, (int)GameManager.getInstance().OldBattleId);
	}

	[Fact]
	public void StarsCountTheConditionsMetAndThePassIsSaved()
	{
		string output = Run("call GameManager StartBattle 3\nframes 3\nopen NewDDGameManager\ncall GameManager AddStartType score_100\n"
			+ "call GameManager AddStartType item_1_2\ncall GameManager AddIntegration 150\nshow NewDDGameManager/IntegrationLabel\n"
			+ "call GameManager AddItemNum HEALPOTION_\ncall GameManager GetNowStartAmount\ncall GameManager AddItemNum HEALPOTION_\ncall GameManager BattleSucced\nshow GameInit");
		Assert.Contains("IntegrationLabel  label=\"150/100\"", output);
		Assert.Contains("> call GameManager GetNowStartAmount\n= 1", output);
		Assert.Contains("StoryMode_PassSuccess - stage clear: 3 stars, score 150, tasks 1 1", output);
		Assert.Contains("GameInit\n  m_MainMenuUI", output);
		Assert.Contains("\"stages\": [\n    {\n      \"id\": 3,\n      \"stars\": 3,\n      \"score\": 150", SavedAccount());
	}

	[Fact]
	public void EndlessScoreLabelAndFailBranchesAndReplay()
	{
		GameManager gm = GameManager.getInstance();
		string output = Run("call GameManager StartBattle 136\nframes 3\nopen NewDDGameManager\ncall GameManager AddIntegration 40\nshow NewDDGameManager/IntegrationLabel\n"
			+ "call GameManager BattleOver\ncall GameManager BattleReplay\nframes 3\nget DDGame m_iStageID");
		Assert.Contains("IntegrationLabel  label=\"40\"", output);
		Assert.Contains("StoryMode_EndlessModeFail - the endless run is over: score 40", output);
		Assert.Contains("DDGame::GameStart - STAGE_ stage 136\n", output.Substring(output.IndexOf("BattleReplay")));
		Engine.Build<NewDDGameManager>();
		System.IO.StringWriter log = new System.IO.StringWriter();
		System.Console.SetOut(log);
		gm.isUIExitBattleGame = true;
		gm.BattleOver();
		MonoSingleton<DDGame>.instance.m_iStageID = 3;
		gm.BattleOver();
		gm.isUIExitBattleGame = true;
		gm.BattleOver();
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
		string first = output.Substring(0, output.IndexOf("> show BattleSpeed"));
		Assert.Contains("Knight dashes", first);
		Assert.Contains("used 1 of item 60017", first);
		Assert.DoesNotContain("加速-Ok", first);
		Assert.Contains("zhezhao  sprite=\n  num  label=\"0\"", output);
		Assert.Equal(3, output.Split("Knight dashes").Length);
		Assert.Contains("paid 5 diamonds", output);
		Assert.Contains("tipsLabel  label=\"成功消费5钻购买冲刺!\"", output);
		Assert.Contains("> show NewDDGameManager/tipsObject\n> wait", output);
		Assert.Contains("tipsLabel  label=\"提示钻石不足，无法购买加速道具.\"", output);
		Assert.Contains("\"cash\": 2", SavedAccount());
		Assert.Contains("\"60017\": 0", SavedAccount());
	}
}
