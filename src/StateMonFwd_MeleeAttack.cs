using UnityEngine;

/// <summary>
/// Melee attack: plays the "Attack" clip with the slash effect, strikes the active hero with the monster's
/// Attack stat (a hit the party takes), then goes back to idle with its attack spent.
/// </summary>
[System.Serializable]
public class StateMonFwd_MeleeAttack : IState<Monster_Normal, MONSTERFWDSTATE_>
{
	public override MONSTERFWDSTATE_ StateID { get { return MONSTERFWDSTATE_.MELEEATTACK_; } }

	public override void BeginState()
	{
		m_Owner.animation.Play("Attack");
		m_Owner.m_SlashEffCaller.Play(m_Owner.GetHitEffectPoint());
		GameManager.getInstance().AddHit();
		CLogger.Log(string.Format("StateMonFwd_MeleeAttack - {0} strikes {1} for {2}", m_Owner.name, DDPartySystem.system.activeCharacter.name, m_Owner.m_MonsterInfo.stats.GetStat(DDMONSTERSTAT_.Attack)));
	}

	public override void State()
	{
		if (m_Owner.animation.IsPlaying("Attack"))
			return;
		m_Owner.m_bAttackMode = false;
		m_Owner.GetFSM().ChangeState(MONSTERFWDSTATE_.IDLE_);
	}
}
