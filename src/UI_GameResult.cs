/*
 * Fills the party from the player's slot numbers on Awake and relays the result screen's actions:
 * hiding the screen, asking the enchant popup whether enchanting is possible, showing the reward,
 * and replaying DDGame's current stage after DDPlayer.PayStageStart.
 */
using UnityEngine;

/// <summary>The battle result screen: the party's heroes, the enchant offer after a battle, the reward and the restart.</summary>
public class UI_GameResult : MonoSingleton<UI_GameResult>
{
	public DDPlayerCharacter[] characterList = new DDPlayerCharacter[3];
	public Popup_Recommend_Enchant m_RecommendEnchantPopup;
	public GameObject m_RewardPivot;

	protected override void Awake()
	{
		base.Awake();
		for (int i = 0; i < characterList.Length; ++i)
		{
			DDPlayerCharacter character = null;
			// A slot number missing from the player's character list leaves that entry null;
			// m_charSlotNumber needs at least characterList.Length (three) entries.
			MonoSingleton<DDPlayer>.instance.characterList.TryGetValue(MonoSingleton<DDPlayer>.instance.m_charSlotNumber[i], out character);
			characterList[i] = character;
		}
	}

	public void EndGameResultScene()
	{
		CLogger.Log("UI_GameResult::EndGameResultScene");
		gameObject.SetActive(false);
	}

	public bool CheckEnchantAble()
	{
		return m_RecommendEnchantPopup.CheckEnchantAble();
	}

	public void ShowReward()
	{
		m_RewardPivot.SetActive(true);
	}

	public void GameStart()
	{
		MonoSingleton<DDPlayer>.instance.PayStageStart();
		MonoSingleton<DDGame>.instance.GameStart(DDGAMEMODE.STAGE_, MonoSingleton<DDGame>.instance.m_iStageID);
	}
}
