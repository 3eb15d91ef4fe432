// Stand-in for the NGUI UI library's EventDelegate: a call kept for later, either a script and the name of one of
// its methods (public or not, called the way Unity calls a message) or a plain C# callback.
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class EventDelegate
{
	public delegate void Callback();

	[SerializeField] MonoBehaviour m_Target;
	[SerializeField] string m_MethodName;
	[NonSerialized] Callback m_Callback;

	public EventDelegate() { }
	public EventDelegate(Callback call) { m_Callback = call; }
	public EventDelegate(MonoBehaviour target, string methodName)
	{
		m_Target = target;
		m_MethodName = methodName;
	}

	/// <summary>
	/// Makes the call: the callback, or the target's method by name with no argument (skipped when the target
	/// has been destroyed). False when there was nothing to call.
	/// </summary>
	public bool Execute()
	{
		if (m_Callback != null)
		{
			m_Callback();
			return true;
		}
		if (m_Target != null && !string.IsNullOrEmpty(m_MethodName))
		{
			if (!Engine.Send(m_Target, m_MethodName))
				Debug.LogError("EventDelegate: " + m_Target.GetType().Name + " has no method " + m_MethodName);
			return true;
		}
		return false;
	}

	/// <summary>Executes every delegate of the list in order.</summary>
	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		for (int i = 0; i < list.Count; ++i)
		{
			EventDelegate d = list[i];
			if (d != null) d.Execute();
		}
	}

	/// <summary>Adds a delegate for the callback to the list unless one for it is already there; gives back that delegate.</summary>
	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		if (list == null) return null;
		foreach (EventDelegate d in list)
			if (d != null && d.m_Callback != null && d.m_Callback.Equals(callback)) return d;
		EventDelegate added = new EventDelegate(callback);
		list.Add(added);
		return added;
	}
}
