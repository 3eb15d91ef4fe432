/// <summary>
/// One BossMode_BossReward row: the kill reward or a ranked reward of a boss, its rank check and what it gives.
/// </summary>
public class BossMode_RewardData
{
	public int bossID;
	public int index;
	public BossRewardType rewardType;
	public BossReward_RankCheckType rankCheckType;
	public int rankCheckValue;
	public string rankIconName;
	public string rankTitleName;
	public int rewardID;
	public int rewardValue;
	public string rewardName;
	public string rewardIconName;
}
