/// <summary>
/// One pet of the account (account.json "pets"): its Pet_PetList id, level, stacked copies and whether it is new.
/// </summary>
public class NPC_INFO
{
	public int id;
	public int level;
	public int stack;
	public bool isNew;
}
