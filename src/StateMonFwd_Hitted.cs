using UnityEngine;

/// <summary>
/// Hit: plays the "Hitted" clip; its animation event AniEvent_EndHitted goes back to idle. Also plays the hit
/// effects.
/// </summary>
[System.Serializable]
public class StateMonFwd_Hitted : IState<Monster_Normal, MONSTERFWDSTATE_>
{
	private DDEffectCaller m_HitEffCaller;
	private DDEffectCaller m_WeakHitEffCaller;

	public override MONSTERFWDSTATE_ StateID { get { return MONSTERFWDSTATE_.HITTED_; } }

	public override void BeginState()
	{
		m_Owner.animation.Stop();
		m_Owner.animation.Play("Hitted");
	}

	public void CallHitEffect(Transform point)
	{
		_Play(ref m_HitEffCaller, "Ef_Hit", point);
	}

	public void CallWeakHitEffect(Transform point)
	{
		_Play(ref m_WeakHitEffCaller, "Ef_WeakHit", point);
	}

	private void _Play(ref DDEffectCaller caller, string strEffect, Transform point)
	{
		if (caller == null)
		{
			caller = new DDEffectCaller();
			caller.InitEffectCaller(strEffect, EFFECTCALLTYPE_.ROOT_, null);
		}
		caller.Play(point.position);
	}
}
