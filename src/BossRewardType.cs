/// <summary>
/// A boss reward row's kind (BossMode_BossReward.reward_type); Max = unknown.
/// </summary>
public enum BossRewardType
{
	Kill,
	Ranking,
	Max,
}
