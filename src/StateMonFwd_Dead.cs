using UnityEngine;

/// <summary>
/// Dead: the monster is dead, leaves the active list and counts toward the combo; it is knocked back from the hit's side (front or back).
/// </summary>
[System.Serializable]
public class StateMonFwd_Dead : IState<Monster_Normal, MONSTERFWDSTATE_>
{
	private bool m_bHitDirFront = true;

	public override MONSTERFWDSTATE_ StateID { get { return MONSTERFWDSTATE_.DEAD_; } }

	public void SetHitDirFront(bool bFront)
	{
		m_bHitDirFront = bFront;
	}

	public override void BeginState()
	{
		m_Owner.m_bDead = true;
		m_Owner.StopIdleMotion();
		Monster.ActiveMonsterList.Remove(m_Owner);
		Vector3 vParty = DDPartySystem.system.transform.position;
		m_Owner.FlyMonster(m_bHitDirFront ? vParty : 2.0f * m_Owner.transform.position - vParty);
		m_bHitDirFront = true;
		GameManager.getInstance().AddKill();
		CLogger.Log("StateMonFwd_Dead - " + m_Owner.name + " dies");
	}
}
