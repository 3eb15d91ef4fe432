/*
 * Runs the in-game tutorial as a chain of sequence objects and fades the screen out when it ends.
 * StartTutorial has each TS_ field register itself through InitSequence in a fixed order, then
 * NextSequence starts the first entry. Each sequence runs its Flow coroutine on this manager and
 * calls EndSequence at its end, which advances the shared index and starts the next sequence.
 * Update watches swipes while m_TutorialStep is 2 and clears m_Isforce, the flag TS_02 waits on.
 * EndTutorial starts a one-time 2 s fade to white.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TutorialManager : MonoSingleton<TutorialManager>
{
	public GameObject			m_TagUI;
	public GameObject			m_HPBarUI;
	public GameObject			m_PartyUI;
	public GameObject			m_TagEnableUI;
	public GameObject			m_HandDrag;
	public GameObject[]			m_HandMove;
	public GameObject			m_Shadow;
	public GameObject			m_DragSkillUI;
	public GameObject			m_DragTagUI;
	public GameObject			m_DragSkillUI2;
	public GameObject			m_DragTagUI2;
	public bool					newTaskItem;
	public Monster				m_TutorialTargetMonster;
	public GameObject			m_SkillIcon_1;
	public GameObject			m_SkillIcon_2;
	/// <summary>
	/// Set to 2 by TS_02; Update only reacts to input while it is 2.
	/// </summary>
	public int					m_TutorialStep;
	/// <summary>
	/// Picks the swipe direction Update accepts: 0 for rightward, 1 for leftward.
	/// </summary>
	public int					m_TutorialStep_Son;
	/// <summary>
	/// Pointer position of the last press or release; swipes are measured from it.
	/// </summary>
	private Vector2				currentPos;
	public DDLevelBatch[]		m_ForwardLevelBatch;
	public bool					m_bTutorialMonsterItemDrop;
	public bool					testDebug;
	public GameObject			obstaclePrefab;
	public GameObject			monsterPrefab;
	private bool				m_bEndTutorial;
	public Camera				m_ShadowCam;
	public UISprite				m_ShadowSprite;
	[System.NonSerialized]
	public bool					m_bTutorialFinalFlag;
	public bool					m_bTutorialLastBoss;
	public bool					m_bTagEnable = true;
	/// <summary>
	/// Set true by TS_02 before each guided swipe and false by Update once the swipe matches; TS_02
	/// waits while it stays true.
	/// </summary>
	public bool					m_Isforce = true;
	public bool					m_IsInitMonster = true;

	/// <summary>
	/// Filled in registration order by RegisterSequence, which is also the play order;
	/// m_iSequenceIndex is the entry now playing, -1 before the first.
	/// </summary>
	private List<TutorialSequence>	m_Sequence_List = new List<TutorialSequence>();
	private int					m_iSequenceIndex = -1;

	public bool					m_bTutorialUseWeaponSkill = true;

	public TS_01_TutorialStart		m_TS_01_TutorialStart = new TS_01_TutorialStart();
	public TS_02_ChangeDirection	m_TS_02_ChangeDirection = new TS_02_ChangeDirection();
	public TS_03_Attack				m_TS_03_Attack = new TS_03_Attack();
	public TS_05_ItemHeal			m_TS_05_ItemHeal = new TS_05_ItemHeal();
	public TS_06_ItemShield			m_TS_06_ItemShiled = new TS_06_ItemShield();
	public TS_07_ItemDash			m_TS_07_ItemDash = new TS_07_ItemDash();
	public TS_08_ItemMagnet			m_TS_08_ItemMagnet = new TS_08_ItemMagnet();
	public TS_09_Target				m_TS_09_Target = new TS_09_Target();
	public TS_10_UseWeaponSkill		m_TS_10_UseWeaponSkill = new TS_10_UseWeaponSkill();
	public TS_11_TargetDown			m_TS_11_TargetDown = new TS_11_TargetDown();
	public TS_12_Bridge				m_TS_12_Bridge = new TS_12_Bridge();
	public TS_13_SideJump			m_TS_13_SideJump = new TS_13_SideJump();
	public TS_14_TagThief			m_TS_14_TagThief = new TS_14_TagThief();
	public TS_15_DoubleJump			m_TS_15_DoubleJump = new TS_15_DoubleJump();
	public TS_16_TagElf				m_TS_16_TagElf = new TS_16_TagElf();
	public TS_17_Lucia				m_TS_17_Lucia = new TS_17_Lucia();
	public TS_18_Helical			m_TS_18_Helical = new TS_18_Helical();
	public TS_19_Boss				m_TS_19_Boss = new TS_19_Boss();

	/// <summary>
	/// Transparent white; the end fade lerps from this to opaque white.
	/// </summary>
	private Color				m_ShadowStartColor = new Color( 1f, 1f, 1f, 0f );

	public void ShadowOn()
	{
		m_Shadow.gameObject.SetActive( true );
	}

	public void ShadowOff()
	{
		m_Shadow.gameObject.SetActive( false );
	}

	protected override void Awake()
	{
		base.Awake();
	}

	public void Update()
	{
		if( m_TutorialStep == 2 )
		{
			if( m_TutorialStep_Son == 0 )
			{
				if( Input.GetMouseButtonDown(0) == true )
				{
					currentPos = Input.mousePosition;
					// StatePC_Foward.activeInput follows the press: true from press until release.
					StatePC_Foward.activeInput = true;
				}

				if( Input.GetMouseButton(0) == true )
				{
					float fAngle = CalculateAngle.GetAngle( currentPos, Input.mousePosition );
					// A swipe counts once the held pointer is more than 20 pixels right of the
					// press point with GetAngle between -45 and 45; e.g. a press at x 100 dragged
					// to x 125 gives 25 > 20.
					if( Input.mousePosition.x - currentPos.x > 20f && fAngle < 45f && fAngle > -45f )
					{
						m_Isforce = false;
					}
				}

				if( Input.GetMouseButtonUp(0) == true )
				{
					currentPos = Input.mousePosition;
					StatePC_Foward.activeInput = false;
				}
			}
			else if( m_TutorialStep_Son == 1 )
			{
				if( Input.GetMouseButtonDown(0) == true )
				{
					currentPos = Input.mousePosition;
					StatePC_Foward.activeInput = true;
				}

				if( Input.GetMouseButton(0) == true )
				{
					float fAngle = CalculateAngle.GetAngle( currentPos, Input.mousePosition );
					// Mirror of the rightward case: the pointer must be more than 20 pixels left
					// of the press point, so x 100 dragged to x 75 gives -25 < -20.
					if( Input.mousePosition.x - currentPos.x < -20f && fAngle < 45f && fAngle > -45f )
					{
						m_Isforce = false;
					}
				}

				if( Input.GetMouseButtonUp(0) == true )
				{
					currentPos = Input.mousePosition;
					StatePC_Foward.activeInput = false;
				}
			}
		}
	}

	public void StartTutorial()
	{
		InitTutorialManager();

		// With no registered sequence the index is left as it is and nothing plays.
		if( m_Sequence_List.Count == 0 )
		{
			return;
		}

		// Reset to -1 so the increment in NextSequence lands on index 0.
		m_iSequenceIndex = -1;
		NextSequence();
	}

	public void RegisterSequence( TutorialSequence sq )
	{
		m_Sequence_List.Add( sq );
	}

	private void InitSequances()
	{
		m_TS_01_TutorialStart.InitSequence( this );
		m_TS_02_ChangeDirection.InitSequence( this );
		m_TS_03_Attack.InitSequence( this );
		m_TS_05_ItemHeal.InitSequence( this );
		m_TS_06_ItemShiled.InitSequence( this );
		m_TS_07_ItemDash.InitSequence( this );
		m_TS_08_ItemMagnet.InitSequence( this );

		// TS_01 to TS_08 and TS_19 register in every case, the middle steps only when testDebug is
		// false, so in test mode TS_08 is followed directly by the boss step.
		if( false == testDebug )
		{
			m_TS_09_Target.InitSequence( this );
			m_TS_10_UseWeaponSkill.InitSequence( this );
			m_TS_11_TargetDown.InitSequence( this );
			m_TS_12_Bridge.InitSequence( this );
			m_TS_13_SideJump.InitSequence( this );
			m_TS_14_TagThief.InitSequence( this );
			m_TS_15_DoubleJump.InitSequence( this );
			m_TS_16_TagElf.InitSequence( this );
			m_TS_17_Lucia.InitSequence( this );
			m_TS_18_Helical.InitSequence( this );
		}

		m_TS_19_Boss.InitSequence( this );
	}

	private void InitTutorialManager()
	{
		InitSequances();
	}

	public void NextSequence()
	{
		++m_iSequenceIndex;

		// Past the last entry it just returns, so the final sequence's EndSequence ends the chain
		// with nothing further played.
		if( m_iSequenceIndex >= m_Sequence_List.Count )
		{
			return;
		}

		m_Sequence_List[m_iSequenceIndex].PlaySequance();
	}

	public bool endTutorial
	{
		get
		{
			return m_bEndTutorial;
		}
	}

	public void EndTutorial()
	{
		// The flag makes the fade start at most once, however many times this is called.
		if( m_bEndTutorial == true )
		{
			return;
		}

		m_bEndTutorial = true;
		NextScene();
	}

	public void runAfterMessageEndTutorial()
	{
		if( MonoSingleton<DDGameConfig>.instance.m_bFullAssetMode == true )
		{
			PlayerPrefs.SetInt( "FullAssetMode_PlayTutorial", 1 );
		}

		// The effect pool is told about the scene change only if it has been created.
		if( DDEffectPool.isCreate == true )
		{
			DDEffectPool.GetEffectPool().SceneChange();
		}

		// bDownloaded is true here, so only the else branch runs and the "game" level loads
		// directly after the players are removed and DDGame's object is destroyed.
		bool bDownloaded = true;

		MonoSingleton<DDPlayer>.instance.RemoveAllPlayer();
		Object.Destroy( MonoSingleton<DDGame>.instance.gameObject );
		LoadingScene.st_bAllDestroy = true;

		if( false == bDownloaded )
		{
			if( MonoSingleton<DDGameConfig>.instance.m_bFullAssetMode == true )
			{
				LoadingScene.st_strLoadLevelName = "game";
				DDGame.m_strLoadLevelName = "game";
				LoadingScene.st_strpreLevelName = Application.loadedLevelName;
				Application.LoadLevel( "LoadScene" );
			}

			Application.LoadLevel( "DownloadAssetBundle" );
		}
		else
		{
			Application.LoadLevel( "game" );
		}
	}

	/// <summary>
	/// Depth-first, pre-order search by name that checks root itself first; returns the first
	/// match, or null when root is null or nothing matches.
	/// </summary>
	public static GameObject GetChild( GameObject root, string childName )
	{
		if( root == null )
		{
			return null;
		}

		if( root.name == childName )
		{
			return root;
		}

		for( int i = 0; i < root.transform.childCount; ++i )
		{
			Transform child = root.transform.GetChild( i );
			GameObject found = GetChild( child.gameObject, childName );
			if( null != found )
			{
				return found;
			}
		}

		return null;
	}

	/// <summary>
	/// Same teardown as runAfterMessageEndTutorial, plus destroying the object found by the name
	/// MainBattleObject and forcing a garbage collection after the load call.
	/// </summary>
	private IEnumerator AfterMessageEndTutorial()
	{
		if( MonoSingleton<DDGameConfig>.instance.m_bFullAssetMode == true )
		{
			PlayerPrefs.SetInt( "FullAssetMode_PlayTutorial", 1 );
		}

		if( DDEffectPool.isCreate == true )
		{
			DDEffectPool.GetEffectPool().SceneChange();
		}

		bool bDownloaded = true;

		MonoSingleton<DDPlayer>.instance.RemoveAllPlayer();
		Object.Destroy( MonoSingleton<DDGame>.instance.gameObject );
		LoadingScene.st_bAllDestroy = true;

		GameObject TutorialObj = GameObject.Find( "MainBattleObject" );
		Object.Destroy( TutorialObj );

		if( false == bDownloaded )
		{
			if( MonoSingleton<DDGameConfig>.instance.m_bFullAssetMode == true )
			{
				LoadingScene.st_strLoadLevelName = "game";
				DDGame.m_strLoadLevelName = "game";
				LoadingScene.st_strpreLevelName = Application.loadedLevelName;
				Application.LoadLevel( "LoadScene" );
				// Leaves the coroutine before the GC call on this path.
				yield break;
			}

			Application.LoadLevel( "DownloadAssetBundle" );
		}
		else
		{
			Application.LoadLevel( "game" );
		}

		System.GC.Collect();
	}

	public void NextScene()
	{
		StartCoroutine( _EndTutorial() );
	}

	private IEnumerator _EndTutorial()
	{
		// Fades the shadow sprite from transparent to opaque white over 2 s, then shows its Label
		// child.
		m_ShadowCam.enabled = true;
		m_ShadowSprite.enabled = true;
		m_ShadowSprite.color = m_ShadowStartColor;

		float fTime = 0f;
		while( fTime <= 2f )
		{
			// Unscaled time keeps the fade running even while Time.timeScale is 0, as TS_02 sets
			// it; e.g. after 1 s fT is 0.5 and the alpha is halfway.
			fTime += Time.unscaledDeltaTime;
			float fT = fTime / 2f;
			m_ShadowSprite.color = Color.Lerp( m_ShadowStartColor, Color.white, fT );
			yield return null;
		}

		// The loop ends with fTime just over 2, so the exact final color is set here.
		m_ShadowSprite.color = Color.white;

		// The sprite needs a descendant named Label; otherwise GetChild returns null and the next
		// line throws.
		GameObject tLabel = GetChild( m_ShadowSprite.gameObject, "Label" );
		tLabel.active = true;
	}
}

/// <summary>
/// One dialog line as set in the inspector: text and font size for the balloon, an emotion, and
/// whether it advances by itself after m_fTextUpdateTime seconds or waits for a tap.
/// </summary>
[System.Serializable]
public class NPCDialogControl
{
	public NPCEmotionType emotionType;
	public bool					m_bAutoDialog;
	public string				m_strText = "대화내용";
	public float				m_fTextUpdateTime = 1;
	public int					m_iFontSize = 40;
}

/// <summary>
/// Base of every tutorial step: InitSequence stores the manager and registers the step,
/// PlaySequance starts Flow with the step's own dialog array, and EndSequence moves the manager on;
/// PlaySequance uses the stored manager, so InitSequence must run first.
/// </summary>
[System.Serializable]
public abstract class TutorialSequence
{
	private TutorialManager			m_Manager;
	
	private bool				m_bUseShadow = false;
	
	public NPCDialogControl[]			m_Dialog_Arr;

	public abstract IEnumerator Flow( NPCDialogControl[] dialog_Arr );
	
	public virtual void InitSequence( TutorialManager manager )
	{
		m_Manager = manager;
		m_Manager.RegisterSequence( this );
	}
	
	public void PlaySequance()
	{
		if( m_bUseShadow == true )
		{
			MonoSingleton<TutorialManager>.instance.ShadowOn();
		}
		
		// The coroutine runs on the manager's MonoBehaviour, as this class is not a component and
		// cannot start one itself.
		m_Manager.StartCoroutine(Flow( m_Dialog_Arr ) );
	}
	
	public virtual bool CheckCompleteCondition()
	{
		return true;
	}
	
	public virtual void EndSequence()
	{
		if( m_bUseShadow == true )
		{
			MonoSingleton<TutorialManager>.instance.ShadowOff();
		}
		
		// Starts the next registered sequence, which runs up to its first yield before this call
		// returns.
		MonoSingleton<TutorialManager>.instance.NextSequence();
	}

	/// <summary>
	/// Plays the dialog lines as TS_01 does: each line shows in NPCDialog's balloon with its emotion and waits its
	/// time (auto) or a tap, after which the balloon hides for 1 s.
	/// </summary>
	protected IEnumerator PlayDialog( NPCDialogControl[] dialog_Arr )
	{
		for( int i = 0; i < dialog_Arr.Length; ++i )
		{
			MonoSingleton<NPCDialog>.instance.DialogOn();
			MonoSingleton<NPCDialog>.instance.BalloonText( dialog_Arr[i].m_strText, dialog_Arr[i].m_iFontSize );
			MonoSingleton<NPCDialog>.instance.EmotionOn( dialog_Arr[i].emotionType );
			if( dialog_Arr[i].m_bAutoDialog == true )
			{
				yield return new WaitForSeconds( dialog_Arr[i].m_fTextUpdateTime );
			}
			else
			{
				yield return new WaitForSeconds( 0.3f );
				// Polled each frame after the 0.3 s pause; auto lines leave the balloon showing
				// and skip the 1 s pause.
				while( false == Input.GetMouseButtonDown(0) )
				{
					yield return null;
				}
				MonoSingleton<NPCDialog>.instance.DialogOff();
				yield return new WaitForSeconds( 1 );
			}
		}
	}
}

[System.Serializable]
public class TS_01_TutorialStart : TutorialSequence
{
	/// <summary>
	/// Seconds the opening run plays with input off before the first dialog line.
	/// </summary>
	public float		m_fSleepTime = 5f;

	public override IEnumerator Flow( NPCDialogControl[] dialog_Arr )
	{
		BehaviorStatisticsManager.GetInstance ().AddEvent ("进入教程", "进入教程");
		BehaviorStatisticsManager.GetInstance ().TDOnEvent ("引导");

		// Tag, the skill gauge, the target icon and sideways movement are turned off and input is
		// blocked while the character runs forward; input and sideways movement return after the
		// dialog, tag does not in this flow.
		DDPartySystem.system.tagEnable = false;
		
		// 게이트로 다가가면서 결합중 화면 구현
		MonoSingleton<UI_SkillGage>.instance.gameObject.SetActive( false );
		MonoSingleton<UI_TargetMonsterIcon>.instance.gameObject.SetActive( false );
		MonoSingleton<UI_TargetMonsterIcon>.instance.m_CollectPivot.gameObject.SetActive( false );
		DDPartySystem.system.m_State_Foward.m_fSpeedScale = 1f;
		DDPartySystem.system.activeCharacter.animation.CrossFade( "Foward_Run", 0.2f );
		DDPartySystem.system.bFowardXMoveAvailable = false;
		
		MonoSingleton<DDGameManager>.instance.m_bInput = false;
		
		yield return new WaitForSeconds( m_fSleepTime );
		
		MonoSingleton<TutorialManager>.instance.ShadowOn();

		// One talk sprite name per line, indexed by i, so dialog_Arr may hold at most three
		// entries.
		string[] tkHead = new string[] { "tx_kelin", "tx_yase", "tx_kelin" }; // 4.25 중화번체 번역 글씨 구분.

		for( int i = 0; i < dialog_Arr.Length; ++i )
		{
			MonoSingleton<NPCDialog>.instance.DialogOn();
			MonoSingleton<NPCDialog>.instance.m_TalkSprite.spriteName = tkHead[i]; // 4.25 중화번체 번역 글씨 구분.

			MonoSingleton<NPCDialog>.instance.BalloonText( dialog_Arr[i].m_strText,
			                                               dialog_Arr[i].m_iFontSize );
			
			MonoSingleton<NPCDialog>.instance.EmotionOn( dialog_Arr[i].emotionType );
			
			if( dialog_Arr[i].m_bAutoDialog == true )
			{
				yield return new WaitForSeconds( dialog_Arr[i].m_fTextUpdateTime );
			}
			else
			{
				yield return new WaitForSeconds( 0.3f );
				
				bool bMouseButtonDown = Input.GetMouseButtonDown(0);
				
				while( false == bMouseButtonDown )
				{
					yield return null;
					bMouseButtonDown = Input.GetMouseButtonDown(0);
				}
				MonoSingleton<NPCDialog>.instance.DialogOff();
				yield return new WaitForSeconds( 1 );
			}
		}
		
		MonoSingleton<TutorialManager>.instance.ShadowOff();
		MonoSingleton<DDGameManager>.instance.m_bInput = true;
		DDPartySystem.system.bFowardXMoveAvailable = true;
		Debug.Log("跳转到下一个教学步骤!");

		EndSequence();
	}

	public override bool CheckCompleteCondition()
	{
		// True only on the frame the mouse button goes down.
		if( Input.GetMouseButtonDown(0) == true )
		{
			return true;
		}
		
		return false;
	}

	public override void EndSequence()
	{
		base.EndSequence();
	}
}



[System.Serializable]
public class TS_02_ChangeDirection : TutorialSequence
{
	public override IEnumerator Flow( NPCDialogControl[] dialog_Arr )
	{
		// Step 2 makes Update start checking swipes.
		MonoSingleton<TutorialManager>.instance.m_TutorialStep = 2;
		
		MonoSingleton<DDGameManager>.instance.m_bInput = false;
		
		for( int i = 0; i < dialog_Arr.Length; ++i )
		{
			MonoSingleton<NPCDialog>.instance.BalloonText( dialog_Arr[i].m_strText,
			                                               dialog_Arr[i].m_iFontSize );
			
			MonoSingleton<NPCDialog>.instance.EmotionOn( dialog_Arr[i].emotionType );
			
			if( dialog_Arr[i].m_bAutoDialog == true )
			{
				yield return new WaitForSeconds( dialog_Arr[i].m_fTextUpdateTime );
			}
			else
			{
				yield return new WaitForSeconds( 0.3f );
				
				bool bMouseButtonDown = Input.GetMouseButtonDown(0);
				
				while( false == bMouseButtonDown )
				{
					yield return null;
					bMouseButtonDown = Input.GetMouseButtonDown(0);
				}
				
				yield return new WaitForSeconds( 0.2f );
			}
		}

		MonoSingleton<NPCDialog>.instance.DialogOff();
		
		yield return new WaitForSeconds( 1 );
		
		MonoSingleton<DDGameManager>.instance.m_bInput = true;

	
		// 좌우 다그닥 가이드
		
		for( int i = 0; i < 2; ++i )
		{
			MonoSingleton<TutorialManager>.instance.m_Isforce = true;
			MonoSingleton<TutorialManager>.instance.m_TutorialStep_Son = i;

			// 좌우 가이드.
			MonoSingleton<UserInputGuide>.instance.m_LeftMoveGuide[i].gameObject.SetActive(true);
			
			// The obstacle is spawned under the party at local z 3.5, then unparented after 0.01 s
			// so it stays in the world where it was placed.
			GameObject obstacle = (GameObject)GameObject.Instantiate( MonoSingleton<TutorialManager>.instance.obstaclePrefab );
			DDObject newDDObj = obstacle.GetComponent<DDObject>();
			newDDObj.InitObject();
			obstacle.transform.parent = MonoSingleton<DDGameManager>.instance.m_Party.transform;
			obstacle.transform.localPosition = new Vector3(0,0,3.5f);
			yield return new WaitForSeconds(0.01f);
			obstacle.transform.parent = null;
			Debug.Log("在这里实例化障碍物");
			// TimeController's control is turned off before time freezes at 0, and both are
			// restored after the swipe; the 0.01 s wait above runs before the freeze, as a scaled
			// wait would not finish at timeScale 0.
			TimeController.GetController().controlTimeScale = false;
			Time.timeScale = 0f;
			
			StatePC_Foward.activeInput = true;
			// 방향 변경 화살표.
			MonoSingleton<TutorialManager>.instance.StartCoroutine( MonoSingleton<TutorialManager>.instance.m_HandMove[i].animation.Play( "MoveArrow", false ) );
			
			
			// Frame-by-frame polling still advances at timeScale 0, so this wait ends as soon as
			// Update clears m_Isforce.
			while( true == MonoSingleton<TutorialManager>.instance.m_Isforce )
			{
				yield return null;
			}
			
			MonoSingleton<UserInputGuide>.instance.m_LeftMoveGuide[i].gameObject.SetActive(false);
			Time.timeScale = 1f;
			TimeController.GetController().controlTimeScale = true;
			yield return new WaitForSeconds(1f);
		}
		
		MonoSingleton<NPCDialog>.instance.DialogOff();


		// The next sequence starts inside EndSequence, so the events below are logged after it has
		// run to its first yield.
		EndSequence();
		BehaviorStatisticsManager.GetInstance().AddEvent ("新手关移动操作", "新手关移动操作");
		BehaviorStatisticsManager.GetInstance().TDOnEvent ("引导");

	}
}
