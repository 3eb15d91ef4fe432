using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An object of the runner level (monster, obstacle, item), set up once by InitObject when made.
/// baricateFallTriggerList holds the live fall triggers of barricades.
/// </summary>
public class DDObject : MonoBehaviour
{
	public static List<DDObject> baricateFallTriggerList = new List<DDObject>();

	public virtual void InitObject()
	{
	}
}
