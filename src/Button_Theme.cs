/*
 * Theme tab on the stage-select screen: UpdateThemeButton locks or unlocks it against the player's
 * story level and picks its normal and selected sprite names, and clicks, presses and releases go
 * to the UI_SelectStage singleton, which refreshes the stage list, deselects the tabs and shows
 * the theme tooltip.
 */
using UnityEngine;

public class Button_Theme : Actor
{
	public LEVELTHEME__ m_TargetTheme;

	public UISprite m_LockSprite;
	public UISprite m_NormalSprite;
	public UIButton m_NormalButton;

	private string m_strNormalSpr;
	private string m_strSelectSpr;

	private bool m_bLock;

	public void UpdateThemeButton(LEVELTHEME__ theme)
	{
		// Lock rule below: the theme opens once storyLevel reaches the theme's activeStory, e.g.
		// activeStory 3 opens at story level 3 and stays locked at story level 2.
		m_TargetTheme = theme;
		//스토리 레벨이 안됐으면 잠그기.
		if(Singleton<DDGameDataParser>.instance.levelThemeDataList[(int)theme].activeStory <= 
		   MonoSingleton<DDPlayer>.instance.m_PlayerInfo.storyLevel
			)
		{
			m_LockSprite.gameObject.SetActive(false);
			m_bLock = false;
		}
		else
		{
			m_bLock = true;
			m_LockSprite.gameObject.SetActive(true);
		}



		// Only these three themes set sprite names; any other theme keeps the names from an
		// earlier call, or null on the first.
		switch(theme)
		{
			case LEVELTHEME__.Town:
				m_strNormalSpr = "UI_Button_StageSelect_Town_X";
				m_strSelectSpr = "UI_Button_StageSelect_Town_O";
				break;
			case LEVELTHEME__.Forest:
				m_strNormalSpr = "UI_Button_StageSelect_Forest_X";
				m_strSelectSpr = "UI_Button_StageSelect_Forest_O";
				break;
			case LEVELTHEME__.Catacomb:
				m_strNormalSpr = "UI_Button_StageSelect_Dungeon_X";
				m_strSelectSpr = "UI_Button_StageSelect_Dungeon_O";
				break;
		}

		m_NormalSprite.spriteName = m_strNormalSpr;
		m_NormalButton.normalSprite = m_strNormalSpr;
	}
	//----------
	public void ClickTheme()
	{
		// A locked theme still shows as selected below, but the stage list is not switched to it.
		if(m_bLock == false)
		{
			MonoSingleton<UI_SelectStage>.instance.UpdateStageList(m_TargetTheme);
		}

		// UI_SelectStage deactivates the theme buttons first and this button then reselects
		// itself, so the selected art ends up on this tab.
		MonoSingleton<UI_SelectStage>.instance.DeactiveThemeButtons();
		Active();
	}
	//-------------------------------------------------------------
	public void Active()
	{
		// Uses the names set by UpdateThemeButton, which must run first.
		m_NormalSprite.spriteName = m_strSelectSpr;
		m_NormalButton.normalSprite = m_strSelectSpr;
	}
	//-------------------------------------------------------------
	public void Deactive()
	{
		m_NormalSprite.spriteName = m_strNormalSpr;
		m_NormalButton.normalSprite = m_strNormalSpr;
	}
	//-------------------------------------------------------------
	public void Press()
	{
		MonoSingleton<UI_SelectStage>.instance.OnThemeButtonPress();

		MonoSingleton<UI_SelectStage>.instance.UpdateThemeTooltip(m_TargetTheme);
	}
	//-------------------------------------------------------------
	public void Release()
	{
		MonoSingleton<UI_SelectStage>.instance.OnThemeButtonRelease();
	}
	//-------------------------------------------------------------
}
