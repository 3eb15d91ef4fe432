/*
 * Forwards this camera's pre-cull and post-render callbacks to the CharacterShadow component on
 * the parent transform, looking it up on each call.
 */
using UnityEngine;

[AddComponentMenu("")]
public class CharacterShadowHelper : MonoBehaviour
{
	void OnPreCull()
	{
		CharacterShadow charShadow = (CharacterShadow)transform.parent.GetComponent(typeof(CharacterShadow));
		charShadow.OnPreCull();
	}
	
	//	 called after the character is rendered
	void OnPostRender()
	{
		CharacterShadow charShadow = (CharacterShadow)transform.parent.GetComponent(typeof(CharacterShadow));
		charShadow.OnPostRender();
	}
}
