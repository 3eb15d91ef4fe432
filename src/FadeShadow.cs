using System.Collections;
using UnityEngine;

/// <summary>
/// The full-screen shadow, kept across scenes: m_fAlpha 0 is clear, 1 is black. FadeOut darkens and FadeIn clears
/// the screen over the given seconds, then runs the callback.
/// </summary>
public class FadeShadow : MonoSingleton<FadeShadow>
{
	public float m_fAlpha = 0f;

	protected override void Awake()
	{
		base.Awake();
		DontDestroyOnLoad(gameObject);
	}

	public void FadeOut(EventDelegate.Callback callback, float fTime)
	{
		StartCoroutine(Fade(1f, callback, fTime));
	}

	public void FadeIn(EventDelegate.Callback callback, float fTime)
	{
		StartCoroutine(Fade(0f, callback, fTime));
	}

	private IEnumerator Fade(float fTarget, EventDelegate.Callback callback, float fTime)
	{
		float fFrom = m_fAlpha;
		for (float fT = 0f; fT < fTime; fT += Time.deltaTime)
		{
			m_fAlpha = Mathf.Lerp(fFrom, fTarget, fT / fTime);
			yield return null;
		}
		m_fAlpha = fTarget;
		if (callback != null)
			callback();
	}
}
