// Stand-in for UnityEngine.Object: the base of every engine object (name, Unity's "destroyed is null", Destroy, Instantiate).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int s_NextId = 1;
		readonly int m_Id = s_NextId++;
		internal bool m_Destroyed;
		string m_Name = "";

		public virtual string name { get { return m_Name; } set { m_Name = value ?? ""; } }
		public HideFlags hideFlags { get; set; }
		public int GetInstanceID() { return m_Id; }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }
		public override int GetHashCode() { return m_Id; }
		public override bool Equals(object other) { return other is Object o ? this == o : other == null && !this; }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_Destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj)) return;
			Engine.ScheduleDestroy(obj, t);
		}
		public static void DestroyImmediate(Object obj) { if (!IsNull(obj)) Engine.DestroyNow(obj); }
		/// <summary>
		/// The flag is ignored and an asset is destroyed like any object, whereas Unity refuses to
		/// destroy an asset unless the flag is true.
		/// </summary>
		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) { DestroyImmediate(obj); }
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			// A child target marks its whole root hierarchy here, whereas Unity applies this only
			// to a root object and warns for a child.
			if (go != null) go.transform.root.gameObject.m_DontDestroy = true;
		}

		public static Object Instantiate(Object original) { return Engine.Clone(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Engine.Clone(original, position, rotation); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Clone(original, null, null); }

		public static Object FindObjectOfType(Type type)
		{
			foreach (Object o in Engine.FindAll(type, false)) return o;
			return null;
		}
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object[] FindObjectsOfType(Type type) { return Engine.FindAll(type, false).ToArray(); }
		public static T[] FindObjectsOfType<T>() where T : Object { return Engine.FindAll(typeof(T), false).ConvertAll(o => (T)o).ToArray(); }

		// Assets (textures, materials, ...) are copied field by field; game objects through Engine.Clone.
		internal virtual Object CloneAsset() { Object o = (Object)MemberwiseClone(); o.m_Destroyed = false; return o; }
	}

	[Flags]
	public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSave = 4, NotEditable = 8, HideAndDontSave = 13 }
}
