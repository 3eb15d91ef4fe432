/// <summary>
/// The spector (ghost) boss's states.
/// </summary>
public enum BOSSSPECTORSTATE_
{
	Idle,
	Clear,
}
