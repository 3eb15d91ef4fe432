using UnityEngine;

/// <summary>
/// The node the camera chases on the ground plane; RevisionNodePosition puts it back over the party.
/// </summary>
public class ChaseXZNode : MonoSingleton<ChaseXZNode>
{
	public static ChaseXZNode GetChaseNode()
	{
		return instance;
	}

	public void RevisionNodePosition()
	{
		Vector3 vParty = DDPartySystem.system.transform.position;
		transform.position = new Vector3(vParty.x, transform.position.y, vParty.z);
	}
}
