// Stand-in for Unity's Collision: what a collision message carries (sent by the host or a test; no physics).
namespace UnityEngine
{
	public class Collision
	{
		public GameObject gameObject;
		public Collider collider;
		public Transform transform { get { return gameObject != null ? gameObject.transform : null; } }
	}
}
