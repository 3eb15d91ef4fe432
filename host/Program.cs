// The start: plays Unity's part and nothing more. Reads commands (standard input, or a file given as the
// argument), runs them on the stand-in engine, and prints what the game logs. See README.md for the commands.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Host reads command lines, parses the words of each, and drives the engine, game objects and
/// components through reflection, writing results and errors to standard output.
/// </summary>
public static class Host
{
	/// <summary>
	/// FlattenHierarchy lets lookups without DeclaredOnly also see inherited static members; the
	/// loops that walk BaseType add DeclaredOnly so that each level is searched once.
	/// </summary>
	const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy;

	public static int Main(string[] args)
	{
		// A path argument is read as the command file; with no argument the commands come from
		// standard input.
		using (TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In)
			return Run(input);
	}

	/// <summary>Runs every command line until "quit" or the end of input.</summary>
	public static int Run(TextReader input)
	{
		// This runs before the loop and outside its try block, so a failure to load the "Game"
		// assembly ends Run with an exception.
		AppDomain.CurrentDomain.Load("Game");
		string line;
		while ((line = input.ReadLine()) != null)
		{
			string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			// Blank lines and lines whose first word starts with "#" are skipped and are not
			// echoed.
			if (words.Length == 0 || words[0].StartsWith("#")) continue;
			// The echo comes before the quit check, so "quit" is also printed before Run returns
			// 0.
			Console.WriteLine("> " + line.Trim());
			if (words[0] == "quit") return 0;
			// A failing command prints its message and the loop goes on; TargetInvocationException
			// is unwrapped so that a reflected call reports the game's own exception message.
			try { Execute(words); }
			catch (Exception e) { Console.WriteLine("error: " + (e is TargetInvocationException t ? t.InnerException : e).Message); }
		}
		return 0;
	}

	static void Execute(string[] w)
	{
		switch (w[0])
		{
			case "open":
				// "open T a=3 b=2" gives {a:3, b:2}; a repeated key makes ToDictionary throw, and
				// a word without "=" fails on a[1].
				Dictionary<string, int> lengths = w.Skip(2).Select(a => a.Split('=')).ToDictionary(a => a[0], a => int.Parse(a[1]));
				Type type = Engine.FindType(w[1]) ?? throw new ArgumentException("no type " + w[1]);
				Engine.Build(type, lengths);
				break;
			case "frames": Engine.RunFrames(w.Length > 1 ? int.Parse(w[1]) : 1); break;
			// The invariant culture makes "0.5" parse the same way under any locale.
			case "wait": Engine.RunFor(float.Parse(w[1], CultureInfo.InvariantCulture)); break;
			case "click": UICamera.Click(Find(w[1]) ?? throw new ArgumentException("no object " + w[1])); break;
			case "call": Call(w[1], w[2], w.Skip(3).ToArray()); break;
			// The remaining words are rejoined with single spaces, so a value can contain spaces,
			// but runs of spaces collapse to one.
			case "set": Set(w[1], w[2], string.Join(" ", w.Skip(3))); break;
			case "get": Console.WriteLine("= " + Get(w[1], w[2])); break;
			// An existing object is used first; otherwise a child is created only if its parent
			// path already exists.
			case "add": (Find(w[1]) ?? NewChild(w[1]) ?? throw new ArgumentException("no object " + w[1])).AddComponent(Engine.FindType(w[2]) ?? throw new ArgumentException("no type " + w[2])); break;
			case "press": Input.Press(float.Parse(w[1], CultureInfo.InvariantCulture), float.Parse(w[2], CultureInfo.InvariantCulture), w.Length > 3 ? int.Parse(w[3]) : 0); break;
			case "release": Input.Release(float.Parse(w[1], CultureInfo.InvariantCulture), float.Parse(w[2], CultureInfo.InvariantCulture)); break;
			case "show":
				// A path that finds nothing yields null, and that null is skipped, so nothing is
				// printed.
				foreach (GameObject go in w.Length > 1 ? new[] { Find(w[1]) } : Engine.RootObjects()) if (go != null) Show(go, "");
				break;
			case "prefs": foreach (KeyValuePair<string, string> p in PlayerPrefs.All()) Console.WriteLine(p.Key + " = " + p.Value); break;
			default: throw new ArgumentException("unknown command " + w[0]);
		}
	}

	/// <summary>The object at a path of names from a root ("UI_Pet/m_PetNameLabel"), active or not.</summary>
	static GameObject Find(string path)
	{
		// The count of 2 splits "A/B/C" into "A" and "B/C", and Transform.Find resolves the rest;
		// roots that share a name are tried in turn until one of them holds the rest.
		string[] parts = path.Split(new[] { '/' }, 2);
		foreach (GameObject root in Engine.RootObjects())
		{
			if (root.name != parts[0]) continue;
			Transform t = parts.Length > 1 ? root.transform.Find(parts[1]) : root.transform;
			if (t != null) return t.gameObject;
		}
		return null;
	}

	/// <summary>A new object at path under its existing parent ("UI_MailBox/m_PointTapSprite/Label"), as the scene holds it; null without the parent.</summary>
	static GameObject NewChild(string path)
	{
		int i = path.LastIndexOf('/');
		// "i > 0" returns null both for a bare name and for a path that begins with "/".
		GameObject parent = i > 0 ? Find(path.Substring(0, i)) : null;
		if (parent == null) return null;
		GameObject go = new GameObject(path.Substring(i + 1));
		// Passing false keeps the new object's local transform values as they are instead of
		// keeping its world pose.
		go.transform.SetParent(parent.transform, false);
		return go;
	}

	static void Call(string path, string method, string[] args)
	{
		GameObject go = Find(path);
		object target = null;
		MethodInfo m = null;
		// With a dot, the part before the last dot is read with Get, which also needs the object
		// at the path; a null value throws when GetType is called on it.
		int dot = method.LastIndexOf('.');
		if (dot > 0)
		{
			// A method of a member's value: "m_State_Side.SearchAttckTarget".
			target = Get(path, method.Substring(0, dot));
			method = method.Substring(dot + 1);
			m = Method(target.GetType(), method, args.Length);
		}
		else if (go != null)
		{
			// Components are tried in GetComponents order, and the first one with a fitting method
			// becomes the target.
			foreach (Component c in go.GetComponents<Component>())
				if ((m = Method(c.GetType(), method, args.Length)) != null) { target = c; break; }
		}
		else
		{
			// When no object is at the path, the word is treated as a type name.
			Type type = Engine.FindType(path) ?? throw new ArgumentException("no object or type " + path);
			m = Method(type, method, args.Length) ?? throw new ArgumentException("no method " + method);
			if (!m.IsStatic) target = Singleton(type);
		}
		if (m == null) throw new ArgumentException("no method " + method + " on " + path);
		ParameterInfo[] ps = m.GetParameters();
		object[] values = new object[ps.Length];
		// Method guarantees argc is at least the count of required parameters, so only optional
		// parameters fall back to DefaultValue.
		for (int i = 0; i < ps.Length; i++) values[i] = i < args.Length ? Convert(args[i], ps[i].ParameterType) : ps[i].DefaultValue;
		object result = m.Invoke(target, values);
		// An IEnumerator returned by a MonoBehaviour method is started as a coroutine, not
		// printed; any other non-void result is printed, and null prints as "= ".
		if (result is IEnumerator e && target is MonoBehaviour mb) mb.StartCoroutine(e);
		else if (m.ReturnType != typeof(void)) Console.WriteLine("= " + result);
	}

	static MethodInfo Method(Type type, string name, int argc)
	{
		// Derived types are searched before their bases, and the first overload whose arity fits
		// wins; for example, F(int a, int b = 0) matches either one or two arguments.
		for (Type t = type; t != null; t = t.BaseType)
			foreach (MethodInfo m in t.GetMethods(All | BindingFlags.DeclaredOnly))
				if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Count(p => !p.IsOptional) <= argc && m.GetParameters().Length >= argc) return m;
		return null;
	}

	static object Singleton(Type type)
	{
		// The names are tried in this order, and for each name a static property is checked before
		// a static field.
		foreach (string name in new[] { "instance", "Self", "system" })
		{
			PropertyInfo p = type.GetProperty(name, All);
			if (p != null && p.GetMethod.IsStatic) return p.GetValue(null);
			FieldInfo f = type.GetField(name, All);
			if (f != null && f.IsStatic) return f.GetValue(null);
		}
		foreach (string name in new[] { "getInstance", "GetInstance" })
		{
			// Only static methods that take no parameters qualify.
			MethodInfo m = type.GetMethod(name, All, null, Type.EmptyTypes, null);
			if (m != null && m.IsStatic) return m.Invoke(null, null);
		}
		throw new ArgumentException("no instance of " + type.Name);
	}

	static void Set(string path, string member, string value)
	{
		GameObject go = Find(path) ?? throw new ArgumentException("no object " + path);
		if (member.Contains('.'))
		{
			// "m_StageData.stageID": a field of a serialized value, made as Unity makes it when it is not there yet.
			string[] names = member.Split('.');
			// The first component is picked with Member, which also accepts properties and
			// dictionary keys, but the walk below reads and writes fields only.
			object o = go.GetComponents<Component>().FirstOrDefault(c => Member(c, names[0], out _));
			for (int i = 0; i < names.Length; i++)
			{
				FieldInfo f = o?.GetType().GetField(names[i], All) ?? throw new ArgumentException("no member " + names[i]);
				if (i == names.Length - 1) { f.SetValue(o, Convert(value, f.FieldType)); return; }
				// A null field partway along the path is filled with a new instance created by its
				// parameterless constructor.
				if (f.GetValue(o) == null) f.SetValue(o, Activator.CreateInstance(f.FieldType));
				o = f.GetValue(o);
			}
		}
		// For each component in turn, fields are checked before properties at each level, from the
		// derived type down to its bases.
		foreach (Component c in go.GetComponents<Component>())
		{
			for (Type t = c.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(member, All | BindingFlags.DeclaredOnly);
				if (f != null) { f.SetValue(c, Convert(value, f.FieldType)); return; }
				PropertyInfo p = t.GetProperty(member, All | BindingFlags.DeclaredOnly);
				if (p != null && p.CanWrite) { p.SetValue(c, Convert(value, p.PropertyType)); return; }
			}
		}
		// The last fallback covers public writable GameObject properties such as name.
		PropertyInfo gp = typeof(GameObject).GetProperty(member);
		if (gp != null && gp.CanWrite) { gp.SetValue(go, Convert(value, gp.PropertyType)); return; }
		throw new ArgumentException("no member " + member + " on " + path);
	}

	/// <summary>A field or property of a component on that object, then of that value and so on ("sharedMaterial.color"); a dictionary's member is its key.</summary>
	static object Get(string path, string members)
	{
		GameObject go = Find(path) ?? throw new ArgumentException("no object " + path);
		string[] names = members.Split('.');
		foreach (Component c in go.GetComponents<Component>())
		{
			// Only the first component that has the first name is used; if a later name is missing
			// the call throws instead of trying the next component.
			if (!Member(c, names[0], out object v)) continue;
			for (int i = 1; i < names.Length; i++)
				if (!Member(v, names[i], out v)) throw new ArgumentException("no member " + names[i]);
			return v;
		}
		throw new ArgumentException("no member " + names[0] + " on " + path);
	}

	static bool Member(object o, string name, out object value)
	{
		value = null;
		// Dictionary keys are compared by ToString and are checked before fields, so "5" finds the
		// int key 5.
		if (o is System.Collections.IDictionary d)
			foreach (object k in d.Keys)
				if (k.ToString() == name) { value = d[k]; return true; }
		// A null o has no type, so the loop is skipped and the result is false.
		for (Type t = o?.GetType(); t != null; t = t.BaseType)
		{
			FieldInfo f = t.GetField(name, All | BindingFlags.DeclaredOnly);
			if (f != null) { value = f.GetValue(o); return true; }
			PropertyInfo p = t.GetProperty(name, All | BindingFlags.DeclaredOnly);
			if (p != null && p.CanRead) { value = p.GetValue(o); return true; }
		}
		return false;
	}

	/// <summary>
	/// A word as a value of that type; for a GameObject or a component, the word is the path of its object; for any
	/// other type, "path:member.member" is the value `get path member.member` prints.
	/// </summary>
	static object Convert(string s, Type type)
	{
		if (type == typeof(string) || type == typeof(object)) return s;
		if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
		{
			GameObject go = Find(s) ?? throw new ArgumentException("no object " + s);
			// GetComponent gives null when the object lacks that component.
			return type == typeof(GameObject) ? go : go.GetComponent(type);
		}
		// Enum.Parse accepts a member name or its number, for example "FIGHTER_" or "0".
		if (type.IsEnum) return Enum.Parse(type, s);
		// The "=" test comes before ":" and "|", so a struct such as Vector3 is built from
		// "x=0,y=0,z=5"; each value is converted again for its own field type.
		if (s.Contains('=') && (type.IsClass && type.GetConstructor(Type.EmptyTypes) != null || type.IsValueType && !type.IsPrimitive))
		{
			// "a=1;b=x" (or "x=0,y=0,z=5"): a new object or struct of that type with those fields.
			object o = Activator.CreateInstance(type);
			// Split('=', 2) lets a value contain "=", while ";" or "," inside a value always
			// starts a new pair.
			foreach (string[] kv in s.Split(';', ',').Select(p => p.Split('=', 2)))
			{
				FieldInfo f = type.GetField(kv[0], All) ?? throw new ArgumentException("no member " + kv[0]);
				f.SetValue(o, Convert(kv[1], f.FieldType));
			}
			return o;
		}
		// The value read by Get is returned as it is, without converting it to the requested type.
		if (s.Contains(':')) return Get(s.Substring(0, s.IndexOf(':')), s.Substring(s.IndexOf(':') + 1));
		if (type.IsArray)
		{
			// "a|b|c": an array of those elements.
			string[] parts = s.Split('|');
			// "1|2|3" for int[] creates an array of length 3, and each element is converted to the
			// element type.
			Array a = Array.CreateInstance(type.GetElementType(), parts.Length);
			for (int i = 0; i < parts.Length; i++) a.SetValue(Convert(parts[i], type.GetElementType()), i);
			return a;
		}
		return System.Convert.ChangeType(s, type, CultureInfo.InvariantCulture);
	}

	static void Show(GameObject go, string indent)
	{
		// An object that is inactive in the hierarchy is skipped together with its whole subtree.
		if (!go.activeInHierarchy) return;
		List<string> parts = new List<string> { indent + go.name };
		Vector3 p = go.transform.localPosition;
		// The position is printed only when it is not zero.
		if (p != Vector3.zero) parts.Add("pos=" + p);
		foreach (Component c in go.GetComponents<Component>())
		{
			// Each component adds at most one entry; for example, a progress value of 0.33333
			// prints as "0.333" and a value of 1 prints as "1".
			if (c is UILabel l) parts.Add("label=\"" + l.text + "\"");
			else if (c is UISprite s) parts.Add("sprite=" + s.spriteName);
			else if (c is UIProgressBar b) parts.Add("value=" + b.value.ToString("0.###", CultureInfo.InvariantCulture));
			else if (c is UIButton u) parts.Add(u.isEnabled ? "button" : "button(disabled)");
		}
		Console.WriteLine(string.Join("  ", parts));
		// Each child is printed with two more spaces of indent than its parent.
		foreach (Transform child in go.transform) Show(child.gameObject, indent + "  ");
	}
}
