/// <summary>
/// A class skill's place in its class's skill line (an Ability_ClassSkillList row): step 1..8 and its price.
/// </summary>
public class DDClassAbilityInfo
{
	public int step;
	public int requireLevel;
	public int buyCoin;
	public int buyCash;
}
