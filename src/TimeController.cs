/*
 * Sets Time.timeScale each frame as the product of a base speed, a slow-motion factor and a pause
 * factor. During skill concentration it uses a separate scale that drains to zero instead.
 * st_Controller holds the most recently woken instance, which the static isPause and GetController
 * use. StartSlowMotion runs one coroutine that dips and then restores the motion factor.
 * ForceStopTimeFast resets every factor to normal.
 */
using UnityEngine;
using System.Collections;

public class TimeController : MonoBehaviour
{
	static TimeController st_Controller = null;
	private float m_fMaxMotionTime;

	public static bool isPause
	{
		get
		{
			if (st_Controller == null)
			{
				return false;
			}
			return st_Controller.isStop;
		}
	}
	
	/// <summary>
	/// Base speed selector: 0 is fast (2.5x), 1 is slow (0.15x), 2 is normal.
	/// </summary>
	int m_iTimeFast = 2;
	
	float m_FastTimeScale = 2.5f;
	float m_SlowTimeScale = 0.15f;
	float m_fStopTimeScale = 1.0f;
	float m_fMinTimeScale = 0.1f;
	float	m_fMotionScale = 1f;
	float m_fSkilScaleReduceTime = 0.3f;
	
	bool m_bControlTimeScale = true; 
	float m_fLastTimeScale = 1.0f;
	
	bool		m_bSkillTimeControl = false;
	float		m_fSkillTimeScale;
	
	const float s_fMotionTime = 0.5f;
	
	bool m_bControlTime = false;
	float m_fTimeControlActiveTime = 0f;

	void Awake()
	{
		st_Controller = this;		
	}

	public static TimeController GetController()
	{
		return st_Controller;
	}
	
	void _CheckTimeScaleKey()
	{
		// Only runs in cheat mode. The middle button toggles between slow and normal, and the
		// right button between fast and normal.
		if (Input.GetMouseButtonDown(2))
		{
			if (m_iTimeFast == 1)
			{
				m_iTimeFast = 2;
			}
			else
			{
				m_iTimeFast = 1;
			}
		}
		else if (Input.GetMouseButtonDown(1))
		{
			if (m_iTimeFast == 0)
			{
				m_iTimeFast = 2;
			}
			else
			{
				m_iTimeFast = 0;
			}
		}
		else
		{
			return;
		}
		if (m_iTimeFast > 2)
		{
			m_iTimeFast = 0;
		}
	}
	
	/// <summary>
	/// A pause is stored as a stop factor of 0, which drives the product in _UpdateTimeFast to
	/// zero.
	/// </summary>
	public bool isStop
	{
		get
		{
			if (m_fStopTimeScale==1.0f)
			{
				return false;
			}
			return true;
		}
		set
		{
			if (value)
			{
				m_fStopTimeScale = 0.0f;
			}
			else
			{
				m_fStopTimeScale = 1.0f;
			}
		}
	}
	
	void _UpdateTimeFast()
	{
		switch (m_iTimeFast)
		{
		case 0:Time.timeScale = m_FastTimeScale * m_fMotionScale * m_fStopTimeScale;break;
		case 1:Time.timeScale = m_SlowTimeScale * m_fMotionScale * m_fStopTimeScale ;break;
		case 2:Time.timeScale = m_fMotionScale * m_fStopTimeScale ;break;
		}
	}
	
	public void StartSlowMotion(float fTime)
	{
		if (m_bSkillTimeControl)
		{
			return;
		}
		// A request made while a slow motion is running is dropped unless it lasts at least 0.3
		// longer than the current one.
		if (m_bControlTime && fTime < m_fMaxMotionTime + 0.3f)
		{
			return;
		}
		m_fTimeControlActiveTime = 0f;
		m_fMaxMotionTime = fTime;
		
		StopAllCoroutines();
		StartCoroutine(_ControlTimeScale());
	}
	
	const float	m_fChargeRelatedTime = 0.45f;
	IEnumerator	_ControlTimeScale()
	{
		m_bControlTime = true;
		float	fTime = 0.0f;
		float	fT = 0.0f;
		// Lerp(0.1, 1, 0.5) gives 0.55. With fTime 2, the first wait is 2*0.45*0.55 = 0.495 s of
		// scaled time, then a factor of 0.1 is held for 2*0.1*0.1 = 0.02 s.
		m_fMotionScale = Mathf.Lerp(m_fMinTimeScale,1f,s_fMotionTime);
		_UpdateTimeFast();

		yield return new WaitForSeconds(m_fMaxMotionTime * m_fChargeRelatedTime * m_fMotionScale);
		m_fMotionScale = m_fMinTimeScale;
		_UpdateTimeFast();

		yield return new WaitForSeconds(m_fMaxMotionTime * 0.1f * m_fMotionScale);

		// The ramp bound is recomputed with the current factor on each pass, so it grows as the
		// factor rises; with fTime 2 it starts at 2*0.45*0.1 = 0.09.
		while (fTime < m_fMaxMotionTime * m_fChargeRelatedTime * m_fMotionScale)
		{
			fT = fTime/(m_fMaxMotionTime * m_fChargeRelatedTime * m_fMotionScale);
			m_fMotionScale = Mathf.Lerp(m_fMinTimeScale,1f,fT);
			_UpdateTimeFast();
			fTime += Time.deltaTime;
			yield return null;
		}
		
		m_fMotionScale = 1f;
		_UpdateTimeFast();
		m_bControlTime = false;
	}
	
	void	OnDestroy()
	{
		StopAllCoroutines();
		// Resets the time scale so that destroying the controller does not leave the game slowed
		// or paused.
		Time.timeScale = 1f;
	}

	/**
	 * @brief	控制遊戲速度的程式
	 */
	void Update ()
	{		
		if (!m_bControlTimeScale)
		{
			return;
		}
		if (MonoSingleton<DDGameManager>.isCreated && MonoSingleton<DDGameManager>.instance.m_bCheatMode)
		{
			_CheckTimeScaleKey();
		}
		if (m_bSkillTimeControl)
		{
			UpdateSkillAct();
		}
		else
		{
			_UpdateTimeFast();
		}
		if (m_fMotionScale != 1f)
		{
			m_fTimeControlActiveTime += Time.deltaTime;
		}
	}
	
	
	public void	ForceStopTimeFast()
{
	StopAllCoroutines();
	Time.timeScale = 1.0f;
		m_iTimeFast = 2;
		m_fMotionScale = 1f;
		m_bControlTime = false;
		isStop = false;
		
		m_fSkillTimeScale = 1f;
}
	
	public void StartSkillConcentrateAct()
	{
		ForceStopTimeFast();
		m_bSkillTimeControl = true;
	}
	
	public void	EndSkillConcentrateAct()
	{
		m_bSkillTimeControl = false;
	}
	
	void	UpdateSkillAct()
	{
		if (!isPause)
		{
			// Drains from 1 (set by ForceStopTimeFast) to 0 in 0.3 s of real time, independent of
			// the current time scale, and holds while paused.
			m_fSkillTimeScale -= Time.unscaledDeltaTime/m_fSkilScaleReduceTime;
		}
		if (m_fSkillTimeScale < 0f)
		{
			m_fSkillTimeScale = 0f;
		}
		Time.timeScale = m_fSkillTimeScale;
	}
	
	public bool	controlTimeScale
	{
		get { return m_bControlTimeScale; }
		// Disabling remembers the current timeScale and makes Update do nothing; re-enabling
		// restores the remembered value.
		set
		{
			m_bControlTimeScale = value; 
			if (value)
			{
				Time.timeScale = m_fLastTimeScale;
			}
			else
			{
				m_fLastTimeScale = Time.timeScale;
			}
		}
				                           
	}
}
