using UnityEngine;

/// <summary>
/// A boss reward row or icon: the rank's trophy and title, the reward's icon and "name xcount". Every widget is
/// optional, so the pooled rows and the icons share it.
/// </summary>
public class Button_BMReward : Actor
{
	public UISprite m_RankIconSprite;
	public UILabel m_RankTitleLabel;
	public UISprite m_RewardIconSprite;
	public UILabel m_RewardLabel;

	public void UpdateButton(BossMode_RewardData data)
	{
		if (m_RankIconSprite)
			m_RankIconSprite.spriteName = data.rankIconName;
		if (m_RankTitleLabel)
			m_RankTitleLabel.text = data.rankTitleName;
		if (m_RewardIconSprite)
			m_RewardIconSprite.spriteName = data.rewardIconName;
		if (m_RewardLabel)
			m_RewardLabel.text = GString.Append("{0} x{1}", data.rewardName, data.rewardValue);
	}
}
