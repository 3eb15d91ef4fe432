/// <summary>
/// A monster or boss: its name and level.
/// </summary>
public class MonsterInfo
{
	public string name;
	public int level;
}
