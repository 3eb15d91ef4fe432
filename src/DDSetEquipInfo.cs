/// <summary>
/// An equipment set (an Item_SetItemList row): its name and the skill wearing it gives; skillToolTip is a format
/// whose {0} is skillStat.
/// </summary>
public class DDSetEquipInfo
{
	public string name;
	public string skillIcon;
	public string skillToolTip;
	public int skillStat;
}
