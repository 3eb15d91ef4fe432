/// <summary>
/// How FSM.ChangeState switches: NOW_ leaves the current state and enters the new one at once.
/// </summary>
public enum CHANGESTATEMODE_
{
	NOW_,
}
