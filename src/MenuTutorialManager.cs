using UnityEngine;

/// <summary>
/// The main menu's tutorial: plays its steps (the skill step MT_MENU_05_SKILL), darkens the menu with a shadow and
/// raises the one button the player must press above it (ModifyButtonLayer, called again to put it back).
/// </summary>
public class MenuTutorialManager : MonoSingleton<MenuTutorialManager>
{
	public GameObject m_Shadow;
	public MT_MENU_05_SKILL m_MT_MENU_05_SKILL = new MT_MENU_05_SKILL();

	private GameObject m_RaisedButton;
	private int m_iRaisedButtonLayer;

	public void ShadowOn()
	{
		m_Shadow.SetActive(true);
	}

	public void ShadowOff()
	{
		m_Shadow.SetActive(false);
	}

	/// <summary>Plays the skill step.</summary>
	public void StartSkillTutorial()
	{
		StartCoroutine(m_MT_MENU_05_SKILL.Flow(m_MT_MENU_05_SKILL.m_Dialog_Arr));
	}

	/// <summary>
	/// Raises the button over the shadow (the popup layer) and returns its click check, cleared; the next call with
	/// the same button puts it back on its layer.
	/// </summary>
	public ButtonClickCheck ModifyButtonLayer(GameObject button)
	{
		ButtonClickCheck check = button.GetComponent<ButtonClickCheck>();
		if (check == null)
			check = button.AddComponent<ButtonClickCheck>();
		if (m_RaisedButton == button)
		{
			button.layer = m_iRaisedButtonLayer;
			m_RaisedButton = null;
			return check;
		}
		m_RaisedButton = button;
		m_iRaisedButtonLayer = button.layer;
		button.layer = LayerMask.NameToLayer("MainMenu_2D_PopUp2");
		check.IsButtonClick = false;
		CLogger.Log("MenuTutorialManager::ModifyButtonLayer - press " + button.name);
		return check;
	}

	public void EndSequence(MenuTutorialSequence sequence)
	{
		CLogger.Log("MenuTutorialManager::EndSequence - " + sequence.GetType().Name);
	}
}
