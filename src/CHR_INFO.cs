/// <summary>
/// One hero of the account (account.json "heroes"): its Character_ChrList id, level, exp, the class skill steps
/// learned (1..skillStep) and the steps in its four active slots (0 = empty).
/// </summary>
public class CHR_INFO
{
	public uint id;
	public int level;
	public int exp;
	public int skillStep;
	public int[] activeSkills = new int[4];
	/// <summary>A friend's hero only: the items it wears (id, level); none when missing.</summary>
	public System.Collections.Generic.List<ItemData> items = new System.Collections.Generic.List<ItemData>();
}
