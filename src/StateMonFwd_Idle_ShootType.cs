/// <summary>
/// Idle of a shooting monster: it stays in shoot mode, starting to shoot while it has not fired yet.
/// </summary>
[System.Serializable]
public class StateMonFwd_Idle_ShootType : IState<Monster_Normal, MONSTERFWDSTATE_>
{
	public override MONSTERFWDSTATE_ StateID { get { return MONSTERFWDSTATE_.IDLE_; } }

	public override void State()
	{
		if (!((Monster_Shoot)m_Owner).IsFireBulletOff())
			m_Owner.GetFSM().ChangeState(MONSTERFWDSTATE_.SHOOT_);
	}
}
