/*
 * Shows last week's reward popup. PopupWindow registers this component as the singleton instance,
 * activates it, shows the share button and titles it with last week's boss from UI_BossMode. The
 * reward id arrives through the write-only rewardCode property, which UI_BossMode sets before
 * opening the popup.
 */
using UnityEngine;

public class UI_BossModeReward : MonoSingleton<UI_BossModeReward> {

	public Button_BMRecord 	m_BMRecordButton;
	public Button_BMReward 	m_BMRewardButton;
	public GameObject 	m_FacebookShareButton;
	public UILabel 		m_RaidTitleLabel;

	private int m_iRewardCode = 4;

	private void _BeginGetLastWeekReward() {
		_EndGetLastWeekReward();
	}
	
	private void _EndGetLastWeekReward() {
		this.gameObject.SetActive(true);

		UpdateRewardWindow();
	}

	public int rewardCode{
		set{
			m_iRewardCode = value;
		}
	}

	public void PopupWindow() {
		MonoSingleton<UI_BossModeReward>.instance = this;
		_BeginGetLastWeekReward();
	}

	private void UpdateRewardWindow() {
		m_FacebookShareButton.gameObject.SetActive(true);
		
		m_RaidTitleLabel.text = GString.Append("Boss: {0}", MonoSingleton<UI_BossMode>.instance.GetLastBossInfo().name);
	}

	public void Share()
	{
	}

	public void Close() {
		gameObject.SetActive(false);
	}
}
