// Stand-in for Unity's yield instructions: Coroutine, WaitForSeconds (scaled time), WaitForEndOfFrame,
// WaitForFixedUpdate and AsyncOperation (level loading). Engine runs them.
using System.Collections;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_Owner;
		internal IEnumerator m_Routine;
		internal string m_MethodName;
		internal object m_Wait;
		internal float m_ResumeAt;
		internal int m_Frame;
		internal bool m_Done;
		internal Coroutine m_Parent;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public class AsyncOperation : YieldInstruction, IAsyncWait
	{
		internal string m_Level;
		internal bool m_Additive;
		internal bool m_Done;
		public bool isDone { get { return m_Done; } }
		public float progress { get { return m_Done ? 1f : 0f; } }
		/// <summary>
		/// This is ignored here: the level still loads at the frame's end, while Unity holds it at
		/// 0.9 until this is true.
		/// </summary>
		public bool allowSceneActivation { get; set; } = true;
	}
}
