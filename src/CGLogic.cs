/*
 * Decides at startup whether to play the intro cutscene and starts the tutorial when it is due.
 * Start reads the cg_flag preference. If the flag is set, Start hides the cutscene cameras and
 * goes straight to CGExit; otherwise it shows them. In both cases Start then sets the flag. CGExit
 * starts the tutorial only while NewTaskStage_flag is 0. The tutorial loads LoadScene additively
 * with ToNewTask as its callback, and ToNewTask builds three preset characters with fixed stats.
 */
using UnityEngine;
using UI;

public class CGLogic : MonoBehaviour 
{
	public Camera camera1;
	public Camera camera2;
	public Camera cameraclear;
	public GameObject ButtonData;

	void Start () 
	{
        // When CheckOneTo returns true, every stored preference is wiped, so both flags below read
        // as unset and the cutscene plays.
        if (ResourceManager.CheckOneTo())
        {
            PlayerPrefs.DeleteAll();
        }
        
		int cg_flag = PlayerPrefs.GetInt ("cg_flag", -1);
		if (cg_flag != -1) 
		{
			camera1.gameObject.SetActive (false);
			camera2.gameObject.SetActive (false);
			cameraclear.gameObject.SetActive (false);
			CGExit();

			gameObject.SetActive(false);
		} 
		else 
		{
			camera1.gameObject.SetActive (true);
			camera2.gameObject.SetActive (true);
			cameraclear.gameObject.SetActive (true);
			gameObject.SetActive (true);
		
		}
		// The flag is written after the check, so only a first launch, or one after a wipe, shows
		// the cutscene.
		PlayerPrefs.SetInt ("cg_flag", 1);

		
	}

	public void ToNewTask()
	{
		gameObject.SetActive(false);
		ButtonData.SetActive (false);
		camera1.gameObject.SetActive (false);
		camera2.gameObject.SetActive (false);
		cameraclear.gameObject.SetActive (false);
		
		// Set before loading so a later CGExit will not start the tutorial again.
		PlayerPrefs.SetInt ("NewTaskStage_flag", 1);
		
		//start new task......	
		GameDB.instance.ForceAwake ();
		DDGameDataParser.instance.ForceAwake ();
		
		//初始化战斗需要数据
		DDGame.instance.LoadSystemParam ();
		
		
		//load效果池
		DDEffectPool.GetEffectPool ();
		
		//加载一个角色
		PlayerModel pm = new PlayerModel();
		pm.PID = 11004;
		pm.prefab = "prefabs/DynamicLoad/character/base/Knight_Basic02";
		pm.Level = 20;
		
		pm.WeaponID = 21401;
		pm.HeadID = 21201;
		pm.BodyID = 21301;
		// The same sequence repeats for each of the three characters: fill a PlayerModel, load it,
		// set its base stats and call UpdateStateSkill. The third character skips setBattleShader
		// and gets its magnetic, shield and speedpotion values after UpdateStateSkill.
		DDPlayerCharacter player = DDPlayer.instance.LoadPlayerData(pm.PID , pm , 0);
		DDPlayerShader.self.setBattleShader(player.gameObject);
		player.m_CharacterInfo.originalStats.SetStat(DDSTAT_.Hp, 3000);
		player.m_CharacterInfo.originalStats.SetStat(DDSTAT_.MeleeAttack, 1000);
		player.m_CharacterInfo.originalStats.SetStat(DDSTAT_.SkillAttack, 2000);
		player.m_CharacterInfo.originalStats.SetStat(DDSTAT_.Critical, 1);
		player.m_CharacterInfo.originalStats.SetStat(DDSTAT_.Fatal, 1);
		player.m_CharacterInfo.originalStats.SetStat(DDSTAT_.MagnetRange, 400);	
		DDGameDataParser.instance.UpdateStateSkill (player, (int)pm.PID, pm.Level, 2000);
		
		pm = new PlayerModel();
		pm.PID = 11006;
		pm.prefab = "prefabs/DynamicLoad/character/base/Thief_Basic02";
		pm.Level = 20;
		
		pm.WeaponID = 21701;
		pm.HeadID = 21501;
		pm.BodyID = 21601;
		player = DDPlayer.instance.LoadPlayerData(pm.PID , pm , 0);
		DDPlayerShader.self.setBattleShader(player.gameObject);
		player.m_CharacterInfo.originalStats.SetStat(DDSTAT_.Hp, 3000);
		player.m_CharacterInfo.originalStats.SetStat(DDSTAT_.MeleeAttack, 1);
		player.m_CharacterInfo.originalStats.SetStat(DDSTAT_.SkillAttack, 1);
		player.m_CharacterInfo.originalStats.SetStat(DDSTAT_.Critical, 1);
		player.m_CharacterInfo.originalStats.SetStat(DDSTAT_.Fatal, 1);
		player.m_CharacterInfo.originalStats.SetStat(DDSTAT_.MagnetRange, 400);
		DDGameDataParser.instance.UpdateStateSkill (player, (int)pm.PID, pm.Level, 2000);
		
		pm = new PlayerModel();
		pm.PID = 11005;
		pm.prefab = "prefabs/DynamicLoad/character/base/Archer_Basic02";
		pm.Level = 20;
		
		pm.WeaponID = 24750;
		pm.HeadID = 24600;
		pm.BodyID = 24650;
		player = DDPlayer.instance.LoadPlayerData(pm.PID , pm , 0);
		player.m_CharacterInfo.originalStats.SetStat(DDSTAT_.Hp, 3000);
		player.m_CharacterInfo.originalStats.SetStat(DDSTAT_.MeleeAttack, 1);
		player.m_CharacterInfo.originalStats.SetStat(DDSTAT_.SkillAttack, 1);
		player.m_CharacterInfo.originalStats.SetStat(DDSTAT_.Critical, 1);
		player.m_CharacterInfo.originalStats.SetStat(DDSTAT_.Fatal, 1);
		player.m_CharacterInfo.originalStats.SetStat(DDSTAT_.MagnetRange, 400);
		DDGameDataParser.instance.UpdateStateSkill (player, (int)pm.PID, pm.Level, 2000);
		player.m_CharacterInfo.originalStats.SetStat(DDSTAT_.magnetic, 10);
		player.m_CharacterInfo.originalStats.SetStat(DDSTAT_.shield, 10);
		player.m_CharacterInfo.originalStats.SetStat(DDSTAT_.speedpotion, 2);
		
		
	}

	void startTutorial()//startgame
	{
		// The start screen root is removed before loading, and the effect pool is reset only if it
		// already exists.
		Destroy (GameObject.Find ("StartRoot"));
		
		if( DDEffectPool.isCreate == true )
		{
			DDEffectPool.GetEffectPool().SceneChange();
		}
		DDGame.m_strLoadLevelName = "Tutorial";
		LoadingScene.st_strpreLevelName = Application.loadedLevelName;
		// ToNewTask is handed to LoadingScene as its LoadingStart callback, which ties the
		// character setup to this load.
		LoadingScene.LoadingStart = ToNewTask;
		Application.LoadLevelAdditive("LoadScene");
	}
	// Update is called once per frame
	void Update () 
	{
	
		
	}

	public void CGExit()
	{
		Debug.Log("333333333333333333333333333333333333333333333"+PlayerPrefs.GetInt ("NewTaskStage_flag"));
		
		int value = PlayerPrefs.GetInt ("NewTaskStage_flag", 0);
		if (value == 0)
		{			
			startTutorial();
		}
	}
	
	/// <summary>
	/// Exposed to Lua as a C function; it loads the cg scene asynchronously and returns 0, the
	/// number of results given back to Lua.
	/// </summary>
	[AOT.MonoPInvokeCallback(typeof(Game.lua.lua_CFunction))]
	public static int CGExit2(System.IntPtr L)
	{
		Application.LoadLevelAsync ("cg");
		
		return 0;
	}
}
