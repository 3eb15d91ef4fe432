// Stand-in for the AMTween animation plug-in: ValueTo with its Hash arguments, ShakePosition, Stop, Pause, Resume. Each tween is an AMTween
// component added to the target object that does its work in Update and removes itself when done.
using System;
using System.Collections;
using UnityEngine;

public class AMTween : MonoBehaviour
{
	public enum EaseType { linear }

	float m_From, m_To, m_Time, m_Delay, m_Elapsed;
	string m_OnUpdate;

	/// <summary>
	/// Tweens a float on the target object. Arguments: "from", "to" (numbers), "time" (seconds, default 1),
	/// "delay" (seconds, default 0), "easetype" (linear), "onupdate" (name of a method of the target's scripts).
	/// After the delay, every frame sends the onupdate message with the current value to the target (no receiver
	/// needed) until the value reaches "to" after "time" seconds of game time; then the tween removes itself.
	/// </summary>
	public static void ValueTo(GameObject target, Hashtable args)
	{
		if (target == null || args == null) return;
		AMTween t = target.AddComponent<AMTween>();
		t.m_From = Number(args, "from", 0f);
		t.m_To = Number(args, "to", 0f);
		t.m_Time = Number(args, "time", 1f);
		t.m_Delay = Number(args, "delay", 0f);
		t.m_OnUpdate = args["onupdate"] as string;
	}

	/// <summary>A Hashtable from alternating names and values ("time", 1f, "to", 0f, ...); names are lower-cased.</summary>
	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable(args.Length / 2);
		if (args.Length % 2 != 0)
		{
			Debug.LogError("AMTween.Hash: an odd number of arguments");
			return h;
		}
		for (int i = 0; i < args.Length; i += 2) h[args[i].ToString().ToLowerInvariant()] = args[i + 1];
		return h;
	}

	static float Number(Hashtable args, string key, float fallback)
	{
		object v = args[key];
		return v == null ? fallback : Convert.ToSingle(v);
	}

	void Update()
	{
		if (s_Paused) return;
		m_Elapsed += Time.deltaTime;
		if (m_Shake)
		{
			if (m_Elapsed < m_Time)
			{
				transform.position = m_ShakeOrigin + new Vector3(UnityEngine.Random.Range(-m_ShakeAmount.x, m_ShakeAmount.x), UnityEngine.Random.Range(-m_ShakeAmount.y, m_ShakeAmount.y), UnityEngine.Random.Range(-m_ShakeAmount.z, m_ShakeAmount.z));
				return;
			}
			transform.position = m_ShakeOrigin;
			Destroy(this);
			return;
		}
		if (m_Elapsed < m_Delay) return;
		float t = m_Time > 0f ? Mathf.Clamp01((m_Elapsed - m_Delay) / m_Time) : 1f;
		float value = m_From + (m_To - m_From) * t;   // linear
		if (!string.IsNullOrEmpty(m_OnUpdate)) gameObject.SendMessage(m_OnUpdate, value, SendMessageOptions.DontRequireReceiver);
		if (t >= 1f)
		{
			enabled = false;
			Destroy(this);
		}
	}

	static bool s_Paused;
	bool m_Shake;
	Vector3 m_ShakeOrigin, m_ShakeAmount;

	/// <summary>Whether the tweens (the timeline) are paused.</summary>
	public static bool isPaused { get { return s_Paused; } }

	/// <summary>Shakes the object around its position by up to amount on each axis for time seconds, then puts it back.</summary>
	public static void ShakePosition(GameObject target, Vector3 amount, float time)
	{
		if (target == null) return;
		AMTween t = target.AddComponent<AMTween>();
		t.m_Shake = true;
		t.m_ShakeOrigin = target.transform.position;
		t.m_ShakeAmount = amount;
		t.m_Time = time;
		Debug.Log("AMTween.ShakePosition " + target.name + " " + time + " s");
	}

	/// <summary>Stops and removes every tween.</summary>
	public static void Stop()
	{
		foreach (AMTween t in FindObjectsOfType(typeof(AMTween)))
		{
			if (t.m_Shake) t.transform.position = t.m_ShakeOrigin;
			Destroy(t);
		}
		s_Paused = false;
		Debug.Log("AMTween.Stop");
	}

	public static void Pause() { s_Paused = true; Debug.Log("AMTween.Pause"); }

	public static void Resume() { s_Paused = false; Debug.Log("AMTween.Resume"); }
}
