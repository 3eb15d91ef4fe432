// Stand-in for UnityEngine.GameObject: a named object in the scene with a transform, components, layer and active state.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal bool m_ActiveSelf = true;
		internal bool m_DontDestroy;
		internal bool m_IsAsset;
		Transform m_Transform;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, false) { }
		public GameObject(string name, params Type[] components) : this(name, false)
		{
			foreach (Type t in components) AddComponent(t);
		}
		internal GameObject(string name, bool asset)
		{
			this.name = name;
			m_IsAsset = asset;
			m_Transform = new Transform();
			m_Transform.m_GameObject = this;
			m_Components.Add(m_Transform);
			if (!asset) Engine.Register(this);
		}

		public Transform transform { get { return m_Transform; } }
		public GameObject gameObject { get { return this; } }
		public int layer { get; set; }
		public string tag { get; set; } = "Untagged";
		public bool CompareTag(string t) { return tag == t; }
		public bool activeSelf { get { return m_ActiveSelf; } }
		public bool activeInHierarchy
		{
			get { return !m_IsAsset && !m_Destroyed && m_ActiveSelf && (m_Transform.parent == null || m_Transform.parent.gameObject.activeInHierarchy); }
		}
		[Obsolete("use activeSelf / SetActive")]
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
		public bool isStatic { get; set; }

		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value) return;
			bool was = activeInHierarchy;
			m_ActiveSelf = value;
			Engine.ActivationChanged(this, was);
		}
		public void SetActiveRecursively(bool state)
		{
			foreach (Transform t in m_Transform.GetComponentsInChildren<Transform>(true)) t.gameObject.SetActive(state);
		}

		public Component AddComponent(Type type) { return Engine.AddComponent(this, type, true); }
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(string className) { return AddComponent(Engine.FindType(className)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_Components) if (type.IsInstanceOfType(c) && !c.m_Destroyed) return c;
			return null;
		}
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(string type)
		{
			foreach (Component c in m_Components) if (c.GetType().Name == type && !c.m_Destroyed) return c;
			return null;
		}
		public Component[] GetComponents(Type type) { return Collect(type, false, true, false).ToArray(); }
		public T[] GetComponents<T>() { return Collect(typeof(T), false, true, false).ConvertAll(c => (T)(object)c).ToArray(); }
		public Component GetComponentInChildren(Type type) { List<Component> l = Collect(type, true, false, true); return l.Count > 0 ? l[0] : null; }
		public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T)); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) { return Collect(type, true, includeInactive, false).ToArray(); }
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return Collect(typeof(T), true, includeInactive, false).ConvertAll(c => (T)(object)c).ToArray(); }
		/// <summary>
		/// Unlike Unity, which returns only components on active game objects here, this stub also
		/// returns a component found on an inactive object or on an inactive parent.
		/// </summary>
		public Component GetComponentInParent(Type type)
		{
			for (Transform t = m_Transform; t != null; t = t.parent)
			{
				Component c = t.gameObject.GetComponent(type);
				if (c != null) return c;
			}
			return null;
		}
		public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }

		internal List<Component> Collect(Type type, bool children, bool includeInactive, bool first)
		{
			List<Component> list = new List<Component>();
			CollectInto(list, type, children, includeInactive, first);
			return list;
		}
		void CollectInto(List<Component> list, Type type, bool children, bool includeInactive, bool first)
		{
			if (!includeInactive && children && !activeInHierarchy) return;
			foreach (Component c in m_Components)
			{
				if (first && list.Count > 0) return;
				if (!c.m_Destroyed && type.IsInstanceOfType(c)) list.Add(c);
			}
			if (!children) return;
			foreach (Transform child in m_Transform.m_Children.ToArray()) child.gameObject.CollectInto(list, type, true, includeInactive, first);
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!Engine.SendToObject(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
		public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool any = false;
			foreach (Transform t in m_Transform.GetComponentsInChildren<Transform>()) any |= Engine.SendToObject(t.gameObject, methodName, parameter);
			if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
		}
		public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool any = false;
			for (Transform t = m_Transform; t != null; t = t.parent) any |= Engine.SendToObject(t.gameObject, methodName, value);
			if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessageUpwards " + methodName + " has no receiver!");
		}

		// Unity 4 shortcut properties.
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

		/// <summary>An active object by name, or by a path of names from a root ("a/b").</summary>
		public static GameObject Find(string name)
		{
			bool rooted = name.StartsWith("/");
			string path = name.TrimStart('/');
			foreach (GameObject go in Engine.SceneObjects())
			{
				if (!go.activeInHierarchy) continue;
				if (path.IndexOf('/') < 0) { if (go.name == path && (!rooted || go.transform.parent == null)) return go; continue; }
				if (go.transform.parent != null) continue;
				string[] parts = path.Split(new[] { '/' }, 2);
				if (go.name != parts[0]) continue;
				Transform t = go.transform.Find(parts[1]);
				if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}
		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
		public static GameObject FindGameObjectWithTag(string tag)
		{
			GameObject[] all = FindGameObjectsWithTag(tag);
			return all.Length > 0 ? all[0] : null;
		}
		/// <summary>
		/// An undefined tag gives an empty array here, and so null from the single-object finders
		/// above, whereas Unity throws a UnityException for a tag that is not defined.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.SceneObjects().FindAll(g => g.activeInHierarchy && g.tag == tag).ToArray();
		}
	}

	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }
}
