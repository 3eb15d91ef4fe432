/// <summary>
/// Shoots: plays the "Shoot" clip, whose events fire the bullet (AniEvent_FireBullet) and start the run away
/// (AniEvent_ChangeRunAway).
/// </summary>
[System.Serializable]
public class StateMonFwd_Shoot : IState<Monster_Normal, MONSTERFWDSTATE_>
{
	public override MONSTERFWDSTATE_ StateID { get { return MONSTERFWDSTATE_.SHOOT_; } }

	public override void BeginState()
	{
		m_Owner.animation.Play("Shoot");
	}
}
