/// <summary>
/// A monster's stats.
/// </summary>
public enum DDMONSTERSTAT_
{
	Hp,
	Attack,
}
