/// <summary>
/// A hero's stats.
/// </summary>
public enum DDSTAT_
{
	Hp,
	MeleeAttack,
	SkillAttack,
	Recovery,
	Critical,
	Fatal,
	MagnetRange,
	magnetic,
	shield,
	speedpotion,
	poisoning,
}
