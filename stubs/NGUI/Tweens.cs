// Stand-in for the NGUI UI library's tweens: UITweener and TweenPosition, TweenAlpha, TweenScale, TweenRotation.
// A tween waits its delay, then moves a value from "from" to "to" over its duration as real time passes; at the
// end of a Once tween it switches itself off and runs its onFinished delegates with UITweener.current set to it.
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Style { Once, Loop, PingPong }
	public enum Method { Linear, EaseIn, EaseOut, EaseInOut, BounceIn, BounceOut }

	/// <summary>The tween whose onFinished list is running, else null.</summary>
	public static UITweener current;

	public Method method = Method.Linear;
	public Style style = Style.Once;
	public float delay;
	public float duration = 1f;
	/// <summary>UI tweens run on real (unscaled) time unless told otherwise, so they go on while the game is paused.</summary>
	public bool ignoreTimeScale = true;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	float m_Factor;              // 0 at "from", 1 at "to"
	float m_Direction = 1f;      // +1 forward, -1 backward
	bool m_Started;
	float m_Waited;              // time spent in the delay since the (re)start

	/// <summary>Starts (or continues) the tween forward or backward.</summary>
	public void Play(bool forward)
	{
		m_Direction = forward ? 1f : -1f;
		enabled = true;
	}

	/// <summary>Plays the tween forward.</summary>
	public void PlayForward() { Play(true); }

	/// <summary>Puts the tween back at its starting point (the "from" end when playing forward) and waits its delay again.</summary>
	public void ResetToBeginning()
	{
		m_Started = false;
		m_Waited = 0f;
		m_Factor = m_Direction < 0f ? 1f : 0f;
		OnUpdate(Ease(m_Factor));
	}

	void Update()
	{
		float dt = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		if (!m_Started) { m_Started = true; m_Waited = 0f; }
		if (m_Waited < delay)
		{
			m_Waited += dt;
			if (m_Waited < delay) return;
			dt = m_Waited - delay;   // the part of this frame past the delay
		}

		m_Factor += (duration > 0f ? dt / duration : 1f) * m_Direction;
		if (style == Style.Loop)
		{
			if (m_Factor > 1f) m_Factor -= (float)Math.Floor(m_Factor);
			else if (m_Factor < 0f) m_Factor -= (float)Math.Floor(m_Factor);
		}
		else if (style == Style.PingPong)
		{
			if (m_Factor > 1f) { m_Factor = 1f - (m_Factor - (float)Math.Floor(m_Factor)); m_Direction = -m_Direction; }
			else if (m_Factor < 0f) { m_Factor = -m_Factor; m_Factor -= (float)Math.Floor(m_Factor); m_Direction = -m_Direction; }
		}

		if (style == Style.Once && (m_Direction > 0f ? m_Factor >= 1f : m_Factor <= 0f))
		{
			m_Factor = Mathf.Clamp01(m_Factor);
			OnUpdate(Ease(m_Factor));
			// Switched off before the delegates run, so a delegate that plays the tween again keeps it running.
			enabled = false;
			m_Started = false;
			UITweener before = current;
			current = this;
			try { EventDelegate.Execute(onFinished); }
			finally { current = before; }
			return;
		}
		OnUpdate(Ease(m_Factor));
	}

	/// <summary>The eased progress for a linear one (0..1).</summary>
	float Ease(float t)
	{
		switch (method)
		{
			case Method.EaseIn: return t * t;
			case Method.EaseOut: return 1f - (1f - t) * (1f - t);
			case Method.EaseInOut: return t * t * (3f - 2f * t);
			case Method.BounceIn: return 1f - Bounce(1f - t);
			case Method.BounceOut: return Bounce(t);
			default: return t;
		}
	}

	// Falls to 1 and bounces three times, each bounce lower (parabolas of heights 1, 1/4, 1/16, 1/64 below 1).
	static float Bounce(float t)
	{
		const float k = 7.5625f;
		if (t < 1f / 2.75f) return k * t * t;
		if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return k * t * t + 0.75f; }
		if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return k * t * t + 0.9375f; }
		t -= 2.625f / 2.75f;
		return k * t * t + 0.984375f;
	}

	/// <summary>Sets the tweened value for the eased progress (0 = from, 1 = to).</summary>
	protected abstract void OnUpdate(float factor);
}

/// <summary>Tweens the object's localPosition.</summary>
public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float f) { transform.localPosition = from * (1f - f) + to * f; }
}

/// <summary>Tweens the alpha of the object's widget, or of its panel when it has no widget.</summary>
public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	protected override void OnUpdate(float f)
	{
		float a = from * (1f - f) + to * f;
		UIWidget w = GetComponent<UIWidget>();
		if (w != null) { w.alpha = a; return; }
		UIPanel p = GetComponent<UIPanel>();
		if (p != null) p.alpha = a;
	}
}

/// <summary>Tweens the object's localScale.</summary>
public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void OnUpdate(float f) { transform.localScale = from * (1f - f) + to * f; }
}

/// <summary>Tweens the object's localRotation between two sets of Euler angles (the angles are interpolated).</summary>
public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float f) { transform.localRotation = Quaternion.Euler(from * (1f - f) + to * f); }
}
