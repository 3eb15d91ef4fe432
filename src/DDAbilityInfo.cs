/// <summary>
/// An ability's reference data (an Ability_AbilityList row); toolTip is a format whose {0} is statValue.
/// </summary>
public class DDAbilityInfo
{
	public int id;
	public string charName;
	public string iconSpriteName;
	public string toolTip;
	public int statValue;
}
