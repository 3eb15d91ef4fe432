// Stand-in for the CharacterShadow plug-in (a projected character shadow drawn by a camera's render callbacks).
// The shadow is not rendered by the stand-in engine: the callbacks only count the shadows that would be drawn.
using UnityEngine;

public class CharacterShadow : MonoBehaviour
{
	/// <summary>Shadows drawn so far: each OnPostRender that follows an OnPreCull.</summary>
	public int drawnCount;
	bool m_Culled;

	/// <summary>Before the shadow camera culls: the shadow would be set up here.</summary>
	public void OnPreCull() { m_Culled = true; }

	/// <summary>After the shadow camera renders: the shadow would be finished here.</summary>
	public void OnPostRender()
	{
		if (m_Culled) drawnCount++;
		m_Culled = false;
	}
}
