using UnityEngine;

/// <summary>
/// Runs away ahead of the party at the shooting monsters' run-away speed.
/// </summary>
[System.Serializable]
public class StateMonFwd_RunAway : IState<Monster_Normal, MONSTERFWDSTATE_>
{
	public override MONSTERFWDSTATE_ StateID { get { return MONSTERFWDSTATE_.RUNAWAY_; } }

	public override void BeginState()
	{
		m_Owner.animation.Play("Run");
		m_Owner.rigidbody.velocity = new Vector3(0.0f, 0.0f, ((Monster_Shoot)m_Owner).GetRunAwaySpeed());
		CLogger.Log("StateMonFwd_RunAway - " + m_Owner.name + " runs away at " + ((Monster_Shoot)m_Owner).GetRunAwaySpeed());
	}
}
