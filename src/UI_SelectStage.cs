using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The stage select screen: one tab per theme (only one highlighted), the stage buttons of the chosen theme and the
/// theme tooltip shown while a tab is pressed.
/// </summary>
public class UI_SelectStage : MonoSingleton<UI_SelectStage>
{
	public Button_Theme[] m_ThemeButtonArr;
	public Button_Stage[] m_StageButtonArr;
	public GameObject m_TooltipPivot;
	public UILabel m_TooltipLabel;

	/// <summary>Gives the theme's stages to the stage buttons in order and hides the buttons left over.</summary>
	public void UpdateStageList(LEVELTHEME__ theme)
	{
		List<StageData> stages = Singleton<DDGameDataParser>.instance.GetStageDataList(theme);
		for (int i = 0; i < m_StageButtonArr.Length; i++)
		{
			m_StageButtonArr[i].gameObject.SetActive(i < stages.Count);
			if (i < stages.Count)
				m_StageButtonArr[i].UpdateStageButton(stages[i]);
		}
		CLogger.Log("UI_SelectStage::UpdateStageList - " + theme + ", " + stages.Count + " stages");
	}

	public void DeactiveThemeButtons()
	{
		foreach (Button_Theme button in m_ThemeButtonArr)
			button.Deactive();
	}

	public void UpdateThemeTooltip(LEVELTHEME__ theme)
	{
		m_TooltipLabel.text = Singleton<DDGameDataParser>.instance.levelThemeDataList[(int)theme].name;
	}

	public void OnThemeButtonPress()
	{
		m_TooltipPivot.SetActive(true);
	}

	public void OnThemeButtonRelease()
	{
		m_TooltipPivot.SetActive(false);
	}
}
