/// <summary>
/// How a ranked boss reward's rank is checked (BossMode_BossReward.rank_type); Max = unknown.
/// </summary>
public enum BossReward_RankCheckType
{
	Grade,
	Percent,
	Max,
}
