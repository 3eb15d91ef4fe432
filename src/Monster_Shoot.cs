/*
 * A ranged variant of the forward monster that registers idle, shoot and run-away states instead
 * of the melee and jump states. Animation events drive the attack: AniEvent_FireBullet plays the
 * muzzle effect, fires the bullet with the monster's attack stat and sets m_bFireBulletOff.
 * AniEvent_ChangeRunAway then switches the FSM to running away, at a speed held in a static shared
 * by all shoot monsters.
 */
using UnityEngine;



public class Monster_Shoot : Monster_Normal {
    public			MonsterBullet				m_Bullet;

	public			Transform					m_WeaponPoint;

	public			AudioClip					m_ShootSnd;

	public 			string						m_strShootEffName = "Ef_ShotArow";
	
	private 		DDEffectCaller				m_ShootEffCaller = new DDEffectCaller();

	/// <summary>
	/// Set when the bullet fires and cleared by PlaceObj, so each spawn fires at most once before
	/// the flag is read.
	/// </summary>
	private			bool						m_bFireBulletOff;

	/// <summary>
	/// Computed once for all instances as 80 percent of the party's forward run speed; for example,
	/// a run speed of 10 gives 8.
	/// </summary>
	private			static float				st_fMonsterRunAwaySpeed;

	private			AttackData					m_BulletAttackData;

	private			Quaternion					m_qtShootEffRotation = Quaternion.Euler(0.0f, 180.0f, 0.0f);

	//state object.
	public StateMonFwd_Idle_ShootType			m_State_Idle_ShootType = new StateMonFwd_Idle_ShootType();

	public StateMonFwd_Shoot					m_State_Shoot = new StateMonFwd_Shoot();

	public StateMonFwd_RunAway					m_State_RunAway = new StateMonFwd_RunAway();

	#region SCRIPT_ANIMATION_FUNCTION

	private void AniEvent_FireBullet()
	{
		m_ShootEffCaller.Play(m_WeaponPoint.position);
		m_ShootEffCaller.GetEffect().transform.rotation = m_qtShootEffRotation;
        // The bullet starts 0.2 below the weapon point and 0.25 along -z from it.
        m_Bullet.Shoot(7.5f, m_WeaponPoint.position + new Vector3(0.0f, -0.2f, -0.25f), this);
		m_BulletAttackData.iDamage = m_MonsterInfo.stats.GetStat(DDMONSTERSTAT_.Attack);
		m_Bullet.m_AttData = m_BulletAttackData;
		SoundListener.Play2D(m_ShootSnd);
		
		m_bFireBulletOff = true;
	}

	private void AniEvent_ChangeRunAway()
    {
    	m_FSM.ChangeState(MONSTERFWDSTATE_.RUNAWAY_, CHANGESTATEMODE_.NOW_);
    }
	#endregion

	public float GetRunAwaySpeed()
    {
    	return Monster_Shoot.st_fMonsterRunAwaySpeed;
    }

	public bool IsFireBulletOff()
	{
		return m_bFireBulletOff;
	}

    #region functions
    private static bool st_bInitStaticVariable = false;

	private void _InitStaticVariable()
	{
        st_fMonsterRunAwaySpeed = DDPartySystem.system.m_State_Foward.m_fRunSpeed * 0.8f;

        Monster_Shoot.st_bInitStaticVariable = true;
	}

	public override void InitObject()
	{
		base.InitObject();

        if(!Monster_Shoot.st_bInitStaticVariable)
        {
            this._InitStaticVariable();
        }

		m_BulletAttackData.bCharacterAttack = false;
		m_BulletAttackData.bCritical = false;
		m_BulletAttackData.bMeleeAttack = false;
		m_BulletAttackData.fAddKnockbackForce = -1.0f;

		m_ShootEffCaller.InitEffectCaller(m_strShootEffName, EFFECTCALLTYPE_.ROOT_, null);
	}
	
	protected override void OnDestroy()
	{
		base.OnDestroy();
				
		if(m_ShootEffCaller != null)
		{
			m_ShootEffCaller.UnloadEffect();
		}
	}

	protected override void _InitState()
	{
		m_FSM = new FSM<Monster_Normal, MONSTERFWDSTATE_>(this);
		m_FSM.RegisterState(m_State_Idle_ShootType);
		m_FSM.RegisterState(m_State_Hitted);
		m_FSM.RegisterState(m_State_Dead);
		m_FSM.RegisterState(m_State_DodgeStone);
		m_FSM.RegisterState(m_State_Shoot);
		m_FSM.RegisterState(m_State_RunAway);
	}

	public override void PlaceObj(Transform refTransform, Vector3 vOffset, VIEWMODE__ deactiveMode)
	{
		base.PlaceObj(refTransform, vOffset, deactiveMode);
		m_bFireBulletOff = false;
		// Shoot monsters never enter melee attack mode, overriding the random roll made in the
		// base PlaceObj.
		m_bAttackMode = false;
	}
	#endregion
}
