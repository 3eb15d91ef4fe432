using UnityEngine;

namespace Lua
{
	/// <summary>
	/// GameObject helpers of the Lua binding, for finding, adding and removing children.
	/// </summary>
	public static class GameObjectExtension
	{
		/// <summary>
		/// The first object of that name, obj itself or below it at any depth, or null.
		/// </summary>
		public static GameObject GetChildByName(this GameObject obj, string name)
		{
			if (obj.name == name)
				return obj;
			foreach (Transform child in obj.transform)
			{
				GameObject found = child.gameObject.GetChildByName(name);
				if (found != null)
					return found;
			}
			return null;
		}

		/// <summary>
		/// Detaches the object of that name below obj (it is not destroyed).
		/// </summary>
		public static void removeChildName(this GameObject obj, string name)
		{
			GameObject child = obj.GetChildByName(name);
			if (child != null)
				child.transform.parent = null;
		}

		public static void AddChild(this GameObject obj, GameObject child)
		{
			child.transform.parent = obj.transform;
		}

		/// <summary>
		/// The component of that type name on obj or below it, or null.
		/// </summary>
		public static Component getComponentByChild(this GameObject obj, string typeName)
		{
			foreach (Transform t in obj.GetComponentsInChildren<Transform>(true))
			{
				Component c = t.gameObject.GetComponent(typeName);
				if (c != null)
					return c;
			}
			return null;
		}
	}
}
