/*
 * Boot-sequence tests drive the pre-intro, scene-loading, loading, account-choice and unpacking
 * code through the Engine harness inherited from GameTest. Each test advances frames or simulated
 * seconds, then checks scene names, UI labels, singletons and files. The constructor writes a
 * guest account into the server folder, so each test starts from that account. Load and StartUnzip
 * bring a controller to a known point, RunUntil also lets real time pass for work done off the
 * main thread, and Field reads private state through reflection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Security.Cryptography;
using System.Threading;
using CodeStage.AntiCheat.ObscuredTypes;
using Microsoft.Data.Sqlite;
using UnityEngine;
using Xunit;

public class BootTests : GameTest
{
	/// <summary>
	/// Guest account given to loading: its userId, coin and first friend are checked after loading,
	/// and the nested entry under "123" (level 30, coin 90000, leader 11005) is the second card in
	/// the account-choice test.
	/// </summary>
	const string Account = "{\"userId\":\"guest-1\",\"level\":12,\"cash\":300,\"coin\":5000,\"leader_id\":11004,\"leader_level\":8,"
		+ "\"friends\":[{\"userId\":\"f-1\",\"name\":\"Mia\"}],"
		+ "\"accounts\":{\"123\":{\"level\":30,\"cash\":50,\"coin\":90000,\"leader_id\":11005,\"leader_level\":21}}}";

	/// <summary>
	/// Subfolders of the per-test Folder: the tests look in Data for the game's db copy and
	/// unpacked files, and put in Server what the game fetches (account, db, update list).
	/// </summary>
	string Data { get { return Path.Combine(Folder, "data"); } }
	string Server { get { return Path.Combine(Folder, "server"); } }

	public BootTests()
	{
		// xUnit builds a new instance for each test, so this account file is rewritten before
		// every test.
		File.WriteAllText(Path.Combine(Server, "account.json"), Account);
	}

	static object Field(object o, string name)
	{
		// Reads a private instance field by name; GetField returns null for an unknown name, so a
		// misspelt name fails with a NullReferenceException, not an assertion message.
		return o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
	}

	/// <summary>The title scene with the title's button pressed, run until loading can go no further.</summary>
	static LoadingController Load(bool localDB = true)
	{
		// With false, loading takes the live-update path that the update tests feed through the
		// server folder; with true, LoadingRunsEveryStageThenJoinsTheLobby shows that no dr.bytes
		// is written to Data.
		MonoSingleton<DDGameConfig>.instance.m_bForceUseLocalDB = localDB;
		LoadingController lc = Engine.Build<LoadingController>();
		// The Animation is added before the first frame runs, so it is in place when the
		// controller starts.
		lc.m_StartAnimationObject.AddComponent<Animation>();
		Engine.RunFrames(1);
		lc.PlayasGuest();
		// Twelve frames cover every loading stage: the stage-text trace in
		// LoadingRunsEveryStageThenJoinsTheLobby reaches its final empty label within 12 frames.
		Engine.RunFrames(12);
		return lc;
	}

	[Fact]
	public void PreIntroFadesThenOffersTheChoiceAndTakesOnlyOneClick()
	{
		PreIntroController pre = Engine.Build<PreIntroController>();
		pre.m_TutorialQuaryImage.SetActive(false);
		// At 2 s the background is still white; by 5 s in total it is black and the hidden
		// tutorial choice image is active again.
		Engine.RunFor(2f);
		Assert.Equal(Color.white, pre.m_Camera.backgroundColor);
		Engine.RunFor(3f);
		Assert.Equal(Color.black, pre.m_Camera.backgroundColor);
		Assert.True(pre.m_TutorialQuaryImage.activeSelf);

		MonoSingleton<SoundListener>.instance.PlayBGM(new AudioClip());
		// Both buttons are pressed in the same frame, but the scene that loads is
		// DownloadAssetBundle, so the second click has no effect; the BGM started just before has
		// also stopped.
		pre.ClickDownload();
		pre.ClickTutorial();
		Engine.RunFrames(4);
		Assert.False(MonoSingleton<SoundListener>.instance.audio.isPlaying);
		Assert.Equal("DownloadAssetBundle", Application.loadedLevelName);
	}

	[Fact]
	public void PreIntroLoadsIntroWhenTheBundlesAreDownloaded()
	{
		// With the download flag set, the same five seconds lead to Intro instead of the download
		// scene.
		PlayerPrefs.SetInt("AssetBundleVersionDownloaded", 1);
		PreIntroController pre = Engine.Build<PreIntroController>();
		Engine.RunFor(5f);
		Assert.Equal("Intro", Application.loadedLevelName);
	}

	[Fact]
	public void LoadSceneLoadsTheTargetOfEitherNameBetweenItsCallbacks()
	{
		Engine.Build<PreIntroController>().ClickTutorial();
		Engine.RunFrames(4);
		Assert.Equal("Tutorial", Application.loadedLevelName);
		// The loaded level's name is also left in DDGame.m_strLoadLevelName, which the next part
		// sets to pick LoadScene's target.
		Assert.Equal("Tutorial", DDGame.m_strLoadLevelName);

		List<string> calls = new List<string>();
		// LoadingStart must fire while LoadScene is the loaded level and SuccedCallBack only after
		// MainGame has replaced it; each fires once, so the trace holds exactly those two entries
		// in that order.
		LoadingScene.LoadingStart = () => calls.Add("start " + Application.loadedLevelName);
		LoadingScene.SuccedCallBack = () => calls.Add("done " + Application.loadedLevelName);
		DDGame.m_strLoadLevelName = "MainGame";
		Application.LoadLevel("LoadScene");
		Engine.RunFrames(4);
		Assert.Equal(new[] { "start LoadScene", "done MainGame" }, calls);
		Assert.Equal("MainGame", Application.loadedLevelName);
	}

	[Fact]
	public void LoadingRunsEveryStageThenJoinsTheLobby()
	{
		MonoSingleton<DDGameConfig>.instance.m_bForceUseLocalDB = true;
		LoadingController lc = Engine.Build<LoadingController>();
		lc.m_StartAnimationObject.AddComponent<Animation>();
		// JoinLobby before PlayasGuest loads nothing: the level name is still empty 1.5 s later.
		lc.JoinLobby();
		Engine.RunFor(1.5f);
		Assert.Equal("", Application.loadedLevelName);

		lc.PlayasGuest();
		List<string> texts = new List<string>();
		// The label is sampled once per frame and recorded only when it changes, giving the order
		// of distinct stage texts: empty, four stage messages, then empty again.
		for (int i = 0; i < 12; i++)
		{
			Engine.RunFrames(1);
			if (texts.Count == 0 || texts[texts.Count - 1] != lc.m_MsgLabel.text) texts.Add(lc.m_MsgLabel.text);
		}
		Assert.Equal(new[] { "", "加载AssetBundle", "得到服务器列表", "加载特效", "加载游戏数据", "" }, texts);
		Assert.True((bool)Field(lc, "m_bReadyLoadLevel"));
		Assert.Equal(new[] { 1, 0, 3, 0 }, new[] { DDGameConfig.instance.m_MajorVersion, DDGameConfig.instance.m_MinorVersion, DDGameConfig.instance.m_BuildVersion, DDGameConfig.instance.m_RevisionVersion });
		DDGameConfig.instance.SetServerVersion("2.10.0.15");
		Assert.Equal(new[] { 2, 10, 0, 15 }, new[] { DDGameConfig.instance.m_MajorVersion, DDGameConfig.instance.m_MinorVersion, DDGameConfig.instance.m_BuildVersion, DDGameConfig.instance.m_RevisionVersion });
		Assert.Equal("5", DDGame.instance.m_SystemParam["MaxPlayToken"]);
		Assert.Equal("Knight Set", DDInventory.instance.m_SetItemInfo[1].name);
		Assert.Equal("guest-1", DDGame.instance.m_strUserID);
		Assert.Equal(5000, DDPlayer.instance.m_AccountData.coin);
		Assert.Equal("Mia", DDPlayer.instance.m_FriendList[0].name);
		Assert.False(File.Exists(Path.Combine(Data, "dr.bytes")));

		// Now that m_bReadyLoadLevel is set, the same call loads Lobby.
		lc.JoinLobby();
		Engine.RunFor(1.5f);
		Assert.Equal("Lobby", Application.loadedLevelName);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void LiveUpdateReplacesAStaleOrMissingCachedDb(bool stale)
	{
		// MaxPlayToken is changed from 5 to 9, so a value of 9 after loading shows that the game
		// is using the server's db rather than a bundled one.
		string sql = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "Reference.sql")).Replace("'MaxPlayToken', '5'", "'MaxPlayToken', '9'");
		string serverDb = Path.Combine(Server, "dr_v2.bytes");
		// Pooling=False makes disposing the connection release the file before it is hashed.
		using (SqliteConnection c = new SqliteConnection("Data Source=" + serverDb + ";Pooling=False"))
		{
			c.Open();
			SqliteCommand cmd = c.CreateCommand();
			cmd.CommandText = sql;
			cmd.ExecuteNonQuery();
		}
		// update_live.txt names the db file and gives its lowercase hex MD5; the copy in Data must
		// end with that same checksum.
		string md5 = Convert.ToHexString(MD5.HashData(File.ReadAllBytes(serverDb))).ToLowerInvariant();
		File.WriteAllText(Path.Combine(Server, "update_live.txt"), "dr_v2.bytes " + md5);
		// The stale case leaves a junk dr.bytes in persistentDataPath; the other case leaves none.
		// Both must end with the server's db and its value 9.
		if (stale) File.WriteAllText(Path.Combine(Application.persistentDataPath, "dr.bytes"), "old");

		LoadingController lc = Load(false);

		Assert.True((bool)Field(lc, "m_bReadyLoadLevel"));
		Assert.Equal(md5, DDUtility.GetMD5Checksum(Path.Combine(Data, "dr.bytes")));
		Assert.Equal("9", DDGame.instance.m_SystemParam["MaxPlayToken"]);
	}

	[Fact]
	public void MissingUpdateInfoShowsTheRestartBoxAndStopsLoading()
	{
		// Built before loading so that the failure has a message box to show in.
		MessageBoxController box = Engine.Build<MessageBoxController>();
		// No update_live.txt is written here, so the live-update fetch finds nothing.
		LoadingController lc = Load(false);

		Assert.True(box.gameObject.activeSelf);
		Assert.Equal("Can't receive updated info. Game will restart.", box.m_MessageLabel.text);
		Assert.False((bool)Field(lc, "m_bReadyLoadLevel"));
		Assert.Equal("", lc.m_MsgLabel.text);

		// Accepting the box goes back to PreIntro after one frame.
		box.ClickAccept();
		Engine.RunFrames(1);
		Assert.Equal("PreIntro", Application.loadedLevelName);
	}

	[Fact]
	public void StoredStageResultIsReadBackSentAndDeleted()
	{
		// The stage result is stored through PlayerPrefs as a serialized CGameResult; after
		// loading, ObscuredPrefs.HasKey must report the key gone.
		PlayerPrefs.SetString("GameResult_Stage", DDUtility.StructToString(new CGameResult { stage_clear_rate = 3 }));
		Load();
		// Clear rate 3 sets the stage-clear and show-last-result flags and leaves the boss result
		// UI flag off.
		Assert.True(DDGame.instance.m_bGameResultStageClear);
		Assert.True(DDGame.instance.m_bLastGameResultShow);
		Assert.False(DDGame.instance.m_bBossModeUIResult);
		Assert.False(ObscuredPrefs.HasKey("GameResult_Stage"));
	}

	[Fact]
	public void StoredBossResultIsReadBackSentAndDeleted()
	{
		// A stored boss result fills the boss info and result data, selects the boss result UI
		// instead of the normal result, and is removed.
		PlayerPrefs.SetString("GameResult_Boss", DDUtility.StructToString(new CBossResult(7001, 123456, "play-1", true, 4, "Golem")));
		Load();
		DDGame game = DDGame.instance;
		Assert.Equal("Golem Lv.4", game.m_BossModeBossInfo.name + " Lv." + game.m_BossModeBossInfo.level);
		Assert.Equal(7001u, game.m_BossModeResultData.bossID);
		Assert.Equal(123456, game.m_BossModeResultData.damage);
		Assert.True(game.m_BossModeResultData.gameClear);
		Assert.True(game.m_bBossModeUIResult);
		Assert.False(game.m_bLastGameResultShow);
		Assert.False(ObscuredPrefs.HasKey("GameResult_Boss"));
	}

	[Fact]
	public void AccountChoiceShowsBothAccountsAndAcceptReleasesTheWait()
	{
		PlayerPrefs.SetString("GuestGUID", "guest-1");
		// The host runs a command script: open builds an object, set assigns a field, call invokes
		// a method with arguments, show prints an object's child tree, and frames advances time;
		// each command is echoed after "> ".
		string output = RunHost("open MessageBoxController\nopen DDGameConfig\nset DDGameConfig m_bForceUseLocalDB true\nopen LoadingController\n"
			+ "call LoadingController PopupSelectAccount\nshow LoadingController/m_SelectAccountUI\n"
			+ "call LoadingController/m_SelectAccountUI UpdateUI nobody guest-1\nshow LoadingController/m_SelectAccountUI/m_FacebookAccountInfoUI\n"
			+ "call LoadingController Click_UseLocalAccount\nshow MessageBoxController\ncall MessageBoxController ClickAccept\nframes 1\n"
			+ "show LoadingController/m_SelectAccountUI\nquit\n", out int code);

		Assert.Equal(0, code);
		// First card: the "123" account (level 30, leader 11005 at level 21) shown as Archer;
		// second: the guest's own account (level 12, leader 11004) shown as Knight.
		Assert.Contains("m_PlayerLevelLabel  label=\"Player Lv.30\"\n    m_LeaderIcon  sprite=UI_Icon_Archer\n    m_LeaderNameLabel  label=\"Archer\"\n"
			+ "    m_LeaderLevelLabel  label=\"Lv.21\"\n    m_CashLabel  label=\"50\"\n    m_CoinLabel  label=\"90000\"", output);
		Assert.Contains("m_PlayerLevelLabel  label=\"Player Lv.12\"\n    m_LeaderIcon  sprite=UI_Icon_Knight\n    m_LeaderNameLabel  label=\"Knight\"", output);
		// Cuts out only the output of the show for the card filled with the unknown id, from its
		// command echo up to the next prompt; that card must show the no-data pivot and not the
		// data pivot.
		string card = output.Substring(output.IndexOf("> show LoadingController/m_SelectAccountUI/m_FacebookAccountInfoUI"));
		card = card.Substring(0, card.IndexOf("\n>"));
		Assert.Contains("m_NoDataPivot", card);
		Assert.DoesNotContain("m_DataPivot", card);
		Assert.Contains("m_AcceptLabel  label=\"Accept\"\n  m_CancelLabel  label=\"Cancel\"", output);
		Assert.Contains("Sp] GameDB Created", output);
		// Nothing may come between the echoed final show and quit, so that last show prints no
		// tree.
		Assert.EndsWith("> show LoadingController/m_SelectAccountUI\n> quit\n", output);
		Assert.DoesNotContain("error", output);
	}

	/// <summary>Runs frames, letting real time pass for the unpacking thread, until done (at most 10 s).</summary>
	static void RunUntil(Func<bool> done)
	{
		// Up to 1000 rounds of a 10 ms sleep plus one frame; if the condition is never met it
		// returns after about 10 s without failing, and the caller's assertions report it.
		for (int i = 0; i < 1000 && !done(); i++)
		{
			Thread.Sleep(10);
			Engine.RunFrames(1);
		}
	}

	UnZipAndroid StartUnzip(Action<ZipArchive> fill)
	{
		string assets = Path.Combine(Folder, "assets");
		Directory.CreateDirectory(assets);
		// GAME_ASSETS_PATH points the game at the folder holding files.zip.
		Environment.SetEnvironmentVariable("GAME_ASSETS_PATH", assets);
		// The archive is disposed before the game opens it, so its entries are fully written.
		using (ZipArchive zip = ZipFile.Open(Path.Combine(assets, "files.zip"), ZipArchiveMode.Create)) fill(zip);
		UnZipAndroid unzip = Engine.Build<UnZipAndroid>();
		Engine.RunFrames(1);
		unzip.startLoad();
		Engine.RunFrames(1);
		// After startLoad and one frame, the progress label shows the load as complete before
		// unpacking starts.
		Assert.Equal("加载资源100%", unzip.text.text);
		unzip.startUnZip(null);
		return unzip;
	}

	[Fact]
	public void UnzipUnpacksEntriesInFoldersThenHidesAndCallsBackOnce()
	{
		int finished = 0;
		UnZipAndroid unzip = StartUnzip(zip =>
		{
			using (StreamWriter w = new StreamWriter(zip.CreateEntry("Data/Atlas/ui_main.txt").Open())) w.Write("atlas");
			using (StreamWriter w = new StreamWriter(zip.CreateEntry("readme.txt").Open())) w.Write("hello");
		});
		unzip.mOnUnzipFinished = () => finished++;
		// Waits until the view hides, then runs two more frames so a second callback would be
		// counted.
		RunUntil(() => !unzip.UnZipView.activeSelf);
		Engine.RunFrames(2);

		Assert.Equal(1, finished);
		Assert.Equal(1f, unzip.mSlider.value);
		Assert.Equal("atlas", File.ReadAllText(Path.Combine(Data, "Data", "Atlas", "ui_main.txt")));
		Assert.Equal("hello", File.ReadAllText(Path.Combine(Data, "readme.txt")));
		// The temporary Unzip.zip copy in Data is deleted once unpacking ends.
		Assert.False(File.Exists(Path.Combine(Data, "Unzip.zip")));
	}

	[Fact]
	public void UnzipOfAnEmptyArchiveEndsInStateMinus2AndOfAMissingOneInMinus1WithTheViewUp()
	{
		UnZipAndroid unzip = StartUnzip(zip => { });
		// For an empty archive the test waits until the temporary copy is gone; the state is then
		// -2 and the view stays up.
		RunUntil(() => !File.Exists(Path.Combine(Data, "Unzip.zip")));
		Engine.RunFrames(2);

		Assert.Equal(-2, Field(unzip, "mUnzipState"));
		Assert.True(unzip.UnZipView.activeSelf);

		// With files.zip removed, restarting ends in state -1 instead.
		File.Delete(Path.Combine(Folder, "assets", "files.zip"));
		unzip.startLoad();
		unzip.startUnZip(null);
		RunUntil(() => (int)Field(unzip, "mUnzipState") < 0);
		Assert.Equal(-1, Field(unzip, "mUnzipState"));
	}
}
