using System.Collections;
using UnityEngine;

/// <summary>
/// Animation helpers.
/// </summary>
public static class AnimationExtension
{
	/// <summary>
	/// Plays the clip; with useTimeScale false the coroutine steps it on real time, so it runs while the game is
	/// frozen (timeScale 0), and ends with the clip.
	/// </summary>
	public static IEnumerator Play(this Animation animation, string clip, bool useTimeScale)
	{
		animation.Play(clip);
		if (useTimeScale)
			yield break;
		AnimationState state = animation[clip];
		state.speed = 0.0f;
		while (state.time < state.length)
		{
			state.time += Time.unscaledDeltaTime;
			yield return null;
		}
		state.speed = 1.0f;
		animation.Stop(clip);
	}
}
