using UnityEngine;

/// <summary>
/// Jumps back onto the party's path after being knocked aside: counts the jump, stops, lands at the party's
/// height, then idles.
/// </summary>
[System.Serializable]
public class StateMonFwd_ReturnJump : IState<Monster_Normal, MONSTERFWDSTATE_>
{
	public override MONSTERFWDSTATE_ StateID { get { return MONSTERFWDSTATE_.RETURNJUMP_; } }

	public override void BeginState()
	{
		++m_Owner.m_iReturnJumpCount;
		m_Owner.rigidbody.velocity = Vector3.zero;
		m_Owner.RestoreShootDeadPos();
		m_Owner.GetFSM().ChangeState(MONSTERFWDSTATE_.IDLE_);
	}
}
