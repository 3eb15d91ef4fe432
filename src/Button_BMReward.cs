using UnityEngine;

/// <summary>
/// A boss reward row or icon: the rank's trophy and title, the reward's icon and "name xcount".
/// </summary>
public class Button_BMReward : Actor
{
	public UISprite m_RankIconSprite;
	public UILabel m_RankTitleLabel;
	public UISprite m_RewardIconSprite;
	public UILabel m_RewardLabel;

	public void UpdateButton(BossMode_RewardData data)
	{
		m_RankIconSprite.spriteName = data.rankIconName;
		m_RankTitleLabel.text = data.rankTitleName;
		m_RewardIconSprite.spriteName = data.rewardIconName;
		m_RewardLabel.text = GString.Append("{0} x{1}", data.rewardName, data.rewardValue);
	}
}
