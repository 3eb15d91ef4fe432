/// <summary>
/// The emotion an NPC's dialog line shows.
/// </summary>
public enum NPCEmotionType
{
	Normal,
	Happy,
	Angry,
	Surprise,
}
