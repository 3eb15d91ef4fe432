/// <summary>
/// One item of the account (account.json "items"): its inventory index, Item_EquipList id, level, total exp and
/// the hero wearing it (0 = not worn).
/// </summary>
public class ItemData
{
	public int index;
	public int id;
	public int level;
	public int exp;
	public uint hero;
}
