/*
 * Fills a boss mode result panel, for a clear or a fail, with the boss name and level from DDGame,
 * the damage dealt, and the kill reward passed in by UI_BossMode.UpdateBossModeResult. Each widget
 * is optional; an unassigned label or button is skipped.
 */
using UnityEngine;

public class UI_BossModeGameResult : MonoBehaviour {

	public UILabel 		m_BossLabel;
	public UILabel 		m_DamageLabel;
	public Button_BMReward	m_RewardButton;
	public UIButton		m_ShareButton;
	public UIButton		m_OKButton;

	public void UpdateGameResult(DDGame.BossModeResultData data, BossMode_RewardData rewardData) {
		gameObject.SetActive(true);
		
		if(m_BossLabel) {
			string bossName			= MonoSingleton<DDGame>.instance.m_BossModeBossInfo.name;
			
			m_BossLabel.text = GString.Append("{0} Lv.{1}", bossName, MonoSingleton<DDGame>.instance.m_BossModeBossInfo.level);
		}

		if(m_DamageLabel) {
			m_DamageLabel.text = GString.Append("伤害 {0}点", data.damage);
		}
		
		if(m_RewardButton) {
			m_RewardButton.UpdateButton(rewardData);
		}

		// Moves the OK button to the horizontal centre of its parent and keeps its height.
		if(m_OKButton != null) {
			Vector3 pos = m_OKButton.gameObject.transform.localPosition;
			pos.x = 0.0f;
			m_OKButton.gameObject.transform.localPosition = pos;
		}
	}

	public void Share()
	{
	}

	public void Close() {
		gameObject.SetActive(false);
	}
}
