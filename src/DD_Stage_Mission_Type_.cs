/// <summary>
/// A stage's mission (Stage_StageList.mission_type + "_").
/// </summary>
public enum DD_Stage_Mission_Type_
{
	Wanted_,
	Boss_,
	Collect_,
	Hunt_,
	Resque_,
	None_,
}
