using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game session, kept across scenes: the guest account and its login, the system parameters, the last results
/// the lobby shows, and the level the "LoadScene" scene loads next.
/// </summary>
public class DDGame : MonoSingleton<DDGame>
{
	public class BossModeResultData
	{
		public uint bossID;
		public int damage;
		public bool gameClear;
	}

	/// <summary>The level the "LoadScene" scene loads; LoadingScene keeps it.</summary>
	public static string m_strLoadLevelName
	{
		get { return LoadingScene.st_strLoadLevelName; }
		set { LoadingScene.st_strLoadLevelName = value; }
	}

	public string m_strUserID;
	public Dictionary<string, string> m_SystemParam = new Dictionary<string, string>();

	public bool m_bGameResultStageClear = false;
	public bool m_bLastGameResultShow = false;
	public bool m_bBossModeUIResult = false;
	public MonsterInfo m_BossModeBossInfo = new MonsterInfo();
	public BossModeResultData m_BossModeResultData = new BossModeResultData();
	/// <summary>The max HP of the week's boss the boss mode screen shows.</summary>
	public int m_iShowBossMaxHP;

	protected override void Awake()
	{
		base.Awake();
		DontDestroyOnLoad(gameObject);
	}

	/// <summary>This device's guest id, made on first use and kept in PlayerPrefs "GuestGUID".</summary>
	public string guestGUID
	{
		get
		{
			if (!PlayerPrefs.HasKey("GuestGUID"))
				PlayerPrefs.SetString("GuestGUID", System.Guid.NewGuid().ToString());
			return PlayerPrefs.GetString("GuestGUID");
		}
	}

	/// <summary>Reads the System_Param table (name, value) of the reference DB.</summary>
	public void LoadSystemParam()
	{
		SQLiteQuery query = Singleton<GameDB>.instance.GetDBConnection(DDDBLIST_.Reference).GetQuary("Select * From System_Param");
		while (query.Step())
			m_SystemParam[query.GetString("name")] = query.GetString("value");
		query.Close();
	}

	public void LoadGuestUserInfo()
	{
		CLogger.Log("DDGame::LoadGuestUserInfo - guest " + guestGUID);
		LoadingController.LoadOK();
	}

	/// <summary>Logs the guest in on the game's server, which gives back the account's user id.</summary>
	public void Login()
	{
		m_strUserID = GameServer.GuestLogin(guestGUID);
		CLogger.Log("DDGame::Login - user " + m_strUserID);
		LoadingController.LoadOK();
	}

	/// <summary>Restarts the game: the session ends and the boot scene loads again.</summary>
	public static void ResetApplication()
	{
		Destroy(instance.gameObject);
		Application.LoadLevel("PreIntro");
	}

	/// <summary>The mode of the last GameStart.</summary>
	public DDGAMEMODE m_GameMode = DDGAMEMODE.STAGE_;
	/// <summary>The stage being played.</summary>
	public int m_iStageID;

	/// <summary>Records the mode and stage to play; the caller loads the battle scene.</summary>
	public void GameStart(DDGAMEMODE eMode, int iStageID)
	{
		m_GameMode = eMode;
		m_iStageID = iStageID;
		CLogger.Log("DDGame::GameStart - " + eMode + " stage " + iStageID);
	}

	/// <summary>The kind of item a monster drops: one of the battle items at random.</summary>
	public GameManager.ItemType GetDropItemType()
	{
		return (GameManager.ItemType)Random.Range(0, (int)GameManager.ItemType.ITEMMAX);
	}

	/// <summary>Pets join stage games.</summary>
	public bool canUsePet
	{
		get { return m_GameMode == DDGAMEMODE.STAGE_; }
	}

	/// <summary>The difficulty step played (0 = the first); each step numbers its stages 15 further on.</summary>
	public int m_Difficulty;
}
