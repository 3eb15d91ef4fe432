/*
 * Holds battle state in one lazily created GameManager: score, combo, hits, clear time, item
 * counts and the star criteria for a stage. StartBattle records the stage, clears the monster,
 * item and trap lists, and loads LoadScene additively. During play, AddIntegration, AddKill,
 * AddHit and AddItemNum update the counters. BattleSucced or BattleOver reports results to Lua,
 * and BattleOver also resets the state. A stage ID of 136 or higher changes the score label and
 * which Lua functions are called.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;
using Game;
using UI;

/// <summary>
/// Data for loading a character; CGLogic fills PID, prefab, Level and equipment IDs before calling
/// LoadPlayerData.
/// </summary>
public class PlayerModel
{
	public int HP;
	public int Attack;
	public CHR_INFO chr_list;//角色
	public uint PID;
	
	public byte pet_cnt;
	public NPC_INFO pet_list;
	//-------------
	public string prefab;
	public int Level;
	
	public int WeaponID;
	
	public int HeadID;
	
	public int BodyID;
	
	public int skillid;
	
	public string[] strAnotherEquipPrefab=new string[3];
}


/// <summary>
/// One star criterion: its kind, its target num and, for item criteria, an index into ItemNum.
/// </summary>
public class StarStage
{
	
	public enum StarType
	{
		score,
		combo,
		hitless,
		cleartime,
		item
	}
	
	public StarType stype;
	public ObscuredInt num;
	public ObscuredInt itemId;
}

public class GameManager 
{
	
	
	private static GameManager _Instance;
	 
	public enum ItemType
	{
		COIN_=0,
		HEALPOTION_,
		SPEEDPOTION_,
		SHIELDITEM_,
		MAGNETITEM_,
		ITEMMAX
	}
	
	public ObscuredInt OldBattleId=0;
	
	private ObscuredInt m_Integration=0;
	public ObscuredInt MaxCombo=0;
	public ObscuredInt Combo=0;
	public ObscuredInt MaxHitless=0;
	public ObscuredFloat cleartime=0;
	private ObscuredFloat m_StartTime=0;
	
	/// <summary>
	/// Indexed by ItemType cast to int; ITEMMAX only sizes the array, giving five slots.
	/// </summary>
	public ObscuredInt[] ItemNum = new ObscuredInt[(int)ItemType.ITEMMAX];
	
	public List<StarStage> StarNum=new List<StarStage>();
	/// <summary>
	/// BattleSucced sets slot 0, GetNowStartAmount sets later slots, and slots 1 and 2 are reported
	/// to Lua.
	/// </summary>
	public bool[] TaskCompletion=new bool[3];
	
	public ObscuredInt MaxIntegration=123123; 
	
	public bool IsNewTask_AddRole;
	
	public bool isUIExitBattleGame;
	
	public bool isBattleSucced=false;
	
	public ObscuredInt SpeedNum=0;
	
	public ObscuredInt CaseNum=4;
	
	public BattleSpeed speedManager;
	
	public static GameManager getInstance()
	{
		if(_Instance == null)
		{
			_Instance = new GameManager();
		}
			
		return _Instance;
	}
	
	public void InitBattleStartData()
	{
		isBattleSucced=false;
		CaseNum=4;
		isUIExitBattleGame=false;
		NewDDGameManager.instance.SetStartAmount(0);
		
		m_Integration = 0;
		MaxCombo = 0;
		Combo = 0;
		MaxHitless=0;
		cleartime =0;
		
		StarNum.Clear();
		for(int i=0;i<ItemNum.Length;i++)
		{
			ItemNum[i]=0;
		}
		for(int i=0;i<TaskCompletion.Length;i++)
		{
			TaskCompletion[i]=false;
		}
		
		// Stages at or above 136 show only the score; lower stages show the score over
		// MaxIntegration, such as 0/500.
		if (DDGame.instance.m_iStageID >= 136) 
		{
			NewDDGameManager.instance.IntegrationLabel.text = string.Empty + m_Integration;
		} 
		else 
		{
			NewDDGameManager.instance.IntegrationLabel.text = m_Integration + "/" + MaxIntegration;                            
		}	

	}
	
	public void AddStartType(string type)
	{	
		// Entries look like name_number. For example, score_500 sets MaxIntegration and a score
		// target of 500, and item_2_3 needs three of item index 2.
		string[] str=type.Split('_');
		if(str.Length>=2)
		{
			StarStage stage=new StarStage();
			switch(str[0])
			{
			case "item":
				int itemIndex=int.Parse(str[1]);
				int itemNum=int.Parse(str[2]);
				stage.itemId=itemIndex;
				stage.num=itemNum;
				stage.stype=StarStage.StarType.item;
				break;
			default:
				// An unrecognised name still adds a criterion with the default StarType, score,
				// and the parsed number.
				int simpleNum=int.Parse(str[1]);
				if(str[0]=="score")
				{
					stage.stype=StarStage.StarType.score;
					MaxIntegration=simpleNum;
					AddIntegration(0);
				}
				else if(str[0]=="combo")
				{
					stage.stype=StarStage.StarType.combo;
				}
				else if(str[0]=="hitless")
				{
					stage.stype=StarStage.StarType.hitless;
				}
				else if(str[0]=="cleartime")
				{
					stage.stype=StarStage.StarType.cleartime;
				}
				stage.num=simpleNum;
				break;
			}
			StarNum.Add(stage);
		}
		else
		{
			CLogger.LogError("type error==>"+type);
		}
	}
	
	public int GetNowStartAmount()
	{
		
		// i counts from 1, so the first criterion marks TaskCompletion[1] when it earns a star.
		int i=0;
		int star=0 ;
		foreach(StarStage type in StarNum)
		{			
			i++;
			int starAmount=star;
			switch (type.stype) 
			{
			case StarStage.StarType.score:
				
				if(m_Integration>=type.num)
				{
					star++;
				}
				break;
			case StarStage.StarType.cleartime:
				// cleartime and hitless pass at or below their target, and the other kinds at or
				// above it; with a cleartime target of 60, a 45-second clear earns a star.
				if(cleartime<=type.num)
				{
					star++;
				}
				break;
			case StarStage.StarType.combo:
				if(MaxCombo>=type.num)
				{
					star++;
				}
				break;
			case StarStage.StarType.hitless:
				if(MaxHitless<=type.num)
				{
					star++;
				}
				break;
			case StarStage.StarType.item:
				for(int j=0;j<ItemNum.Length;j++)
				{
					int num=ItemNum[j];
					// A slot holding 0 never passes, even against a target of 0.
					if(num!=0&&type.itemId==j&&num>=type.num)
					{
						star++;
					}
				}
				break;
			}
			
			if(starAmount!=star)
			{
				TaskCompletion[i]=true;
			}
			
		}
		return star;
	}
	
	public void AddIntegration(int value)
	{
		// The total changes before the label check, so the score still counts when no label is
		// bound.
		m_Integration+=value;
		if (NewDDGameManager.instance.IntegrationLabel == null)
		{
			return;
		}
		
		if (DDGame.instance.m_iStageID >= 136) 
		{
			NewDDGameManager.instance.IntegrationLabel.text = string.Empty + m_Integration;
		} 
		else 
		{
			NewDDGameManager.instance.IntegrationLabel.text = m_Integration + "/" + MaxIntegration;                            
		}
	}
	
	public void AddItemNum(ItemType itemtype)
	{
		ItemNum[(int)itemtype]++;
	}
	
	public void AddKill()
	{
		Combo++;
		if(Combo>MaxCombo)
		{
			MaxCombo=Combo;
		}
	}
	
	public void AddHit()
	{
		// Each hit raises this count and breaks the combo; hitless criteria pass while the count
		// stays at or below the target.
		MaxHitless++;
		Combo=0;
	}
	
	public void LoadGameData()
	{
		//start new task......	
		GameDB.instance.ForceAwake();
		DDGameDataParser.instance.ForceAwake();
		SoundListener.instance.ImportBGM();
		SoundListener.instance.ChangeBGM(BGMLIST_.TITLE_);
		//load效果池
		DDEffectPool.GetEffectPool();
		
		//初始化战斗需要数据
		DDGame.instance.LoadSystemParam();
		DDGameDataParser.instance.ForceAwake();
	}
	
	public void NewTask_AddRole()
	{
		int stage_ = 13;
		// The preference stays -1 until the extra role is added on stage 5, so the role is added
		// at most once unless the preferences are cleared.
		int iTaskStep = PlayerPrefs.GetInt("tk_NewTaskStep_" + stage_ , -1);
		if( iTaskStep == -1 )
		{
			if( DDGame.instance.m_iStageID == 5 )
			{
				IsNewTask_AddRole=true;
				DDPlayerCharacter player = DDPlayer.instance.ToBattlePlayer(-1 , 11003);
				player.m_CharacterInfo.originalStats.SetStat(DDSTAT_.Hp, 3000);
				player.m_CharacterInfo.originalStats.SetStat(DDSTAT_.MeleeAttack, 1000);
				player.m_CharacterInfo.originalStats.SetStat(DDSTAT_.SkillAttack, 2000);
				player.m_CharacterInfo.originalStats.SetStat(DDSTAT_.Critical, 1);
				player.m_CharacterInfo.originalStats.SetStat(DDSTAT_.Fatal, 1);
				player.m_CharacterInfo.originalStats.SetStat(DDSTAT_.MagnetRange, 400);	
				DDPlayer.instance.LoadSkill(player, 40007);
				
				PlayerPrefs.SetInt("tk_NewTaskStep_" + stage_ , 0);
			}
		}
		
	}
	
	public void NewTask_RemoveRole()
	{
		// Only undoes a role added by NewTask_AddRole, so both battle endings call it without
		// checking.
		if(IsNewTask_AddRole)
		{
			IsNewTask_AddRole=false;
			DDPlayer.instance.UnBattlePlayer(11003);
		}
	}
	
	public void StartBattle(int num)
	{
		OldBattleId = num;
		DDPlayer .instance.StartBattleGame();
		DDGameDataParser.instance.RemoveUnUserPet();
		DDGameDataParser.instance.SetStageMonsterData(num);
		DDGame .instance.GameStart(DDGAMEMODE.STAGE_,num);
		m_StartTime = Time.time;
		NewTask_AddRole();
	
		if( DDEffectPool.isCreate == true )
		{
			DDEffectPool.GetEffectPool().SceneChange();
		}
	
		Monster.ActiveMonsterList.Clear();
		Baricate.activeBaricateList.Clear();
		DDItem.activeItemList.Clear();
		DDObject .baricateFallTriggerList.Clear();
		D_Trap.ClearTrapList();
	
		DDGame.m_strLoadLevelName = "MainGame";
		// LoadOK is the success callback that hides the main menu UI.
		LoadingScene.SuccedCallBack = this.LoadOK;

		Application.LoadLevelAdditive("LoadScene");
	
	}
	
	public void LoadOK()//主要考虑战斗后返回
	{
		GameInit.Self.HideMainMenuUI();
		
	}
	
	public void BattleSucced(bool win=true)
	{
		NewTask_RemoveRole();

		TaskCompletion[0]=true;
		// Gives seconds since StartBattle: a start at 100 and a finish at 145 gives 45.
		cleartime = Time.time - m_StartTime;
		int star=GetNowStartAmount();
		
		GameInit.Self.EndBattleGame();
		// Raised by one after counting, so two met criteria send 3 to Lua.
		star++;
		int ty=0;
		// Four values are pushed in order, star, score, then 0 or 1 for slots 1 and 2, which
		// matches the 4 passed to CallFunc.
		Game.LuaState.PushArg (star,ResourceManager.MainUIState.GetLuaState().L);
		Game.LuaState.PushArg((int)m_Integration,ResourceManager.MainUIState.GetLuaState().L);
		if(TaskCompletion[1])
		{
			Game.LuaState.PushArg (1,ResourceManager.MainUIState.GetLuaState().L);
		}
		else
		{
			Game.LuaState.PushArg (0,ResourceManager.MainUIState.GetLuaState().L);
		}
		
		if(TaskCompletion[2])
		{
			Game.LuaState.PushArg (1,ResourceManager.MainUIState.GetLuaState().L);
		}
		else
		{
			Game.LuaState.PushArg (0,ResourceManager.MainUIState.GetLuaState().L);
		}
		if (DDGame.instance.m_iStageID >= 136)
		{
			ty=1;
		}
		
		Game.LuaState.CallFunc("StoryMode_PassSuccess",ResourceManager.MainUIState.GetLuaState().L,4);
		
	}
	
	public void BattleOver()
	{
		NewTask_RemoveRole();
		int battleType=0;
		
		GameInit.Self.EndBattleGame();
		
		// isUIExitBattleGame chooses between the failure calls and a separate pair of Lua calls.
		// It is cleared afterwards, and the state is reset for the next battle.
		if (!isUIExitBattleGame)
		{
			if(DDGame.instance.m_iStageID>=136)
			{
				battleType=1;
				Game.LuaState.PushArg ((int)m_Integration,ResourceManager.MainUIState.GetLuaState().L);
				Game.LuaState.CallFunc ("StoryMode_EndlessModeFail",
				                      ResourceManager.MainUIState.GetLuaState().L,1);
			}
			else
			{
				Game.LuaState.CallFunc ("StoryMode_PassFail",
				                      ResourceManager.MainUIState.GetLuaState().L,0);
			}


		}
		else
		{
			if(DDGame.instance.m_iStageID>=136)
			{
				Game.LuaState.CallFunc("MainUI_ShowPlayer",ResourceManager.MainUIState.GetLuaState().L,0);
			}
			else
			{
				Game.LuaState.CallFunc("StoryMode_OnCloseStageFailPanel",ResourceManager.MainUIState.GetLuaState().L,0);
			}
		}
		
		
		isUIExitBattleGame=false;
		InitBattleStartData();
	}
	
	public void BattleReplay()
	{
		// Resets the state, ends the current battle and restarts the stage stored in OldBattleId.
		InitBattleStartData ();
		GameInit.Self.EndBattleGame();
		
		StartBattle(OldBattleId);
	}
}
