// Stand-in for the DOTween tweening plug-in (namespace DG.Tweening): DOTween.To over a float getter/setter and
// OnComplete and Kill. A tween runs on a hidden runner object, advancing with game time each frame, linear.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public delegate T DOGetter<out T>();
	public delegate void DOSetter<in T>(T pNewValue);
	public delegate void TweenCallback();

	public class Tweener
	{
		internal float m_From, m_To, m_Duration, m_Elapsed;
		internal DOSetter<float> m_Setter;
		internal TweenCallback m_OnComplete;
	}

	public static class DOTween
	{
		/// <summary>Tweens the value from its current value to endValue over duration seconds.</summary>
		public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
		{
			Tweener t = new Tweener { m_From = getter(), m_To = endValue, m_Duration = duration, m_Setter = setter };
			DOTweenRunner.Add(t);
			return t;
		}
	}

	public static class TweenSettingsExtensions
	{
		public static Tweener OnComplete(this Tweener t, TweenCallback action)
		{
			t.m_OnComplete = action;
			return t;
		}
	}

	public static class TweenExtensions
	{
		/// <summary>Stops the tween where it is, without its OnComplete.</summary>
		public static void Kill(this Tweener t)
		{
			DOTweenRunner.Remove(t);
		}
	}

	/// <summary>The object that advances the live tweens each frame.</summary>
	public class DOTweenRunner : MonoBehaviour
	{
		static DOTweenRunner s_Runner;
		readonly List<Tweener> m_Tweens = new List<Tweener>();

		internal static void Add(Tweener t)
		{
			if (s_Runner == null)
			{
				GameObject go = new GameObject("[DOTween]");
				DontDestroyOnLoad(go);
				s_Runner = go.AddComponent<DOTweenRunner>();
			}
			s_Runner.m_Tweens.Add(t);
		}

		internal static void Remove(Tweener t)
		{
			if (s_Runner != null) s_Runner.m_Tweens.Remove(t);
		}

		void Update()
		{
			foreach (Tweener t in m_Tweens.ToArray())
			{
				t.m_Elapsed += Time.deltaTime;
				float k = t.m_Duration > 0f ? Mathf.Clamp01(t.m_Elapsed / t.m_Duration) : 1f;
				t.m_Setter(t.m_From + (t.m_To - t.m_From) * k);
				if (k < 1f) continue;
				m_Tweens.Remove(t);
				if (t.m_OnComplete != null) t.m_OnComplete();
			}
		}

		void OnDestroy() { if (s_Runner == this) s_Runner = null; }
	}
}
