/*
 * Runs the title scene's startup sequence as a single coroutine, Loading. The sequence updates the
 * reference database, loads asset bundles, connects to the server, logs in and loads player data,
 * and shows each step's text on m_MsgLabel. Steps that finish elsewhere are awaited through a
 * shared flag. The coroutine spins until the static LoadOK sets m_bLoadingFlag, then clears it
 * before moving on. A LoadOK that arrives before its wait begins still counts, because the flag
 * stays set until a wait consumes it. Account-choice buttons and result processing also call
 * LoadOK, and once the sequence ends, JoinLobby can fade out into the lobby load.
 */
using UnityEngine;
using System.Collections;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using System.IO;

public class LoadingController : MonoSingleton<LoadingController>
{
	public UILabel m_MsgLabel;
	public UILabel m_ServerLabel;
	public UILabel m_VersionLabel;
	
	public AudioClip m_StartSnd;
	public AudioClip m_LoadingEndSnd;
	
	public UILabel m_BuildVersionLabel;
	
	public bool m_bLogOn;
	public bool m_bToastOn;
	
	public GameObject	m_StartAnimationObject;
	public GameObject	m_LoadingSprite;
	private bool m_bTwingkleLoadingSpr = false;
	
	public GameObject m_PressKeySprite;
	
	public bool m_bAtlasWebLoad;

	public UILabel m_WelcomeLabel;
	
	[System.NonSerialized]
	public static bool m_bBtnFBClick = false;
	/// <summary>
	/// Records which account the player chose: true after accepting Facebook data, false after
	/// accepting local data or when the selection popup is filled.
	/// </summary>
	bool m_bUseFBAccountClick = false;
	
	public UISelectAccount	m_SelectAccountUI;

	public UILabel m_CheckForUpdateLabel;

	private CGameResult stageresult;
	
	private CBossResult bossresult;
	
	private bool m_bGameResultBoss = false;

	static int Error_Count = 0;
	
	/// <summary>
	/// Set only at the very end of Loading and cleared by JoinLobby, so the lobby load can start
	/// only once per loading run.
	/// </summary>
	bool m_bReadyLoadLevel = false;

	/// <summary>
	/// Handshake flag between Loading and LoadOK: set by LoadOK, cleared by whichever wait loop
	/// consumes it.
	/// </summary>
	bool m_bLoadingFlag = false;
	// Use this for initialization
	protected override void Awake()
	{
		base.Awake();
		// The long tick count is narrowed to int, keeping only its low 32 bits, so the seed varies
		// from run to run.
		UnityEngine.Random.seed = (int)System.DateTime.Now.Ticks;
		m_BuildVersionLabel.text = string.Format("{0}_{1}",MonoSingleton<DDGameConfig>.instance.m_strBuildDate,MonoSingleton<DDGameConfig>.instance.m_strBuildVersion);
		
		m_MsgLabel.gameObject.SetActive(false);
		m_VersionLabel.gameObject.SetActive(false);
		m_ServerLabel.gameObject.SetActive(false);
		m_BuildVersionLabel.gameObject.SetActive(false);

	}
	
	public void  ClickIntroFBLogin()
	{
		
	}
	
	void _SetLogConfig()
	{
		
	}
	// Use this for initialization
	void Start()
	{
		_SetLogConfig();
		StartLoading();
	}
	
	public void StartLoading()
	{
		StartCoroutine(Loading());
	}
	
	/// <summary>
	/// Blinks the loading sprite half a second on, half a second off. The flag is tested only after
	/// a full on-off cycle, so clearing it stops the blinking within a second and leaves the sprite
	/// hidden.
	/// </summary>
	IEnumerator TwinkleLoadingSprite()
	{
		m_bTwingkleLoadingSpr = true;
		while (m_bTwingkleLoadingSpr)
		{
			m_LoadingSprite.gameObject.SetActive(true);
			yield return new WaitForSeconds(0.5f);
			m_LoadingSprite.gameObject.SetActive(false);
			yield return new WaitForSeconds(0.5f);
		}
	}
	
	/// <summary>
	/// Consumes two LoadOK signals in a row; the Facebook path of Loading waits on this instead of
	/// a single signal.
	/// </summary>
	IEnumerator LoadFBUserInfo()
	{
		while (!m_bLoadingFlag)
		{
			yield return null;
		}
		m_bLoadingFlag = false;
		
		while (!m_bLoadingFlag)
		{
			yield return null;
		}
		m_bLoadingFlag = false;
	}

	/// <summary>
	/// Only the Accept button is wired to a callback; Cancel just closes the box and leaves the
	/// selection UI open.
	/// </summary>
	public void Click_UseLocalAccount()
	{
		string[] buttonLabels = { "Cancel", "Accept"};
		MonoSingleton<MessageBoxController>.instance.MessageBox(null,new EventDelegate.Callback(Click_UseLocalAccount_Accept),null,buttonLabels,"Facebook play data will be lost. Do you accept to use local play data?",null,"提示");
	}

	/// <summary>
	/// Hides the selection UI, records the local choice, and signals the waiting Loading step.
	/// </summary>
	void Click_UseLocalAccount_Accept()
	{
		m_SelectAccountUI.gameObject.SetActive(false);
		m_bUseFBAccountClick = false;
		LoadingController.LoadOK();
	}

	public void Click_UseFBAccount()
	{
		string[] buttonLabels = { "Cancel", "Accept"};
		MonoSingleton<MessageBoxController>.instance.MessageBox(null,new EventDelegate.Callback(Click_UseFBAccount_Accept),null,buttonLabels,"Local play data will be lost. Do you accept to use Facebook play data?",null,"提示");
	}

	void Click_UseFBAccount_Accept()
	{
		m_SelectAccountUI.gameObject.SetActive(false);
		m_bUseFBAccountClick = true;
		LoadingController.LoadOK();
	}
	
	/// <summary>
	/// Resets the choice to local, then fills the selection UI with a name and the guest GUID taken
	/// from DDGame.
	/// </summary>
	void PopupSelectAccount()
	{
		m_bUseFBAccountClick = false;

		string fbName = "123";
		
		string guestGUID = MonoSingleton<DDGame>.instance.guestGUID;
		
		m_SelectAccountUI.UpdateUI(fbName,guestGUID);
	}
	
	/// <summary>
	/// Replaces the reference database with the live copy. It fetches an info text, reuses a cached
	/// download when its MD5 matches the expected checksum, and otherwise downloads the file again.
	/// It then points GameDB at the cached file. Any download error shows a box whose callback
	/// restarts the application, then throws.
	/// </summary>
	IEnumerator _CRUpdateLiveDB()
	{
		// The reference connection is closed first because its backing file may be swapped below.
		Singleton<GameDB>.instance.GetDBConnection(DDDBLIST_.Reference).Close();

		bool bLiveServer = true;
		
		string strUpdateInfoUrl = string.Empty;
		strUpdateInfoUrl += bLiveServer ? "update_live.txt" : "update.txt";
		string[] strUpdateInfo = null;
		using (WWW wwwInfo = new WWW(strUpdateInfoUrl))
		{
			while (!wwwInfo.isDone)
			{
				yield return null;
			}
			
			if (wwwInfo.error != null)
			{
				MonoSingleton<MessageBoxController>.instance.MessageBox(MESSAGE_KIND.CASH_CHARGE,new EventDelegate.Callback(DDGame.ResetApplication),"Can't receive updated info. Game will restart.",0,null,"确定","Warning");
	            CLogger.Log("Can't get update db info. Error:" + wwwInfo.error);
	            // Throwing ends this coroutine right after the restart box is shown, so none of
	            // the steps below run.
	            throw new System.Exception("Cannot Update DB Info " + wwwInfo.error);
	        }
	        
			string strText = wwwInfo.text;
			// The text is split on single spaces: token 0 is the address the database is
			// downloaded from, and token 1 is its expected MD5 checksum.
			strUpdateInfo = strText.Split(' ');
		}
	    
	    CLogger.Log("Downloaded Live DB Info.");
	    string strDBName = strUpdateInfo[0];
	    string strDBChecksum = strUpdateInfo[1];
	    CLogger.Log(string.Format("Update DB: {0} , Checksum: {1}",strDBName,strDBChecksum));
	    
	    // The cache uses a fixed name under persistentDataPath, so a later run with an unchanged
	    // checksum skips the download.
	    string strDownloadDBPath = Application.persistentDataPath + "/dr.bytes";

	    FileInfo downloadDB = new FileInfo(strDownloadDBPath);
	    
	    // A fresh download happens when there is no cached file or its MD5 differs.
	    bool bReqDownload = !downloadDB.Exists;
	    if (downloadDB.Exists)
	    {
			CLogger.Log("Live DB Exists. Compare Checksum.");
	        string strDownloadedMD5Checksum = DDUtility.GetMD5Checksum(strDownloadDBPath);
	        // On a mismatch the stale cache is deleted before the new download is attempted.
	        if (strDBChecksum.CompareTo(strDownloadedMD5Checksum) != 0) {
	            bReqDownload = true;
	            downloadDB.Delete();
		        CLogger.Log("Live DB Checksum different.");
	        }
	    }
	    
	    if (bReqDownload)
	    {
	    	m_CheckForUpdateLabel.text = "Update game info...";
			CLogger.Log("Start Download Live DB File.");
	        using (WWW wwwNewDB = new WWW(strDBName))
	        {
				while (!wwwNewDB.isDone)
				{
					yield return null;
				}
				
				if (wwwNewDB.error != null)
	            {
					MonoSingleton<MessageBoxController>.instance.MessageBox(MESSAGE_KIND.CASH_CHARGE,new EventDelegate.Callback(DDGame.ResetApplication),"Can't receive updated file. Game will restart.",0,null,"确定","Warning");
		            CLogger.Log("Can't get update db file. Error:" + wwwNewDB.error);
		            throw new System.Exception("Cannot Update DB file " + wwwNewDB.error);
		        }

				// Bytes are written only after a download without error, so a failed download
				// never overwrites the cache.
				File.WriteAllBytes(strDownloadDBPath,wwwNewDB.bytes);
	        }
	    }

		CLogger.Log("Replace DB File");
	    // Reached both with a fresh download and with a matching cache; either way GameDB switches
	    // to the cached file.
	    Singleton<GameDB>.instance.ChangeGameDB(DDDBLIST_.Reference,strDownloadDBPath);
	}
	
	public IEnumerator Loading()
	{
		// Nothing starts until a first LoadOK arrives. PlayasGuest is one method that sends it,
		// after hiding the press-key sprite.
		while (!m_bLoadingFlag)
		{
			yield return null;
		}
		m_bLoadingFlag = false;

		Singleton<GameDB>.instance.ForceAwake();
		CLogger.Log("Sp] GameDB Created");
		
		// The live update is skipped entirely when the config forces the bundled local database.
		if (!MonoSingleton<DDGameConfig>.instance.m_bForceUseLocalDB)
		{
			CLogger.Log("Sp] GameDB Live Update Start");
			yield return StartCoroutine(_CRUpdateLiveDB());
			CLogger.Log("Sp] GameDB Live Update End");
		}
		
    	Singleton<DDGameDataParser>.instance.ForceAwake();
    	
		m_StartAnimationObject.animation.Play("Intro_StartAni");
		CLogger.Log("Sp] Intro_StartAni Play");
		// Waits the full clip length, so loading continues only after the intro animation has
		// played.
		yield return new WaitForSeconds(m_StartAnimationObject.animation["Intro_StartAni"].length);

		{
			m_MsgLabel.text = "加载AssetBundle";
			yield return StartCoroutine(DDAssetBundleDownload.LoadAssetBundle(null));
			CLogger.Log("Sp] Load AssetBundle End");
			

		}
		
		MonoSingleton<SoundListener>.instance.ImportBGM();
		MonoSingleton<SoundListener>.instance.ChangeBGM(BGMLIST_.TITLE_);
		
		
		
		
		m_MsgLabel.text = "得到服务器列表";
		yield return null;
		CLogger.Log("Sp] Get Server Info");

		if (!Application.isEditor)
		{
			CLogger.Log("Sp] Begin Platform Plugin Init");
			StartCoroutine(TwinkleLoadingSprite());
			m_bTwingkleLoadingSpr = false;
			CLogger.Log("Sp] End Android platform Init");
		}
		
		CLogger.Log("Sp] End Platform Init");

		m_WelcomeLabel.gameObject.SetActive(true);

		
		StartCoroutine(TwinkleLoadingSprite());
		m_MsgLabel.text = "加载特效";
		yield return null;
		DDEffectPool.GetEffectPool();
		
		m_MsgLabel.text = "加载游戏数据";
		yield return null;
		MonoSingleton<DDGame>.instance.LoadSystemParam();
		MonoSingleton<DDInventory>.instance.LoadSetItemInfo();
		MonoSingleton<DDInventory>.instance.LoadSpecifyWeaponSkillInfo();
		
		yield return null;

		m_MsgLabel.text = "连接服务器";
		// When Connect returns true the signal is raised right here. Otherwise the wait below
		// holds until LoadOK comes from some other caller.
		if (GameServer.Connect()) LoadOK();

		while (!m_bLoadingFlag)
		{
			yield return null;
		}
		m_bLoadingFlag = false;
		
		m_MsgLabel.text = "验证版本";
		MonoSingleton<DDGameConfig>.instance.SetServerVersion(GameServer.Version);
		// The version step signals itself, so the wait that follows passes on its first check.
		LoadOK();
		while (!m_bLoadingFlag)
		{
			yield return null;
		}
		m_bLoadingFlag = false;
		
		m_MsgLabel.text = "获取用户信息";
		// The guest path waits for one LoadOK after LoadGuestUserInfo; the Facebook path waits for
		// two through LoadFBUserInfo.
		if (!MonoSingleton<DDPlayer>.instance.usingFacebook)
		{
			MonoSingleton<DDGame>.instance.LoadGuestUserInfo();
			while (!m_bLoadingFlag)
			{
				yield return null;
			}
			m_bLoadingFlag = false;
		}
		else
		{
			yield return StartCoroutine(LoadFBUserInfo());
		}


		m_MsgLabel.text = "登录";
		MonoSingleton<DDGame>.instance.Login();
		while (!m_bLoadingFlag)
		{
			yield return null;
		}
		m_bLoadingFlag = false;
		
		m_MsgLabel.text = "加载角色信息";
		MonoSingleton<DDPlayer>.instance.LoadData();
		while (!m_bLoadingFlag)
		{
			yield return null;
		}
		m_bLoadingFlag = false;
		
		
		m_MsgLabel.text = "加载好友列表";
		MonoSingleton<DDPlayer>.instance.LoadFriendList();
		while (!m_bLoadingFlag)
		{
			yield return null;
		}
		m_bLoadingFlag = false;

		
		bool IsGameResultData = false;

		// The stage result is checked first. If both keys exist, only the stage result is applied
		// this run, but both keys are still deleted further down.
		if(ObscuredPrefs.HasKey("GameResult_Stage"))
		{
			stageresult = (CGameResult)DDUtility.ByteToStruct(ObscuredPrefs.GetString("GameResult_Stage"));

			// A non-zero clear rate is what marks the saved stage as cleared.
			if(stageresult.stage_clear_rate != 0)
			{
				MonoSingleton<DDGame>.instance.m_bGameResultStageClear = true;
			}

			IsGameResultData = true;
		}
		else if(ObscuredPrefs.HasKey("GameResult_Boss"))
		{
			bossresult = (CBossResult)DDUtility.ByteToStruct(ObscuredPrefs.GetString("GameResult_Boss"));
			
			MonoSingleton<DDGame>.instance.m_BossModeBossInfo.name	= bossresult.bossName;
			MonoSingleton<DDGame>.instance.m_BossModeBossInfo.level	= bossresult.bossLevel; 
			MonoSingleton<DDGame>.instance.m_BossModeResultData.bossID		= bossresult.boss_id ;
			MonoSingleton<DDGame>.instance.m_BossModeResultData.damage		= (int)bossresult.damage ;
			MonoSingleton<DDGame>.instance.m_BossModeResultData.gameClear	= bossresult.clear ;

			IsGameResultData = true;			
		}
		
		if(IsGameResultData)
		{
			m_MsgLabel.text = "加载游戏结果数据";
			// stageresult is non-null only when the stage branch ran. That choice sets
			// m_bGameResultBoss, which EndResultProcess then reads.
			if (stageresult != null) GameResultProcess(); else BossResultProcess();
			EndResultProcess();
			// EndResultProcess has already called LoadOK, so this wait ends on its first check.
			while (!m_bLoadingFlag)
			{
				yield return null;
			}
			m_bLoadingFlag = false;
			yield return null ;
			
			// 서버로 자료 보냈기 때문에 여기서 있는 자료는 이미 지워 줘도 된다.
			if(ObscuredPrefs.HasKey("GameResult_Boss"))
			{
				ObscuredPrefs.DeleteKey("GameResult_Boss");				
			}
			
			if(ObscuredPrefs.HasKey("GameResult_Stage"))
			{
				ObscuredPrefs.DeleteKey("GameResult_Stage");
			}


		}

		{
			m_MsgLabel.text = string.Empty;
			m_bTwingkleLoadingSpr = false;
			// From here on, JoinLobby is allowed to start the lobby load.
			m_bReadyLoadLevel = true;
			
			SoundListener.Play2D(m_LoadingEndSnd);
		}
		
		m_bLoadingFlag = false;
	}
	
	public void GameResultProcess()
	{
		CLogger.Log("GameResultProcess");
		m_bGameResultBoss = false;

	}
	
	public void BossResultProcess()
	{
		m_bGameResultBoss = true;
		CLogger.Log("BossResultProcess");
	}
	
	/// <summary>
	/// Raises the result-display flag on DDGame matching the branch chosen by the last processor
	/// call, then signals Loading.
	/// </summary>
	public void EndResultProcess()
	{
		CLogger.Log("EndResultProcess");
		if (m_bGameResultBoss)
		{
			MonoSingleton<DDGame>.instance.m_bBossModeUIResult = true;
		}
		else
		{
			MonoSingleton<DDGame>.instance.m_bLastGameResultShow = true;
		}
		LoadingController.LoadOK();
	}
	
	/// <summary>
	/// Ignored until Loading has finished. The ready flag is cleared before the fade, so repeated
	/// presses during the fade start only one level load.
	/// </summary>
	public void JoinLobby()
	{
		if (!m_bReadyLoadLevel)
		{
			return;
		}
		m_bReadyLoadLevel = false;
		MonoSingleton<FadeShadow>.instance.FadeOut(new EventDelegate.Callback(LoadLevel),1f);
		m_PressKeySprite.gameObject.SetActive(false);
		SoundListener.Play2D(m_StartSnd);
	}

	public void PlayasGuest()
	{
		m_PressKeySprite.SetActive(false);
		LoadingController.LoadOK();
	}
	
	/// <summary>
	/// Runs as the fade-out callback. It tells an existing effect pool about the scene change,
	/// records "Lobby" as the target, and loads the intermediate "LoadScene".
	/// </summary>
	void LoadLevel()
	{
		if (DDEffectPool.isCreate)
		{
			DDEffectPool.GetEffectPool().SceneChange();
		}
		DDGame.m_strLoadLevelName = "Lobby";
		Application.LoadLevel("LoadScene");
		MonoSingleton<FadeShadow>.instance.FadeIn(null,0.1f);
	}
	
	/// <summary>
	/// Static so any caller can signal without a reference. If no instance exists yet, the call
	/// does nothing and the signal is lost.
	/// </summary>
	public static void LoadOK()
	{
		if (MonoSingleton<LoadingController>.isCreated)
		{
			MonoSingleton<LoadingController>.instance.m_bLoadingFlag = true;
		}
	}
	
	public void SetText(string strMsg)
	{
		m_MsgLabel.text = strMsg;
	}
}
