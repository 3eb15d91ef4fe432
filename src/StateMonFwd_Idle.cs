/// <summary>
/// Idle: loops the idle clips; a monster in attack mode gets ready to attack.
/// </summary>
[System.Serializable]
public class StateMonFwd_Idle : IState<Monster_Normal, MONSTERFWDSTATE_>
{
	public override MONSTERFWDSTATE_ StateID { get { return MONSTERFWDSTATE_.IDLE_; } }

	public override void BeginState()
	{
		m_Owner.PlayIdleMotion();
	}

	public override void State()
	{
		if (m_Owner.m_bAttackMode && !m_Owner.m_bAttackEnable)
			m_Owner.GetFSM().ChangeState(MONSTERFWDSTATE_.READYATTACK_);
	}

	public override void EndState()
	{
		m_Owner.StopIdleMotion();
	}
}
