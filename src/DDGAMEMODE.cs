/// <summary>
/// The game modes a battle starts in.
/// </summary>
public enum DDGAMEMODE
{
	STAGE_,
}
