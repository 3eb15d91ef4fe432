// The stand-in engine's own machinery (not a Unity API): the scene's objects, messages found by name as Unity
// finds them, the frame loop, coroutines, Invoke, Destroy at the end of the frame, Instantiate as a copy, level
// loading, and "prefab" building for a component type. Shared by the host and the tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>One frame is 1/30 s of unscaled time.</summary>
		public const float FrameTime = 1f / 30f;

		static readonly List<GameObject> s_Objects = new List<GameObject>();
		static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		static readonly List<InvokeItem> s_Invokes = new List<InvokeItem>();
		static readonly List<KeyValuePair<Object, float>> s_PendingDestroy = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, MethodInfo[]> s_Methods = new Dictionary<string, MethodInfo[]>();
		static readonly List<AsyncOperation> s_PendingLevels = new List<AsyncOperation>();
		static readonly Assembly s_StubAssembly = typeof(Engine).Assembly;

		/// <summary>Raised after a level has been loaded, with its name: what a scene file would then build.</summary>
		public static event Action<string> levelLoaded;

		class InvokeItem { public MonoBehaviour target; public string method; public float due, repeat; }

		// ---------------------------------------------------------------- scene
		internal static void Register(GameObject go) { s_Objects.Add(go); }
		internal static List<GameObject> SceneObjects() { return s_Objects.FindAll(g => !g.m_Destroyed); }
		public static GameObject[] RootObjects() { return s_Objects.FindAll(g => !g.m_Destroyed && g.transform.parent == null).ToArray(); }

		internal static List<Object> FindAll(Type type, bool includeInactive)
		{
			List<Object> list = new List<Object>();
			foreach (GameObject go in SceneObjects())
			{
				if (!includeInactive && !go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) list.Add(go);
				foreach (Component c in go.m_Components) if (!c.m_Destroyed && type.IsInstanceOfType(c)) list.Add(c);
			}
			return list;
		}

		/// <summary>A type by its name (global, UnityEngine or full name) in the loaded assemblies.</summary>
		public static Type FindType(string name)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t = a.GetType(name) ?? a.GetType("UnityEngine." + name);
				if (t != null) return t;
			}
			return null;
		}

		internal static Component AddComponent(GameObject go, Type type, bool wake)
		{
			if (type == null) { Debug.LogError("AddComponent asking for invalid type"); return null; }
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (r.m_Type0 != null && go.GetComponent(r.m_Type0) == null) AddComponent(go, r.m_Type0, wake);
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_GameObject = go;
			go.m_Components.Add(c);
			if (wake && go.activeInHierarchy) Wake(c);
			return c;
		}

		static void Wake(Component c)
		{
			if (!c.m_Awoken)
			{
				c.m_Awoken = true;
				Send(c, "Awake");
			}
			if (c is Behaviour b && b.m_Enabled && !c.m_Destroyed && c.gameObject.activeInHierarchy) Send(c, "OnEnable");
		}

		static List<GameObject> Subtree(GameObject go)
		{
			List<GameObject> list = new List<GameObject> { go };
			for (int i = 0; i < list.Count; i++) foreach (Transform t in list[i].transform.m_Children) list.Add(t.gameObject);
			return list;
		}

		/// <summary>Sends Awake/OnEnable or OnDisable through the part of the hierarchy whose activeInHierarchy changed.</summary>
		internal static void ActivationChanged(GameObject go, bool was)
		{
			if (go.m_IsAsset || go.m_Destroyed || was == go.activeInHierarchy) return;
			if (!was)
			{
				foreach (GameObject g in Subtree(go))
					foreach (Component c in g.m_Components.ToArray())
						if (!c.m_Destroyed && g.activeInHierarchy) Wake(c);
				return;
			}
			// Going inactive: every object below that was active gets OnDisable and loses its coroutines.
			foreach (GameObject g in Subtree(go))
			{
				if (g != go && !WasActiveBelow(g, go)) continue;
				foreach (Component c in g.m_Components.ToArray())
				{
					if (c is Behaviour b && b.m_Enabled && c.m_Awoken && !c.m_Destroyed) Send(c, "OnDisable");
					if (c is MonoBehaviour m) StopCoroutines(m, x => true);
				}
			}
		}
		static bool WasActiveBelow(GameObject g, GameObject top)
		{
			for (Transform t = g.transform; t != null && t.gameObject != top; t = t.parent) if (!t.gameObject.m_ActiveSelf) return false;
			return true;
		}

		// ---------------------------------------------------------------- messages
		static MethodInfo[] Methods(Type type, string name)
		{
			string key = type.AssemblyQualifiedName + ":" + name;
			if (!s_Methods.TryGetValue(key, out MethodInfo[] found))
			{
				List<MethodInfo> list = new List<MethodInfo>();
				for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition && !list.Exists(x => x.GetBaseDefinition() == m.GetBaseDefinition())) list.Add(m);
				s_Methods[key] = found = list.ToArray();
			}
			return found;
		}

		static MethodInfo Pick(Type type, string name, object arg, bool hasArg)
		{
			MethodInfo none = null;
			foreach (MethodInfo m in Methods(type, name))
			{
				ParameterInfo[] p = m.GetParameters();
				if (p.Length == 0) { none = none ?? m; continue; }
				if (!hasArg) continue;
				if (arg == null ? !p[0].ParameterType.IsValueType : p[0].ParameterType.IsInstanceOfType(arg)) return m;
			}
			return none;
		}

		/// <summary>Calls the named method of a component (public or not) as a Unity message; a coroutine it returns is started. False when it has none.</summary>
		public static bool Send(Component c, string method, object arg = null, bool hasArg = false)
		{
			MethodInfo m = Pick(c.GetType(), method, arg, hasArg || arg != null);
			if (m == null) return false;
			try
			{
				object r = m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg });
				if (r is IEnumerator e && c is MonoBehaviour mb) StartCoroutine(mb, e, method);
			}
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			return true;
		}

		internal static object Invoke(Component c, string method, object arg, bool hasArg)
		{
			MethodInfo m = Pick(c.GetType(), method, arg, hasArg);
			if (m == null) { Debug.LogError("Method " + method + " not found on " + c.GetType().Name); return null; }
			try { return m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg }); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
		}

		internal static bool SendToObject(GameObject go, string method, object arg)
		{
			if (go == null || !go.activeInHierarchy) return false;
			bool any = false;
			foreach (Component c in go.m_Components.ToArray())
				if (c is MonoBehaviour && !c.m_Destroyed) any |= Send(c, method, arg, arg != null);
			return any;
		}

		// ---------------------------------------------------------------- coroutines
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null) return null;
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { m_Owner = owner, m_Routine = routine, m_MethodName = methodName };
			s_Coroutines.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			while (true)
			{
				bool moved;
				try { moved = c.m_Routine.MoveNext(); }
				// A coroutine that throws ends; one waiting on it is never resumed, as in Unity.
				catch (Exception e) { Debug.LogException(e); c.m_Parent = null; Finish(c); return; }
				if (c.m_Done) return;
				if (!moved) { Finish(c); return; }
				object y = c.m_Routine.Current;
				if (y is IEnumerator nested) y = StartCoroutine(c.m_Owner, nested, null);
				c.m_Wait = y;
				c.m_Frame = Time.frameCount;
				c.m_ResumeAt = y is WaitForSeconds w ? Time.time + w.m_Seconds : 0f;
				if (y is Coroutine child)
				{
					if (!child.m_Done) { child.m_Parent = c; return; }
					continue;
				}
				return;
			}
		}

		static void Finish(Coroutine c)
		{
			c.m_Done = true;
			s_Coroutines.Remove(c);
			Coroutine p = c.m_Parent;
			if (p != null && !p.m_Done && p.m_Wait == c) Step(p);
		}

		internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> which)
		{
			foreach (Coroutine c in s_Coroutines.ToArray())
				if (c.m_Owner == (object)owner && which(c)) { c.m_Done = true; s_Coroutines.Remove(c); }
		}

		static void RunCoroutines(Type phase)
		{
			foreach (Coroutine c in s_Coroutines.ToArray())
			{
				if (c.m_Done) continue;
				if (c.m_Owner.m_Destroyed) { c.m_Done = true; s_Coroutines.Remove(c); continue; }
				object w = c.m_Wait;
				Type kind = w is WaitForEndOfFrame || w is WaitForFixedUpdate ? w.GetType() : null;
				if (kind != phase) continue;
				if (w is Coroutine) continue;
				if (phase == null)
				{
					if (c.m_Frame >= Time.frameCount) continue;
					if (w is WaitForSeconds && Time.time < c.m_ResumeAt) continue;
					if (w is IAsyncWait a && !a.isDone) continue;
				}
				Step(c);
			}
		}

		// ---------------------------------------------------------------- Invoke
		internal static void AddInvoke(MonoBehaviour target, string method, float time, float repeat)
		{
			s_Invokes.Add(new InvokeItem { target = target, method = method, due = Time.time + time, repeat = repeat });
		}
		internal static void CancelInvoke(MonoBehaviour target, string method) { s_Invokes.RemoveAll(i => i.target == (object)target && (method == null || i.method == method)); }
		internal static bool IsInvoking(MonoBehaviour target, string method) { return s_Invokes.Exists(i => i.target == (object)target && (method == null || i.method == method)); }

		static void RunInvokes()
		{
			foreach (InvokeItem i in s_Invokes.ToArray())
			{
				if (i.target.m_Destroyed) { s_Invokes.Remove(i); continue; }
				if (Time.time < i.due || !s_Invokes.Contains(i)) continue;
				if (i.repeat < 0f) s_Invokes.Remove(i); else i.due += Math.Max(i.repeat, FrameTime);
				if (!Send(i.target, i.method)) Debug.LogError("Trying to Invoke method: " + i.target.GetType().Name + "." + i.method + " couldn't be called.");
			}
		}

		// ---------------------------------------------------------------- Destroy
		internal static void ScheduleDestroy(Object obj, float t) { s_PendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }

		internal static void DestroyNow(Object obj)
		{
			if (obj.m_Destroyed) return;
			if (obj is GameObject go) DestroyGameObject(go);
			else if (obj is Transform) Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
			else if (obj is Component c) DestroyComponent(c);
			else obj.m_Destroyed = true;
		}

		static void DestroyGameObject(GameObject go)
		{
			List<GameObject> tree = Subtree(go);
			foreach (GameObject g in tree)
				foreach (Component c in g.m_Components.ToArray())
					if (c is Behaviour b && b.m_Enabled && c.m_Awoken && g.activeInHierarchy && !c.m_Destroyed) Send(c, "OnDisable");
			foreach (GameObject g in tree)
				foreach (Component c in g.m_Components.ToArray())
				{
					if (c.m_Awoken && !c.m_Destroyed) Send(c, "OnDestroy");
					Release(c);
				}
			Transform parent = go.transform.parent;
			if (parent != null) parent.m_Children.Remove(go.transform);
			foreach (GameObject g in tree) { g.m_Destroyed = true; s_Objects.Remove(g); }
		}

		static void DestroyComponent(Component c)
		{
			if (c is Behaviour b && b.m_Enabled && c.m_Awoken && c.gameObject.activeInHierarchy) Send(c, "OnDisable");
			if (c.m_Awoken) Send(c, "OnDestroy");
			Release(c);
			c.gameObject.m_Components.Remove(c);
		}

		static void Release(Component c)
		{
			c.m_Destroyed = true;
			if (c is MonoBehaviour m) { StopCoroutines(m, x => true); CancelInvoke(m, null); }
		}

		static void RunDestroys()
		{
			foreach (KeyValuePair<Object, float> p in s_PendingDestroy.ToArray())
			{
				if (p.Value > Time.time) continue;
				s_PendingDestroy.Remove(p);
				if (p.Key) DestroyNow(p.Key);
			}
		}

		// ---------------------------------------------------------------- levels
		internal static AsyncOperation RequestLevel(string name, bool additive)
		{
			AsyncOperation op = new AsyncOperation { m_Level = name, m_Additive = additive };
			s_PendingLevels.Add(op);
			return op;
		}

		static void RunLevelLoads()
		{
			foreach (AsyncOperation op in s_PendingLevels.ToArray())
			{
				s_PendingLevels.Remove(op);
				if (!op.m_Additive)
					foreach (GameObject root in RootObjects()) if (!root.m_DontDestroy) DestroyNow(root);
				Application.s_LoadedLevelName = op.m_Level;
				Time.s_LevelLoadTime = Time.time;
				// The load completes at the end of the frame it was asked in, with progress going
				// straight from 0 to 1; a Unity async load can take several frames.
				op.m_Done = true;
				// No OnLevelWasLoaded message is sent here, while Unity sends it to the scene's
				// scripts after a level loads.
				levelLoaded?.Invoke(op.m_Level);
			}
		}

		// ---------------------------------------------------------------- frame loop
		/// <summary>Runs n frames of the game.</summary>
		public static void RunFrames(int n)
		{
			for (int i = 0; i < n; i++) Frame();
		}

		/// <summary>Runs frames until that much game time has passed (unscaled time while the game is paused).</summary>
		public static void RunFor(float seconds)
		{
			float start = Time.time, ustart = Time.unscaledTime;
			while (Time.timeScale > 0f ? Time.time - start < seconds : Time.unscaledTime - ustart < seconds) Frame();
		}

		static List<Behaviour> Live()
		{
			List<Behaviour> list = new List<Behaviour>();
			foreach (GameObject go in SceneObjects())
				if (go.activeInHierarchy)
					foreach (Component c in go.m_Components) if (c is Behaviour b && b.m_Enabled && c.m_Awoken && !c.m_Destroyed) list.Add(b);
			return list;
		}

		static void Broadcast(string message)
		{
			foreach (Behaviour b in Live())
			{
				if (b.m_Destroyed || !b.m_Enabled || !b.gameObject.activeInHierarchy) continue;
				if (!b.m_Started) { b.m_Started = true; Send(b, "Start"); if (b.m_Destroyed || !b.isActiveAndEnabled) continue; }
				Send(b, message);
			}
		}

		static void Frame()
		{
			Time.Advance();
			Input.BeginFrame();
			if (Time.timeScale > 0f)
			{
				// This runs once per frame on the 1/30 s step; Unity runs FixedUpdate on its own
				// fixed timestep (0.02 s by default), so zero, one or several times a frame.
				Broadcast("FixedUpdate");
				RunCoroutines(typeof(WaitForFixedUpdate));
			}
			Broadcast("Update");
			RunCoroutines(null);
			RunInvokes();
			Broadcast("LateUpdate");
			RunCoroutines(typeof(WaitForEndOfFrame));
			RunDestroys();
			RunLevelLoads();
			Input.EndFrame();
		}

		/// <summary>Destroys every object and forgets all state: a fresh start of the game.</summary>
		public static void Reset()
		{
			// Objects that OnDisable or OnDestroy make while the scene goes are destroyed too.
			for (int i = 0; i < 10 && RootObjects().Length > 0; i++)
				foreach (GameObject root in RootObjects()) DestroyNow(root);
			s_Objects.Clear(); s_Coroutines.Clear(); s_Invokes.Clear(); s_PendingDestroy.Clear(); s_PendingLevels.Clear();
			levelLoaded = null;
			Application.s_LoadedLevelName = "";
			Time.Reset();
			Input.Reset();
			PlayerPrefs.Reload();
		}

		// ---------------------------------------------------------------- Instantiate
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			if (src == null) { Object a = original.CloneAsset(); a.name = original.name + "(Clone)"; return a; }

			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			List<GameObject> tree = Subtree(src);
			foreach (GameObject g in tree)
			{
				GameObject n = new GameObject(g.name, true) { layer = g.layer, tag = g.tag };
				n.m_ActiveSelf = g.m_ActiveSelf;
				map[g] = n;
				map[g.transform] = n.transform;
				foreach (Component c in g.m_Components)
				{
					if (c is Transform || c.m_Destroyed) continue;
					Component nc = (Component)Activator.CreateInstance(c.GetType(), true);
					nc.m_GameObject = n;
					n.m_Components.Add(nc);
					map[c] = nc;
				}
			}
			foreach (GameObject g in tree)
			{
				GameObject n = (GameObject)map[g];
				Transform t = g.transform, nt = n.transform;
				if (g != src) nt.SetParent((Transform)map[t.parent], false);
				nt.localPosition = t.localPosition; nt.localRotation = t.localRotation; nt.localScale = t.localScale;
				foreach (Component c in g.m_Components)
					if (!(c is Transform) && !c.m_Destroyed) CopyFields(c, (Component)map[c], map);
			}
			GameObject root = (GameObject)map[src];
			root.name = src.name + "(Clone)";
			if (position.HasValue) root.transform.localPosition = position.Value;
			if (rotation.HasValue) root.transform.localRotation = rotation.Value;
			foreach (GameObject g in tree) { GameObject n = (GameObject)map[g]; n.m_IsAsset = false; Register(n); }
			ActivationChanged(root, false);
			return map[original];
		}

		static readonly Type[] s_EngineBases = { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour) };

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			if (from is Behaviour b) ((Behaviour)to).m_Enabled = b.m_Enabled;
			for (Type t = from.GetType(); t != null && Array.IndexOf(s_EngineBases, t) < 0; t = t.BaseType)
			{
				bool engineType = t.Assembly == s_StubAssembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute))) continue;
					if (!engineType && !IsSerialized(f)) continue;
					if (CopyValue(f.GetValue(from), map, 0, out object v)) f.SetValue(to, v);
				}
			}
		}

		internal static bool IsSerialized(FieldInfo f)
		{
			return !f.IsStatic && !f.IsInitOnly && !f.IsLiteral && !f.IsDefined(typeof(NonSerializedAttribute)) && (f.IsPublic || f.IsDefined(typeof(SerializeField)));
		}

		/// <summary>A copy of a serialized value with references into the copied hierarchy pointed at the copies; false when Unity would not serialize it.</summary>
		static bool CopyValue(object v, Dictionary<Object, Object> map, int depth, out object copy)
		{
			copy = v;
			// A null stays null; Unity's serializer does not keep null for a field of a
			// [Serializable] class type, so a Unity clone holds a fresh instance there.
			if (v == null) return true;
			if (v is Object o) { copy = map.TryGetValue(o, out Object m) ? m : o; return true; }
			Type t = v.GetType();
			// Any struct is copied as it is, even one without [Serializable]; Unity does not
			// serialize such a struct, so a Unity clone would not carry its value over.
			if (t.IsPrimitive || t.IsEnum || v is string || t.IsValueType) return true;
			if (depth > 8 || v is Delegate) return false;
			if (v is Array arr)
			{
				Array n = Array.CreateInstance(t.GetElementType(), arr.Length);
				for (int i = 0; i < arr.Length; i++) if (CopyValue(arr.GetValue(i), map, depth + 1, out object e)) n.SetValue(e, i);
				copy = n;
				return true;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList n = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v) n.Add(CopyValue(e, map, depth + 1, out object ce) ? ce : null);
				copy = n;
				return true;
			}
			if (!t.IsDefined(typeof(SerializableAttribute), false)) return false;
			object obj = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
			for (Type bt = t; bt != null && bt != typeof(object); bt = bt.BaseType)
				foreach (FieldInfo f in bt.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (CopyValue(f.GetValue(v), map, depth + 1, out object fv)) f.SetValue(obj, fv);
			copy = obj;
			return true;
		}

		// ---------------------------------------------------------------- prefab building
		/// <summary>
		/// Builds an object for a component type the way a scene would hand it over: it starts inactive, every
		/// serialized GameObject, Component or asset field that is null gets a child object (or blank asset) named
		/// after the field, arrays get the length asked for (default 0), then the object is activated.
		/// </summary>
		public static Component Build(Type type, IDictionary<string, int> arrayLengths = null)
		{
			GameObject go = new GameObject(type.Name);
			go.SetActive(false);
			Component c = AddComponent(go, type, true);
			Fill(c, arrayLengths ?? new Dictionary<string, int>(), 0);
			go.SetActive(true);
			return c;
		}
		public static T Build<T>(IDictionary<string, int> arrayLengths = null) where T : Component { return (T)Build(typeof(T), arrayLengths); }

		static void Fill(Component c, IDictionary<string, int> lengths, int depth)
		{
			for (Type t = c.GetType(); t != null && t.Assembly != s_StubAssembly; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!IsSerialized(f)) continue;
					Type ft = f.FieldType;
					if (ft.IsArray && Fillable(ft.GetElementType()))
					{
						Array cur = f.GetValue(c) as Array;
						if (cur != null && cur.Length > 0)
						{
							// A script's own sized array ("= new T[4]") gets its empty elements, as the scene holds them.
							for (int i = 0; i < cur.Length; i++)
								if (!(cur.GetValue(i) as Object)) cur.SetValue(Make(c, ft.GetElementType(), f.Name + "[" + i + "]", depth), i);
							continue;
						}
						lengths.TryGetValue(f.Name, out int n);
						Array arr = Array.CreateInstance(ft.GetElementType(), n);
						for (int i = 0; i < n; i++) arr.SetValue(Make(c, ft.GetElementType(), f.Name + "[" + i + "]", depth), i);
						f.SetValue(c, arr);
					}
					else if (Fillable(ft) && !(f.GetValue(c) as Object))
						f.SetValue(c, Make(c, ft, f.Name, depth));
				}
		}

		static bool Fillable(Type t) { return typeof(Object).IsAssignableFrom(t) && t != typeof(Object) && (!t.IsAbstract || Concrete(t) != null); }

		// An abstract component field (UITweener) holds one of its kinds in a scene: the first concrete one declared.
		static Type Concrete(Type t)
		{
			if (!t.IsAbstract) return t;
			if (!typeof(Component).IsAssignableFrom(t)) return null;
			return t.Assembly.GetTypes().FirstOrDefault(x => !x.IsAbstract && t.IsAssignableFrom(x));
		}

		static Object Make(Component owner, Type t, string name, int depth)
		{
			if (!typeof(GameObject).IsAssignableFrom(t) && !typeof(Component).IsAssignableFrom(t))
			{
				Object asset = (Object)Activator.CreateInstance(t, true);
				asset.name = name;
				return asset;
			}
			GameObject child = new GameObject(name);
			child.transform.SetParent(owner.transform, false);
			if (t == typeof(GameObject)) return child;
			if (t == typeof(Transform)) return child.transform;
			Component c = AddComponent(child, Concrete(t), true);
			if (depth < 2 && t.Assembly != s_StubAssembly) Fill(c, new Dictionary<string, int>(), depth + 1);
			return c;
		}
	}

	/// <summary>A yield target that is waited on until it is done (WWW, AsyncOperation).</summary>
	internal interface IAsyncWait { bool isDone { get; } }
}
