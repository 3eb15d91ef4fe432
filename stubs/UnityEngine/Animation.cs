// Stand-in for Unity's legacy Animation: named clips played over time (no bones move), with their animation
// events sent as messages. A clip that no art supplies is a blank placeholder of length 0.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

	public sealed class AnimationEvent
	{
		public float time;
		public string functionName;
		public string stringParameter;
		public float floatParameter;
		public int intParameter;
		public Object objectReferenceParameter;
	}

	public class AnimationClip : Object
	{
		readonly List<AnimationEvent> m_Events = new List<AnimationEvent>();
		public float length { get; set; }
		public float frameRate { get; set; } = 30f;
		public WrapMode wrapMode { get; set; }
		public bool legacy { get; set; } = true;
		public AnimationEvent[] events { get { return m_Events.ToArray(); } set { m_Events.Clear(); m_Events.AddRange(value); } }
		public void AddEvent(AnimationEvent evt) { m_Events.Add(evt); }
	}

	public sealed class AnimationState
	{
		internal bool m_Playing;
		public AnimationClip clip { get; internal set; }
		public string name { get; internal set; }
		public float length { get { return clip.length; } }
		public float time { get; set; }
		public float speed { get; set; } = 1f;
		public float weight { get; set; } = 1f;
		public bool enabled { get { return m_Playing; } set { m_Playing = value; } }
		public WrapMode wrapMode { get; set; }
		public float normalizedTime { get { return length > 0f ? time / length : 1f; } set { time = value * length; } }
	}

	public class Animation : Behaviour, IEnumerable
	{
		readonly List<AnimationState> m_States = new List<AnimationState>();
		AnimationClip m_Clip;
		public bool playAutomatically { get; set; } = true;
		public WrapMode wrapMode { get; set; }

		/// <summary>The default clip (a blank placeholder when no art gives one).</summary>
		public AnimationClip clip
		{
			get { return m_Clip ?? (m_Clip = new AnimationClip { name = gameObject.name }); }
			set { m_Clip = value; if (value != null && GetClip(value.name) == null) AddClip(value, value.name); }
		}
		public bool isPlaying { get { return m_States.Exists(s => s.m_Playing); } }
		public bool IsPlaying(string name) { AnimationState s = Find(name); return s != null && s.m_Playing; }

		AnimationState Find(string name) { return m_States.Find(s => s.name == name); }

		/// <summary>The state of a clip; a name no art supplies gets a blank clip of length 0.</summary>
		public AnimationState this[string name]
		{
			// An unknown name gives null in Unity; in this stub it adds a blank state of length 0.
			get { return Find(name) ?? AddState(new AnimationClip { name = name }, name); }
		}

		AnimationState AddState(AnimationClip c, string name)
		{
			RemoveClip(name);
			AnimationState s = new AnimationState { clip = c, name = name, wrapMode = c.wrapMode };
			m_States.Add(s);
			return s;
		}
		public void AddClip(AnimationClip clip, string newName) { AddState(clip, newName); }
		public void RemoveClip(string name) { m_States.RemoveAll(s => s.name == name); }
		public void RemoveClip(AnimationClip clip) { m_States.RemoveAll(s => s.clip == clip); }
		public AnimationClip GetClip(string name) { AnimationState s = Find(name); return s != null ? s.clip : null; }
		public int GetClipCount() { return m_States.Count; }
		public IEnumerator GetEnumerator() { return m_States.ToArray().GetEnumerator(); }

		public bool Play() { return Play(clip.name); }
		public bool Play(PlayMode mode) { return Play(); }
		public bool Play(string name) { return Play(name, PlayMode.StopSameLayer); }
		/// <summary>
		/// Unlike Unity, which returns false when no clip has that name, this stub adds a blank
		/// clip and returns true; it also stops every other state whatever the mode, where Unity's
		/// StopSameLayer stops only states on the same layer.
		/// </summary>
		public bool Play(string name, PlayMode mode)
		{
			AnimationState s = this[name];
			foreach (AnimationState o in m_States) if (o != s) o.m_Playing = false;
			if (!s.m_Playing) s.time = 0f;
			s.m_Playing = true;
			return true;
		}
		/// <summary>Plays the clip after the playing ones end (at once when none plays).</summary>
		public AnimationState PlayQueued(string name) { if (!isPlaying) Play(name); else m_Queued = name; return this[name]; }
		string m_Queued;
		/// <summary>
		/// Each CrossFade here switches at once and ignores fadeLength, unlike Unity, which blends
		/// over that time.
		/// </summary>
		public void CrossFade(string name) { Play(name); }
		public void CrossFade(string name, float fadeLength) { Play(name); }
		public void CrossFade(string name, float fadeLength, PlayMode mode) { Play(name); }
		public void Stop() { foreach (AnimationState s in m_States) { s.m_Playing = false; s.time = 0f; } }
		public void Stop(string name) { AnimationState s = Find(name); if (s != null) { s.m_Playing = false; s.time = 0f; } }
		public void Rewind(string name) { AnimationState s = Find(name); if (s != null) s.time = 0f; }
		/// <summary>
		/// Sample does nothing in this stub; in Unity it applies the current animation state to the
		/// object at once.
		/// </summary>
		public void Sample() { }

		void Start() { if (playAutomatically && m_Clip != null) Play(m_Clip.name); }

		// Advances playing clips, fires the events they pass and stops clips that reach their end.
		void Update()
		{
			foreach (AnimationState s in m_States.ToArray())
			{
				if (!s.m_Playing) continue;
				float from = s.time;
				s.time += Time.deltaTime * s.speed;
				foreach (AnimationEvent e in s.clip.events)
					if (e.time >= from && e.time < s.time || e.time == 0f && from == 0f && s.time > 0f)
						Engine.SendToObject(gameObject, e.functionName, Argument(e));
				WrapMode w = s.wrapMode != WrapMode.Default ? s.wrapMode : wrapMode;
				if (s.time < s.length) continue;
				if (w == WrapMode.Loop || w == WrapMode.PingPong) s.time = s.length > 0f ? s.time % s.length : 0f;
				else if (w != WrapMode.ClampForever) { s.m_Playing = false; s.time = 0f; }
			}
			if (m_Queued != null && !isPlaying) { Play(m_Queued); m_Queued = null; }
		}

		static object Argument(AnimationEvent e)
		{
			if (e.objectReferenceParameter != null) return e.objectReferenceParameter;
			if (!string.IsNullOrEmpty(e.stringParameter)) return e.stringParameter;
			if (e.intParameter != 0) return e.intParameter;
			if (e.floatParameter != 0f) return e.floatParameter;
			return null;
		}
	}
}
