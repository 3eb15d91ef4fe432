/// <summary>
/// The stats an item adds to its wearer; each adds to the DDSTAT_ of the same name.
/// </summary>
public enum DDEQUIPSTAT_
{
	Hp,
	MeleeAttack,
	SkillAttack,
}
