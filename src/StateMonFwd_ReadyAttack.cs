using UnityEngine;

/// <summary>
/// Ready to attack: shows the angry effect, waits m_fReadyTime, then attacks.
/// </summary>
[System.Serializable]
public class StateMonFwd_ReadyAttack : IState<Monster_Normal, MONSTERFWDSTATE_>
{
	public float m_fReadyTime = 0.5f;
	private float m_fTime;

	public override MONSTERFWDSTATE_ StateID { get { return MONSTERFWDSTATE_.READYATTACK_; } }

	public override void BeginState()
	{
		m_fTime = 0.0f;
		m_Owner.CallAngryEff();
	}

	public override void State()
	{
		m_fTime += Time.deltaTime;
		if (m_fTime >= m_fReadyTime)
		{
			m_Owner.m_bAttackEnable = true;
			m_Owner.GetFSM().ChangeState(MONSTERFWDSTATE_.MELEEATTACK_);
		}
	}
}
