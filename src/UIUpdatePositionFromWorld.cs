using UnityEngine;

/// <summary>
/// Keeps a HUD widget over a point of the battle world: setting WorldPosition places the object at that point's
/// screen position seen through the game camera.
/// </summary>
public class UIUpdatePositionFromWorld : MonoBehaviour
{
	private Camera m_GameCamera;
	private Vector3 m_vWorldPosition;

	public void setGameCamera(Camera camera)
	{
		m_GameCamera = camera;
	}

	public Vector3 WorldPosition
	{
		get { return m_vWorldPosition; }
		set
		{
			m_vWorldPosition = value;
			transform.localPosition = m_GameCamera != null ? m_GameCamera.WorldToScreenPoint(value) : value;
		}
	}
}
