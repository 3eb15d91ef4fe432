/// <summary>
/// The boss mode screen's windows, in the order of UI_BossMode.m_UIPivot_Arr.
/// </summary>
public enum BossModeUIType
{
	Main,
	MoreReward,
	ThisWeekRank,
	LastWeekRank,
	ThisWeekFriendRank,
}
