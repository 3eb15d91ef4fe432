/// <summary>
/// A raid boss's rewards: the kill reward and the ranked rewards in table order.
/// </summary>
public class BMReward_Boss
{
	public int bossID;
	public BossMode_RewardData killReward;
	public BossMode_RewardData[] rewardArr;
}
