/// <summary>
/// The ogre boss's states.
/// </summary>
public enum BOSSOGRESTATE_
{
	IDLE_,
	CLEAR_,
}
