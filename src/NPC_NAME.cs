/// <summary>
/// The NPCs that talk in the menu tutorial.
/// </summary>
public enum NPC_NAME
{
	NPC_frost,
}
