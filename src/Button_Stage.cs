/*
 * Stage start button: it receives its StageData from outside, and on a join click it checks the
 * party, plays the start sound and, one second later, starts the game in stage mode with that
 * stage's ID.
 */
using UnityEngine;

public class Button_Stage : Actor
{
	//--------------------------
	public UILabel  m_NameLabel;
	public UISprite m_ClearSprite;
	public UILabel  m_ClearTimeLabel;
	public UISprite m_GradeSprite;
	public UILabel  m_GradeLabel;
	public UISprite m_MainSprite;
	public UISprite m_JoinSprite;
	public UIButton m_JoinButton;
	public Collider m_JoinCollider;

	private StageData m_StageData;
	//--------------------------
	public ParticleSystem m_JoinParticle;
	public UISprite[] m_MonsterSpriteArray;
	//--------------------------
    private Color m_ActiveColor = new Color(1f, 1f, 1f, 1f);
	private Color m_DisableColor = new Color(0.5f,0.5f,0.5f,1f);

	private bool m_bClick;
	public AudioClip m_StartSnd;
	//-------------------------------------------------------------
	public void UpdateStageButton(StageData data)
	{
		m_StageData = data;
	}
	//-------------------------------------------------------------
	public void ClickJoinButton()
	{
		// Set once a start is queued and never cleared in this class, so later clicks on this
		// button do nothing.
		if(m_bClick) return;
		
		if(MonoSingleton<CharacterRoot>.instance.m_CharacterList[(int)RESERVED_CHAR_TYPE.TYPE_LEADER] == null)
		{
			CLogger.Speak("리더 캐릭터를 선택하지 않음");
			return;
		}
		// Slots 0 to 2 are checked: empty slots are skipped, but a filled slot without a weapon
		// cancels the start with no message.
		for(int i=0; i<3; i++)
		{
			if(MonoSingleton<CharacterRoot>.instance.m_CharacterList[i] == null) continue;
			if(MonoSingleton<CharacterRoot>.instance.m_CharacterList[i].m_EquipSystem.m_Weapon == null)
			{
				return;
			}
		}
		
		m_bClick =true;
		//EFFECT
		_StartEff();
		
		SoundListener.Play2D(m_StartSnd);
		// Invoke finds _Invoke by name, so renaming that method breaks the delayed start without a
		// compile error.
		Invoke("_Invoke", 1f);//DELAY SHOW
	}
	//-------------------------------------------------------------
	private void _StartEff()
	{
	}
	//-------------------------------------------------------------
	private void _Invoke()
	{
		// m_StageData is only set by UpdateStageButton, which must run before a click reaches
		// here.
		MonoSingleton<DDGame>.instance.GameStart(DDGAMEMODE.STAGE_, m_StageData.stageID);
	}
}
