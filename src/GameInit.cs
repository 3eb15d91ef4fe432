using UnityEngine;

/// <summary>
/// The main menu scene's controller: hides the menu while a battle runs and shows it again when the battle ends.
/// </summary>
public class GameInit : MonoSingleton<GameInit>
{
	public GameObject m_MainMenuUI;

	protected override void Awake()
	{
		base.Awake();
		DontDestroyOnLoad(gameObject);
	}

	public static GameInit Self
	{
		get { return instance; }
	}

	public void HideMainMenuUI()
	{
		m_MainMenuUI.SetActive(false);
		CLogger.Log("GameInit::HideMainMenuUI");
	}

	/// <summary>Ends the battle: the battle's monsters leave and the main menu shows again.</summary>
	public void EndBattleGame()
	{
		Monster.ActiveMonsterList.Clear();
		m_MainMenuUI.SetActive(true);
		CLogger.Log("GameInit::EndBattleGame");
	}
}
