/// <summary>
/// One item's reference data (its Item_EquipList and Item_ItemList rows) and its inventory index.
/// </summary>
public class DDEquipInfo
{
	public int index;
	public int id;
	public string name;
	public int grade;
	public DDCHARACTERCLASS_ equipClass;
	public DDEQUIPPART_ part;
	public DDStats<DDEQUIPSTAT_> stats = new DDStats<DDEQUIPSTAT_>();
	public string iconName;
	public int abilityID;
	public int setID;

	/// <summary>A copy with its own stats.</summary>
	public DDEquipInfo Clone()
	{
		DDEquipInfo info = (DDEquipInfo)MemberwiseClone();
		info.stats = stats.Clone();
		return info;
	}
}
