// Stand-in for the CharacterShadow plug-in (a projected character shadow drawn by a camera's render callbacks).
// The shadow is not rendered by the stand-in engine, so the callbacks exist to be called and draw nothing.
using UnityEngine;

public class CharacterShadow : MonoBehaviour
{
	/// <summary>Before the shadow camera culls: the shadow would be set up here; nothing is drawn.</summary>
	public void OnPreCull() { }

	/// <summary>After the shadow camera renders: the shadow would be finished here; nothing is drawn.</summary>
	public void OnPostRender() { }
}
