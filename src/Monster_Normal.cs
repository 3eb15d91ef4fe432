/*
 * Drives a forward-view monster through a state machine of idle, hit, dead, dodge and attack
 * states, plus a "shoot-dead" launch that follows a critical melee finishing blow. InitObject
 * builds the FSM through _InitState. PlaceObj resets the per-spawn flags and enters idle, and
 * Update and FixedUpdate tick the machine. _ProcessHit applies damage, spawns a floating damage
 * label and picks the next state. A lethal critical melee hit in forward or boss view sets
 * m_bShootDead, and FixedUpdate then pushes the body at a fixed velocity until a collision or two
 * seconds end the launch.
 */
using UnityEngine;
using System.Collections;



public class Monster_Normal : Monster {

    public Transform				m_EffectPoint;
    public Transform				m_SideEffectPoint;

    public UI_Monster_HPBar			m_HPBar;

    [System.NonSerialized] public bool		m_bAttackMode;

    [System.NonSerialized] public bool		m_bAttackEnable;

    public Transform				m_AniRootTransform;

    /// <summary>
    /// Velocity applied after a launched body strikes another monster. Only x is rewritten, to +7
    /// or -7 depending on which side the other monster stands.
    /// </summary>
    private Vector3 m_vBodyCheckVelo = new Vector3(7.0f, 0.0f, 8.0f);
    
    /// <summary>
    /// Base knock-away speed. FlyMonster scales it by 0.35 (7 units/s) and FlyMonsterSide by 1.5
    /// (30 units/s).
    /// </summary>
    private float m_fFlyPower = 20.0f;
    private Vector3 m_vMonFlyPower;
    private Vector3 m_vMonFlyDir;

    private string t_strDeadAni;

    private Monster t_Monster;

    /// <summary>
    /// Attack data dealt to monsters struck by this body while launched. PlaceObj sets its flags
    /// and _BodyCheck fills in the damage for each strike.
    /// </summary>
    private AttackData m_ShootDeadAttData;
    [HideInInspector]
    public bool  			   m_bShootDead;

    private Vector3				   t_vRestoreShootDeadPos;

    public AudioClip			         m_CriticalFinishSnd;


    /// <summary>
    /// Upright rotation restored when the launch ends, replacing the -90 degree x tilt applied when
    /// it starts.
    /// </summary>
    private Vector3				   m_vOriginRotateAngle = new Vector3(0.0f, -180.0f, 0.0f);

    

	/// <summary>
	/// Built by _InitState, which subclasses override to register a different state set. It is null
	/// until InitObject runs, so Update, FixedUpdate and OnDestroy rely on that call coming first.
	/// </summary>
	protected FSM<Monster_Normal, MONSTERFWDSTATE_>		       m_FSM;

	//to make stateobject.
	public StateMonFwd_Idle						  m_State_Idle = new StateMonFwd_Idle();

	public StateMonFwd_Hitted					  m_State_Hitted = new StateMonFwd_Hitted();
	
	public StateMonFwd_Dead						  m_State_Dead = new StateMonFwd_Dead();

	public StateMonFwd_DodgeStone					  m_State_DodgeStone = new StateMonFwd_DodgeStone();

	public StateMonFwd_ReadyAttack					  m_State_ReadyAttack = new StateMonFwd_ReadyAttack();

	public StateMonFwd_MeleeAttack					  m_State_MeleeAttack = new StateMonFwd_MeleeAttack();

	public StateMonFwd_ReturnJump					  m_State_ReturnJump = new StateMonFwd_ReturnJump();

	public StateMonFwd_Fall						  m_State_Fall = new StateMonFwd_Fall();

    private string   m_strShootDeadName = "Ef_CartoonSmoke";
	
	public DDEffectCaller						  m_ShootDeadEffCaller = new DDEffectCaller();

	public string   m_strSlashEffCaller = "Ef_MonsterSlash";
   
	[System.NonSerialized] public DDEffectCaller		      m_SlashEffCaller = new DDEffectCaller();

	public string   m_strAngryEffCaller = "Ef_Angry";
	[System.NonSerialized]
	public int							  m_iReturnJumpCount;

	/// <summary>
	/// Cached on the first CRPlayIdleMotion run; zero means the clip length has not been read yet.
	/// </summary>
	private float						  m_fIdle1MotionLength;

	private float						  m_fIdle2MotionLength;

	private bool					      m_bAngryEffCall;

	/// <summary>
	/// Seconds of poison remaining. While it is positive, MonsterPoisoning deals one damage per
	/// frame.
	/// </summary>
	private float					  poisoningtime = 0;

	private DDEffectCaller				  m_AngryEffCaller = new DDEffectCaller();

	private float					  m_fShootDeadTime;

	/// <summary>
	/// Velocity forced on every physics step during the launch.
	/// </summary>
	private Vector3					  m_vShootDeadVelo = new Vector3(0.0f, 0.0f, 17.0f);

	private Vector3					  m_vFloatingTextOffset = new Vector3(0.0f, 0.7f, 0.0f);
    
	/// <summary>
	/// Stops the launch smoke and clears attack mode when the monster is deactivated, so a reused
	/// monster does not carry them over.
	/// </summary>
	protected override void _OnDeactive() {
		base._OnDeactive();
		m_ShootDeadEffCaller.Stop();
		m_bAttackMode = false;
	}

	public override Transform GetHitEffectPoint()
	{
		// Side and helical views use the side-facing effect point; every other mode falls back to
		// the front point.
		switch(this.m_DeactiveMode)
		{
			case VIEWMODE__.SIDE_:
			case VIEWMODE__.HELICAL_:
				return m_SideEffectPoint;
			case VIEWMODE__.FOWARD_:
			case VIEWMODE__.BOSS_:
				return m_EffectPoint;
			default:
				return m_EffectPoint;
		}
	}

	/// <summary>
	/// Knocks the monster horizontally away from vPowerCenter at 0.35 × m_fFlyPower and plays a
	/// random death clip. For example, a centre straight ahead along +z gives velocity (0, 0, -7).
	/// Idle motion is queued behind the clip only if the FSM is still idle.
	/// </summary>
	public void FlyMonster(Vector3 vPowerCenter)
	{
		// With integer bounds Random.Range excludes the maximum, so this picks 0 or 1 with equal
		// odds.
		t_strDeadAni = Random.Range(0, 2) == 1 ? "Dead" : "Dead2";
		m_vMonFlyDir = vPowerCenter - transform.position;
		// Zeroing y before normalising keeps the push on the ground plane.
		m_vMonFlyDir.y = 0.0f;
		m_vMonFlyDir.Normalize();
		m_vMonFlyPower = -m_vMonFlyDir * m_fFlyPower * 0.35f;
		this.rigidbody.velocity = m_vMonFlyPower;
		animation.Play(t_strDeadAni);
		
		if(m_FSM.currentStateFlag == MONSTERFWDSTATE_.IDLE_)
			PlayIdleMotion(true);
	}

	/// <summary>
	/// Collisions matter only during the launch; every other collision is ignored.
	/// </summary>
	private void OnCollisionEnter(Collision refColl)
	{
	    if(m_bShootDead)
		{
			t_Monster = refColl.gameObject.GetComponent<Monster>();
			if(t_Monster != null)
			{
				_BodyCheck(t_Monster);
			}
			return;
		}

	}

	/// <summary>
	/// Damages the struck monster with the active party character's melee stat, ends the launch,
	/// then bounces this body sideways away from the struck monster.
	/// </summary>
	private void _BodyCheck(Monster mon)
	{
		m_ShootDeadAttData.iDamage = DDPartySystem.system.activeCharacter.GetFinalStat(DDSTAT_.MeleeAttack);
		t_Monster.Hit(m_ShootDeadAttData);

	    this._EndShootDead();

		// Example: another monster at x=2 and this one at x=0 gives an x velocity of -7, sending
		// this body left.
		if(mon.transform.position.x > this.transform.position.x)
		{
			m_vBodyCheckVelo.x = -7.0f;
		}
		else
		{
			m_vBodyCheckVelo.x = 7.0f;
		}

		this.rigidbody.velocity = m_vBodyCheckVelo;	
	}

	/// <summary>
	/// During a launch, triggers act like collisions. Otherwise an idle monster whose trigger meets
	/// a boss plays a dodge clip picked by which side the boss is on, then requeues its idle
	/// motion.
	/// </summary>
	private void OnTriggerEnter(Collider refColl)
	{
	    if(m_bShootDead)
		{
			t_Monster = refColl.GetComponent<Monster>();
			if(t_Monster != null)
			{
				_BodyCheck(t_Monster);
			}
			return;
		}

		// Outside a launch, only a monster with a current state that is idle reacts to triggers.
		if(m_FSM.currentState == null || m_FSM.currentStateFlag != MONSTERFWDSTATE_.IDLE_)
			return;
		t_Monster = refColl.GetComponent<Monster>();

		if(t_Monster != null && t_Monster.m_bBoss == true)
		{
			animation.Stop();
			if(t_Monster.transform.position.x > this.transform.position.x)
			{
				animation.Play("Right_Dodge");
			}
			else
			{
				animation.Play("Left_Dodge");
			}

			if(m_FSM.currentStateFlag == MONSTERFWDSTATE_.IDLE_)
				PlayIdleMotion(true);
        
		}
	}

	/// <summary>
	/// Side-view knockback. The direction snaps to pure right or left, with an x of exactly zero
	/// counting as right, and the push goes the opposite way at 1.5 × m_fFlyPower. For example, a
	/// centre to the right gives velocity (-30, 0, 0).
	/// </summary>
	public void FlyMonsterSide(Vector3 vPowerCenter)
	{
		m_vMonFlyDir = vPowerCenter - transform.position;

		if(m_vMonFlyDir.x >= 0.0f)
			m_vMonFlyDir = Vector3.right;
		else
			m_vMonFlyDir = Vector3.left;
        
		m_vMonFlyDir.Normalize();
		m_vMonFlyPower = -m_vMonFlyDir * m_fFlyPower * 1.5f;

		this.rigidbody.velocity = m_vMonFlyPower;


		// The clip is named after the direction toward vPowerCenter, while the body moves the
		// opposite way.
		t_strDeadAni = m_vMonFlyDir.x > 0.0f ? "Right_Dodge" : "Left_Dodge";

		animation.Play(t_strDeadAni);

		if(m_FSM.currentStateFlag == MONSTERFWDSTATE_.IDLE_) PlayIdleMotion(true);
	}

	public void EndShootDead()
	{
		this._EndShootDead();
	}

	/// <summary>
	/// Ends the launch: stops the smoke, clears the flag so FixedUpdate hands control back to the
	/// FSM, plays a random death clip, halts motion and restores the upright pose and ground
	/// height.
	/// </summary>
	private void _EndShootDead()
	{

	    m_ShootDeadEffCaller.Stop();
	    m_bShootDead = false;
	    
	   
		animation.Stop();
		animation.Play(Random.Range(0, 2) == 1 ? "Dead" : "Dead2");

		this.rigidbody.velocity = Vector3.zero;
		
		this.RestoreShootDeadPos();
	}

	public void RestoreShootDeadPos()
	{
		this.transform.rotation = Quaternion.Euler(m_vOriginRotateAngle);

		t_vRestoreShootDeadPos = this.transform.position;
		// Height snaps to the party system's y, undoing the 0.4 rise applied when the launch
		// starts.
		t_vRestoreShootDeadPos.y = DDPartySystem.system.transform.position.y;
		this.transform.position = t_vRestoreShootDeadPos;
	}

	/// <summary>
	/// Subtracts the hit damage, shows it as a floating label and routes the FSM to the dead or
	/// hitted state. In helical view any hit is fatal. MonsterPoisoning also calls this each frame
	/// with one damage.
	/// </summary>
	protected override void _ProcessHit()
	{
		bool bMissionDropSuccess = this._CheckDropMissionCollectItem();

		m_iCurrentHp -= this.GetHitDamage();

		// With a tutorial manager present the number is parented under the tutorial UI; any
		// exception there falls back to the main UI root, reusing a label already made.
		if(MonoSingleton<TutorialManager>.isCreated){
            Debug.Log("我要飘血了，你知道吗？我要飘血了￥￥￥￥￥￥￥￥￥￥￥￥￥￥￥￥￥￥￥￥");
		GameObject objDamage = null;
		try{
            Debug.Log("Monster_Normal = trytrytrytrytrytrytrytrytrytrytrytrytrytrytrytrytrytrytrytrytrytrytrytry");
		
		Transform Tutorialui = GameObject.Find("MainBattleObject/TutorialUI").transform;
		objDamage = Instantiate(Resources.Load("Prefabs/UI/HitDamage")) as GameObject;
		objDamage.SetActive(true);
			objDamage.transform.parent = Tutorialui;
		
		objDamage.GetComponent<UILabel>().text = "-" + this.GetHitDamage().ToString();
			
		objDamage.transform.parent = GameObject.Find("MainBattleObject/TutorialUI").transform;
		objDamage.transform.position = this.transform.position;
		
		objDamage.transform.localScale = Vector3.one;
		
		// Projects the monster to screen through the battle camera, then back through the UI
		// camera 50 pixels higher, so the label sits above the monster. The tween then lifts it
		// another 50 local units.
		Vector3 vScreenPos = GameObject.Find("MainBattleObject/CameraNode/Camera").GetComponent<Camera>().WorldToScreenPoint(this.transform.position);
		
		Vector3 vWorldPos = GameObject.Find("MainBattleObject/TutorialUI/Camera").GetComponent<Camera>().ScreenToWorldPoint(new Vector3(vScreenPos.x, vScreenPos.y + 50.0f, 0.0f));
		
		
		objDamage.transform.position = vWorldPos;
		objDamage.GetComponent<TweenPosition>().from = objDamage.transform.localPosition;
		objDamage.GetComponent<TweenPosition>().to = new Vector3(objDamage.transform.localPosition.x, objDamage.transform.localPosition.y + 50.0f, 0.0f);
		
		}catch{
            Debug.Log("Monster_Normal = catchcatchcatchcatchcatchcatchcatchcatchcatchcatchcatchcatchcatchcatchcatchcatch");
			// If the exception came after the label was instantiated, the existing label is reused
			// so only one is shown.
			if(objDamage == null) objDamage = Instantiate(Resources.Load("Prefabs/UI/HitDamage")) as GameObject;
			objDamage.SetActive(true);
			objDamage.GetComponent<UILabel>().text = "-" + this.GetHitDamage().ToString();

			
			objDamage.transform.parent = GameObject.Find("MainObject/UI Root (3D)").transform;
			objDamage.transform.position = this.transform.position;

			objDamage.transform.localScale = Vector3.one;
			
			Vector3 vScreenPos = GameObject.Find("MainBattleObject/CameraNode/Camera").GetComponent<Camera>().WorldToScreenPoint(this.transform.position);
			
			Vector3 vWorldPos = GameObject.Find("MainObject/UI Root (3D)/UICamera").GetComponent<Camera>().ScreenToWorldPoint(new Vector3(vScreenPos.x, vScreenPos.y + 50.0f, 0.0f));
			
			
			objDamage.transform.position = vWorldPos;
			objDamage.GetComponent<TweenPosition>().from = objDamage.transform.localPosition;
			objDamage.GetComponent<TweenPosition>().to = new Vector3(objDamage.transform.localPosition.x, objDamage.transform.localPosition.y + 50.0f, 0.0f);
		}
		}else{
            Debug.Log("Monster_Normal = elseelseelseelseelseelseelseelseelseelseelseelseelseelseelseelseelseelseelseelse");
            Debug.Log("我要飘血了，你知道吗？我要飘血了@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@");
		
		GameObject objDamage = Instantiate(Resources.Load("Prefabs/UI/HitDamage")) as GameObject;
		objDamage.SetActive(true);
		objDamage.GetComponent<UILabel>().text = "-" + this.GetHitDamage().ToString();

		
		objDamage.transform.parent = GameObject.Find("MainObject/UI Root (3D)").transform;
		objDamage.transform.position = this.transform.position;

		objDamage.transform.localScale = Vector3.one;
		
		Vector3 vScreenPos = GameObject.Find("MainBattleObject/CameraNode/Camera").GetComponent<Camera>().WorldToScreenPoint(this.transform.position);
		
		Vector3 vWorldPos = GameObject.Find("MainObject/UI Root (3D)/UICamera").GetComponent<Camera>().ScreenToWorldPoint(new Vector3(vScreenPos.x, vScreenPos.y + 50.0f, 0.0f));
		
		
		objDamage.transform.position = vWorldPos;
		objDamage.GetComponent<TweenPosition>().from = objDamage.transform.localPosition;
		objDamage.GetComponent<TweenPosition>().to = new Vector3(objDamage.transform.localPosition.x, objDamage.transform.localPosition.y + 50.0f, 0.0f);
		}
		// Helical view forces death on any hit and marks the death hit direction as not frontal.
		if(ViewModeManager.GetManager().GetCurrentViewMode() == VIEWMODE__.HELICAL_)
		{
			m_iCurrentHp = 0;
			m_State_Dead.SetHitDirFront(false);
		}

		// A critical hit drops an item whether or not the monster dies. The pet is told about the
		// drop only if one exists and pets are allowed.
		if(this.Critical == true)
		{
			DDItem dropItem = this.DropItem(MonoSingleton<DDGame>.instance.GetDropItemType());
            if(MonoSingleton<DDPlayer>.instance.m_Pet != null && MonoSingleton<DDGame>.instance.canUsePet)
            {
                MonoSingleton<DDPlayer>.instance.m_Pet.OnMonsterKill_DropItem(dropItem);
            }
		}

		// The m_bDead check stops a monster already marked dead from changing state again.
		if(m_iCurrentHp <= 0 && m_bDead == false)
		{
            // The poisoning passive is read as milliseconds; for example, 3000 gives three seconds
            // of one-damage-per-frame ticks.
            poisoningtime = DDPartySystem.system.activeCharacter.GetPassiveState(DDSTAT_.poisoning)/1000f;
			m_FSM.ChangeState(MONSTERFWDSTATE_.DEAD_, CHANGESTATEMODE_.NOW_);

			if(m_DeactiveMode == VIEWMODE__.FOWARD_ || m_DeactiveMode == VIEWMODE__.BOSS_)
			{
				// A critical melee finishing blow launches the body: it rises 0.4, tilts -90
				// degrees on x, grows to 1.25 (forward) or 1.5 (boss), and stops all coroutines on
				// this component, including the idle loop.
				if(m_attData.bCritical == true && m_attData.bMeleeAttack == true)
				{
				    SoundListener.Play2D(m_CriticalFinishSnd);
				    m_bShootDead = true;
					m_ShootDeadEffCaller.Play(m_EffectPoint);

					this.transform.Translate(0.0f, 0.4f, 0.0f);
					animation.Play("Idle");
					this.transform.Rotate(-90.0f, 0.0f, 0.0f);

					switch(m_DeactiveMode)
					{
					case VIEWMODE__.FOWARD_: this.transform.localScale = Vector3.one * 1.25f; break;
					case VIEWMODE__.BOSS_: this.transform.localScale = Vector3.one * 1.5f; break;
					}

					base.StopAllCoroutines();
				}
			}
		}
		else if(m_bDead == false)
		{
			m_FSM.ChangeState(MONSTERFWDSTATE_.HITTED_, CHANGESTATEMODE_.NOW_);
		}


		// Melee hits get the strong effect and other hits the weak one, placed at the point that
		// matches the view mode.
		if(this.IsHitMeleeAttack() == true)
        {
        	m_State_Hitted.CallHitEffect(this.GetHitEffectPoint());
        }
       	else
        {   
            m_State_Hitted.CallWeakHitEffect(this.GetHitEffectPoint());
        }

		
		
				
		if(m_HPBar != null)
		{
			m_HPBar.UpdateHPBar(m_iCurrentHp, m_MonsterInfo.stats.GetStat(DDMONSTERSTAT_.Hp));
		}
	}

	public FSM<Monster_Normal, MONSTERFWDSTATE_> GetFSM()
	{
		return m_FSM;
	}

	/// <summary>
	/// Animation event at the end of a hit clip that returns the FSM to idle.
	/// </summary>
	protected virtual void AniEvent_EndHitted()
    {
    	this.m_FSM.ChangeState(MONSTERFWDSTATE_.IDLE_);
    }

	/// <summary>
	/// Registers every state this monster can enter. An override replaces the whole set rather than
	/// adding to it.
	/// </summary>
	protected virtual void _InitState()
	{
		m_FSM = new FSM<Monster_Normal, MONSTERFWDSTATE_>(this);
		m_FSM.RegisterState(m_State_Idle);
		m_FSM.RegisterState(m_State_Hitted);
		m_FSM.RegisterState(m_State_Dead);
		m_FSM.RegisterState(m_State_DodgeStone);
		m_FSM.RegisterState(m_State_ReadyAttack);
		m_FSM.RegisterState(m_State_MeleeAttack);
		m_FSM.RegisterState(m_State_ReturnJump);
		m_FSM.RegisterState(m_State_Fall);

	}

	/// <summary>
	/// Per-spawn reset: launch and poison timers and flags are cleared before base placement, the
	/// FSM enters idle, and scale returns to 1 after any launch enlargement.
	/// </summary>
	public override void PlaceObj(Transform refTransform, Vector3 vOffset, VIEWMODE__ deactiveMode)
	{
		m_fShootDeadTime = 0.0f;
		poisoningtime = 0;
		m_bShootDead = false;
		m_bAngryEffCall = false;

		base.PlaceObj(refTransform, vOffset, deactiveMode);
		this.m_FSM.ChangeState(MONSTERFWDSTATE_.IDLE_);

		if(m_HPBar != null)
		{
			m_HPBar.UpdateHPBar(m_iCurrentHp, m_MonsterInfo.stats.GetStat(DDMONSTERSTAT_.Hp));
		}

		this.transform.localScale = Vector3.one;

		m_ShootDeadAttData.bCritical = false;
		m_ShootDeadAttData.bMeleeAttack = true;
		m_ShootDeadAttData.fAddKnockbackForce = 0.0f;

		// Attack mode is rolled once per spawn. With an integer draw over 0..99, a rate of 30
		// passes for 0..29, which is 30 percent.
		m_bAttackMode = MonoSingleton<DDGameManager>.instance.monsterAttackRate > Random.Range(0, 100);
		m_bAttackEnable = false;
		m_iReturnJumpCount = 0;
		


	}

	/// <summary>
	/// Restarts the idle loop one frame later. It returns early on an inactive object, which cannot
	/// start coroutines.
	/// </summary>
	public void PlayIdleMotion(bool bQueued = false)
	{
		if(!this.gameObject.activeSelf)
			return;
		
		// Stopping by name works only on the copy started by name in IdleMotionDelay.
		this.StopCoroutine("CRPlayIdleMotion");
		this.StartCoroutine(this.IdleMotionDelay(bQueued));
	}

	private IEnumerator IdleMotionDelay(bool bQueued = false)
	{
		yield return null;

		// A flag of 1 tells the loop to queue its first clip behind the one currently playing.
		this.StartCoroutine("CRPlayIdleMotion", bQueued?1:0);
	}

	public void StopIdleMotion()
	{
		this.StopCoroutine("CRPlayIdleMotion");
	}

	/// <summary>
	/// Cycles weighted random idle clips, waiting each clip's length, while the monster is alive.
	/// The state is read once before the loop, so the loop ends only when m_bDead is set or a
	/// StopCoroutine call stops it.
	/// </summary>
	private IEnumerator CRPlayIdleMotion(int iQueuedFlag)
	{
		if(m_bDead == true)
			yield break;

		if(m_fIdle1MotionLength == 0.0f)
			m_fIdle1MotionLength = animation["Idle"].length;
		
		if(m_fIdle2MotionLength == 0.0f)
			m_fIdle2MotionLength = animation["Idle2"].length;

		MONSTERFWDSTATE_ state = MONSTERFWDSTATE_.IDLE_;

		if(m_FSM.currentState != null)
			state = m_FSM.currentStateFlag;

		int iIdleMotionNumber = 0;

		while(m_bDead == false && state == MONSTERFWDSTATE_.IDLE_)
		{
			// Idle gets four times its length as weight. With Idle at 1 s and Idle2 at 2 s, the
			// draw spans [0, 6) and values below 4 pick Idle, about two draws in three.
			float fRandom = Random.Range(0.0f, m_fIdle2MotionLength + m_fIdle1MotionLength * 4.0f);
			float fWaitMotionTime = 0.0f;
			string strMotionName = string.Empty;
			int iNowIdleMotion;

			if(fRandom < m_fIdle1MotionLength * 4.0f)
			{
				fWaitMotionTime = m_fIdle1MotionLength;
				strMotionName = "Idle";
				iNowIdleMotion = 1;
			}
			else
			{
				fWaitMotionTime = m_fIdle2MotionLength;
				strMotionName = "Idle2";
				iNowIdleMotion = 2;
			}

            // Play is called only when the choice changes; drawing the same clip again just waits
            // another length.
            if(iNowIdleMotion != iIdleMotionNumber)
			{

				// Only the first change honours the queued flag, so a death or dodge clip finishes
				// before idle starts.
				if(iQueuedFlag == 1)
				{
					animation.PlayQueued(strMotionName);
					iQueuedFlag = 0;
				}
				else
				{
					animation.Play(strMotionName);
				}
			}
            

			iIdleMotionNumber = iNowIdleMotion;

			yield return new WaitForSeconds(fWaitMotionTime);
		}
	}

	/// <summary>
	/// Computes a scale curve over 0.5 s that rises from 1 to 1.5 at 0.25 s, then eases to 1.25.
	/// The final assignment fixes the scale at 1.25.
	/// </summary>
	private IEnumerator Growth()
	{
		float fTime = 0.0f;
		Vector3 vLocalScale = Vector3.one;

		bool bGrowth = false;

		while(fTime <= 0.5f)
		{
			yield return null;

			fTime += Time.deltaTime;

			float fScale = fTime > 0.25f ? Mathf.Lerp(1.75f, 1.25f, fTime / 0.5f) : Mathf.Lerp(1.0f, 2.0f, fTime / 0.5f);
			vLocalScale.x = fScale;
			vLocalScale.y = fScale;
			vLocalScale.z = fScale;

			if(bGrowth == true)
				transform.localScale = vLocalScale;
		}

		vLocalScale.x = 1.25f;
		vLocalScale.y = 1.25f;
		vLocalScale.z = 1.25f;
		transform.localScale = vLocalScale;
		
	}

	/// <summary>
	/// Restarts the angry effect at the current hit point, stopping an instance that is still
	/// active so the effect replays from its start.
	/// </summary>
	public void CallAngryEff()
	{
		m_bAngryEffCall = true;
		
		

		if(m_AngryEffCaller.GetEffect() != null && m_AngryEffCaller.GetEffect().gameObject.activeSelf == true)
		{
			m_AngryEffCaller.Stop();
		}
		

		m_AngryEffCaller.Play(GetHitEffectPoint());
	}

	/// <summary>
	/// Builds the FSM before loading the three effect callers. This must run before PlaceObj,
	/// Update or FixedUpdate touch m_FSM.
	/// </summary>
	public override void InitObject()
	{
		base.InitObject();
		this._InitState();
		m_ShootDeadEffCaller.InitEffectCaller(m_strShootDeadName, EFFECTCALLTYPE_.ATTACH_, null);
		m_SlashEffCaller.InitEffectCaller(m_strSlashEffCaller, EFFECTCALLTYPE_.ATTACH_, null);
		m_AngryEffCaller.InitEffectCaller(m_strAngryEffCaller, EFFECTCALLTYPE_.ATTACH_, null);
	}
	
	protected virtual void OnDestroy()
	{
		m_FSM.OnDestroyEntity();
		
		if(m_ShootDeadEffCaller != null)
		{
			m_ShootDeadEffCaller.UnloadEffect();
		}
		if(m_SlashEffCaller != null)
		{
			m_SlashEffCaller.UnloadEffect();
		}
		if(m_AngryEffCaller != null)
		{
			m_AngryEffCaller.UnloadEffect();
		}
        
       
	}

	protected override void Update()
	{
		base.Update();


		// After game over, the FSM keeps updating only while a non-idle state runs, so hit and
		// death sequences can finish.
		if(m_bGameOver == false || (m_FSM.currentState != null && m_FSM.currentStateFlag != MONSTERFWDSTATE_.IDLE_))
		{
			m_FSM.Update();
		}

		MonsterPoisoning();
		
        
	}

	/// <summary>
	/// While poison time remains, every frame deals 1 damage through _ProcessHit, overwriting
	/// m_attData damage and clearing its critical flag.
	/// </summary>
	void MonsterPoisoning()
	{
		if(poisoningtime >0)
		{
			poisoningtime -= Time.deltaTime;
			m_attData.iDamage = 1;
			m_attData.bCritical = false;
			this._ProcessHit();
		}
	}


	void FixedUpdate()
	{
		
		// During a launch this method owns the physics rather than the FSM. Velocity is forced to
		// (0, 0, 17) each step until two seconds pass, about 34 units of travel, and then the
		// launch ends.
		if(m_bShootDead)
		{
			m_fShootDeadTime += Time.fixedDeltaTime;

			if(m_fShootDeadTime > 2.0f)
			{
				_EndShootDead();
			}
			else
			{
				this.rigidbody.velocity = m_vShootDeadVelo;
			}
		}
		else
		{
			m_FSM.FixedUpdate();
		}
	}

	/// <summary>
	/// Floating text appears 0.7 units above the monster.
	/// </summary>
	public override Vector3 floatingTextOffset
	{
		get
		{
			return m_vFloatingTextOffset;
		}
	}

}
