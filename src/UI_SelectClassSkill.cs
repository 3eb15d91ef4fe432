/*
 * Skill window for one character: UpdateSkillWindow fills the header and skill buttons and picks a
 * skill to show, and UpdateSkillInfo works out the single action that skill allows (use, release,
 * learn with coin or cash, or none) and shows only that button. Action runs that action through
 * DDPlayer and then redraws everything from the player's new state. Opening hides the character
 * info and story panels if they were up, and Close brings them back refreshed.
 */
using UnityEngine;

public class UI_SelectClassSkill : MonoSingleton<UI_SelectClassSkill> 
{
	//------------------
	public UILabel  m_CharacterNameLabel;
	public UISprite m_CharacterIconSprite;
	public UILabel 	m_CharacterLevelLabel;
	private DDPlayerCharacter m_TargetPlayer;
	//------------------
	public UISprite m_SkillIconSprite;
	public UILabel 	m_SkillNameLabel;
	public UILabel 	m_SkillToolTipLabel;
	public UILabel 	m_SkillRequireLevel;

	public UISprite m_UseSkillButton;
	public UISprite m_ReleaseButton;
	public UISprite m_LearnCoinButton;
	public UILabel  m_LearnCoinLabel;
	public UISprite m_LearnCashButton;
	public UILabel  m_LearnCashLabel;

	private DDAbility        m_TargetAbility;
	private SkillButtonState m_ButtonState;
	//------------------
	private bool m_bFloatedCharacterInfo;
	//-------------------------------------------------------------
	public  UILabel m_Debug_InputSkillLabel; 
	//-------------------------------------------------------------
	public Button_Skill[] m_ButtonSkillList = new Button_Skill[8];
	//-------------------------------------------------------------
	public UISprite[] m_FuncButtonList = new UISprite[4];

	//-------------------------------------------------------------
	public void UpdateSkillWindow(DDPlayerCharacter player)
	{
		this.gameObject.SetActive(true);

		m_TargetPlayer = player;
		m_CharacterIconSprite.spriteName 	= player.m_CharacterInfo.iconPath;
		m_CharacterNameLabel.text       	= string.Format("{0} {1}", player.m_CharacterInfo.alias, player.m_CharacterInfo.name); 
		m_CharacterLevelLabel.text       	= string.Format("Lv. {0}", player.m_iLevel);

		// Each button needs a matching entry in player.m_ClassSkillList; after that, the shown
		// skill is chosen by 1-based step: the first active slot if set, else m_iClassSkillStep,
		// else the first skill, e.g. active slot 3 shows list index 2.
		for(int i=0; i<m_ButtonSkillList.Length; i++)
		{
			m_ButtonSkillList[i].UpdateSkillButton(player.m_ClassSkillList[i], player);
		}
		//현재 액티브 스킬이 존재하면, 그걸 보여준다.
		if(player.m_iActiveClassSkillNumber[0] != 0)
		    UpdateSkillInfo(player.m_ClassSkillList[player.m_iActiveClassSkillNumber[0] - 1]);
		else if(player.m_iClassSkillStep != 0)
			UpdateSkillInfo(player.m_ClassSkillList[player.m_iClassSkillStep - 1]);
		//액티브 스킬이 없으면 첫번째 스킬을 보여준다.
		else
			UpdateSkillInfo(player.m_ClassSkillList[0]);

	}
	//-------------------------------------------------------------
	public void ReUpdateSkillButtons()
	{
		for(int i=0; i<m_ButtonSkillList.Length; i++)
		{
			m_ButtonSkillList[i].ReUpdate();
		}
	}
	//-------------------------------------------------------------
	public void UpdateSkillInfo(DDAbility targetAbility)
	{
		// Clears every selection mark before marking this skill's button at step − 1, so steps run
		// from 1 to the button count.
		for(int i=0; i<m_ButtonSkillList.Length; i++)
		{
			m_ButtonSkillList[i].SetSelectedSymbol(false);
		}
		
		m_ButtonSkillList[targetAbility.m_ClassSkillInfo.step-1].SetSelectedSymbol(true);
		
		m_TargetAbility = targetAbility;
		m_SkillIconSprite.spriteName = targetAbility.m_AbilityInfo.iconSpriteName;
		m_SkillNameLabel.text 		 = targetAbility.m_AbilityInfo.charName;
		// The tooltip text is a format string filled with statValue.
		m_SkillToolTipLabel.text 	 = string.Format(targetAbility.m_AbilityInfo.toolTip, targetAbility.m_AbilityInfo.statValue);
		m_SkillRequireLevel.text     = string.Format("습득 레벨: Lv {0}", targetAbility.m_ClassSkillInfo.requireLevel);

		int nCurrSkillStep 			= m_TargetPlayer.m_iClassSkillStep;
		int[]nActiveSkillStep 		= m_TargetPlayer.m_iActiveClassSkillNumber;
		int nTargetSkillStep 		= targetAbility.m_ClassSkillInfo.step;
		bool isSetActive 			= false;

		// isSetActive is true if any active slot holds this skill's step.
		for(int i=0; i<nActiveSkillStep.Length; i++)
		{
			if(nActiveSkillStep[i] != nTargetSkillStep)
				continue;

			isSetActive = true;
		}
		

		// Checks run in order; e.g. with step 2 learned and level 8, target step 2 gives Use (or
		// Release if active), step 3 with requireLevel 8 gives LearnCoin and with requireLevel 10
		// LearnCash, and step 4 or higher gives None.
		SkillButtonState buttonState;
		if(isSetActive == true)
		{
			buttonState = SkillButtonState.Release;
		}
		else if(nCurrSkillStep >= nTargetSkillStep)
		{
			buttonState = SkillButtonState.Use;
		}
		else if((nTargetSkillStep > nCurrSkillStep + 1))
		{
			buttonState = SkillButtonState.None;
		}
		else if(targetAbility.m_ClassSkillInfo.requireLevel <= m_TargetPlayer.m_iLevel)
		{
			buttonState = SkillButtonState.LearnCoin;
		}
		else
		{
			buttonState = SkillButtonState.LearnCash;
		}

		// Stored so Action knows which call to make.
		m_ButtonState = buttonState;

		_ControlButtonActivate(buttonState, targetAbility.m_ClassSkillInfo.buyCoin, targetAbility.m_ClassSkillInfo.buyCash);
	}
	private void _ControlButtonActivate(SkillButtonState buttonState, int iBuyCoin, int iBuyCash)
	{
		//코인, 캐시버튼일때, 비용 설정해준다.
		if(buttonState == SkillButtonState.LearnCoin)
		{
			m_LearnCoinLabel.text 	= iBuyCoin.ToString();
		}
		else if(buttonState == SkillButtonState.LearnCash)
		{
			m_LearnCashLabel.text 	= iBuyCash.ToString();
		}
		//모든 버튼 셧다운
		for(int i = 0; i < m_FuncButtonList.Length;++i)
		{
			// Only the button whose index equals the state's numeric value stays on, so
			// m_FuncButtonList must follow SkillButtonState's order; a state whose value matches
			// no index hides all of them.
			m_FuncButtonList[i].gameObject.SetActive(i == (int)buttonState);
		}
	}
	//-------------------------------------------------------------
	// 버튼눌렀을 떄 액션
	//-------------------------------------------------------------
	public void Action()
	{
		// None matches no case, yet _OnEndAction still redraws.
		switch(m_ButtonState)
		{
		case SkillButtonState.Use: _OnUse(); break;
		case SkillButtonState.Release: _OnRelease(); break;
		case SkillButtonState.LearnCoin: _OnLearnSkillByCoin(); break;
		case SkillButtonState.LearnCash: _OnLearnSkillByCash(); break;
		}
		_OnEndAction();
	}
	//-------------------------------------------------------------
	private void _OnUse()
	{
		MonoSingleton<DDPlayer>.instance.UseClassSkill(m_TargetPlayer, m_TargetAbility);
	}
	//-------------------------------------------------------------
	private void _OnRelease()
	{
		MonoSingleton<DDPlayer>.instance.ReleaseClassSkill(m_TargetPlayer, m_TargetAbility);
	}
	//-------------------------------------------------------------
	private void _OnLearnSkillByCash()
	{
		MonoSingleton<DDPlayer>.instance.LearnClassSkill(m_TargetPlayer, m_TargetAbility, CurrencyType.Cash);
	}
	//-------------------------------------------------------------
	private void _OnLearnSkillByCoin()
	{
		MonoSingleton<DDPlayer>.instance.LearnClassSkill(m_TargetPlayer, m_TargetAbility, CurrencyType.Gold);
	}

	//-------------------------------------------------------------
	// 스킬 버튼을 눌러서 스킬을 액션하고 난 후 액션
	//-------------------------------------------------------------
	private void _OnEndAction()
	{
		// Buttons and info are rebuilt from the player's state after the DDPlayer call, so a
		// learned, used or released skill shows its next action.
		ReUpdateSkillButtons();
		UpdateSkillInfo(m_TargetAbility);
	}
	//-------------------------------------------------------------
	private void _TestLearn()
	{
		// Raises the learned step by one with no cost and no DDPlayer call.
		m_TargetPlayer.m_iClassSkillStep++;
	}

	public void OnEnable()
	{
		// Remembers whether the character info panel was up, so Close restores the panels only in
		// that case.
		m_bFloatedCharacterInfo = MonoSingleton<UI_CharacterInfo>.instance.gameObject.activeSelf;
		if(m_bFloatedCharacterInfo)
		{
			MonoSingleton<UI_CharacterInfo>.instance.gameObject.SetActive(false);
			MonoSingleton<UI_CharacterStory>.instance.gameObject.SetActive(false);
		}

	}
	public void Close()
	{
		if(m_bFloatedCharacterInfo)
		{
			MonoSingleton<UI_CharacterInfo>.instance.gameObject.SetActive(true);		
			MonoSingleton<UI_CharacterStory>.instance.gameObject.SetActive(true);
			// Refreshes both panels for the target player after skill changes made here.
			MonoSingleton<UI_CharacterInfo>.instance.UpdateInfo(m_TargetPlayer);
			MonoSingleton<UI_CharacterStory>.instance.UpdateInfo(m_TargetPlayer);
		}
		gameObject.SetActive(false);
	}

	public void Debug_GetSkill()
	{
		bool bIsOn = true;
		// bIsOn is always true, so each call sets the label to the opposite of its current state.
		m_Debug_InputSkillLabel.gameObject.SetActive(!m_Debug_InputSkillLabel.gameObject.activeSelf == bIsOn);
	}
	public void GetSkillID()
	{
		string strSkillID = m_Debug_InputSkillLabel.text;
		// Non-numeric input makes Convert.ToInt32 throw; the new level-1 ability is parented under
		// the target player before SetSkill.
		int nID = System.Convert.ToInt32(strSkillID);
		DDAbility ability = Singleton<DDGameDataParser>.instance.CreateAbility(nID, 1, false);
		ability.transform.parent = m_TargetPlayer.transform;
		
		m_TargetPlayer.SetSkill(ability);

		CLogger.SpeakShort("DDAbility Create :: " + ability.m_AbilityInfo.charName);
	}
}
