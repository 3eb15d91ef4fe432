using UnityEngine;

/// <summary>
/// Falls off the level: drops for m_fFallTime, then leaves the level.
/// </summary>
[System.Serializable]
public class StateMonFwd_Fall : IState<Monster_Normal, MONSTERFWDSTATE_>
{
	public float m_fFallTime = 1.0f;
	private float m_fTime;

	public override MONSTERFWDSTATE_ StateID { get { return MONSTERFWDSTATE_.FALL_; } }

	public override void BeginState()
	{
		m_fTime = 0.0f;
		m_Owner.rigidbody.velocity = new Vector3(0.0f, -10.0f, 0.0f);
	}

	public override void State()
	{
		m_fTime += Time.deltaTime;
		if (m_fTime >= m_fFallTime)
			m_Owner.ForceDeactive();
	}
}
