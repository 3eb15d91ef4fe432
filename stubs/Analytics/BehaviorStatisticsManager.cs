// Stand-in for the game's analytics service wrapper (TalkingData-style events): every event is only logged.
using UnityEngine;

public class BehaviorStatisticsManager
{
	static BehaviorStatisticsManager s_Instance;

	public static BehaviorStatisticsManager GetInstance()
	{
		return s_Instance ?? (s_Instance = new BehaviorStatisticsManager());
	}

	public void TDOnBegin(string id) { Debug.Log("analytics begin " + id); }
	public void TDOnCompleted(string id) { Debug.Log("analytics completed " + id); }
	public void TDOnEvent(string id) { Debug.Log("analytics event " + id); }
	public void AddEvent(string id, string label) { Debug.Log("analytics event " + id + " " + label); }
}
