using UnityEngine;

/// <summary>
/// Dodges a rolling stone: jumps aside away from the party's line, then back to idle.
/// </summary>
[System.Serializable]
public class StateMonFwd_DodgeStone : IState<Monster_Normal, MONSTERFWDSTATE_>
{
	public override MONSTERFWDSTATE_ StateID { get { return MONSTERFWDSTATE_.DODGESTONE_; } }

	public override void BeginState()
	{
		m_Owner.FlyMonsterSide(DDPartySystem.system.transform.position);
		m_Owner.GetFSM().ChangeState(MONSTERFWDSTATE_.IDLE_);
	}
}
