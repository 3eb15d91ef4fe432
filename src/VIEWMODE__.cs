/// <summary>
/// The battle camera's view: behind the party, at a boss, from the side, or circling (helical).
/// </summary>
public enum VIEWMODE__
{
	FOWARD_,
	BOSS_,
	SIDE_,
	HELICAL_,
}
