/// <summary>
/// The states of a runner monster (Monster_Normal and Monster_Shoot).
/// </summary>
public enum MONSTERFWDSTATE_
{
	IDLE_,
	HITTED_,
	DEAD_,
	DODGESTONE_,
	READYATTACK_,
	MELEEATTACK_,
	RETURNJUMP_,
	FALL_,
	SHOOT_,
	RUNAWAY_,
}
