using UnityEngine;

/// <summary>The camera that frames one hero's model on the lobby screens.</summary>
public class Focus3DCamera : MonoSingleton<Focus3DCamera>
{
	public Transform m_Target;

	public void FocusTarget(Transform target, Vector3 vLocalPos, Quaternion qtLocalRot)
	{
		m_Target = target;
		transform.parent = target;
		transform.localPosition = vLocalPos;
		transform.localRotation = qtLocalRot;
		gameObject.SetActive(true);
	}

	public void DisableCamera(bool bActive)
	{
		m_Target = null;
		transform.parent = null;
		gameObject.SetActive(bActive);
	}
}
