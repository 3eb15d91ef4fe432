// Stand-in for UnityEngine.Resources: loads the game's files from the Resources folder beside the program
// (src/Resources, copied to the output). Text files give a TextAsset; a ".prefab" file is a plain text list of
// "<child path>: <component types>" lines ("." is the object itself); image, sound and clip files give blank
// placeholders of their kind. A prefab's script fields named like a child of its object refer to that child. A load with an asset type that finds no file gives a blank placeholder of that type.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, Object> s_Loaded = new Dictionary<string, Object>();

		static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

		static string FindFile(string path)
		{
			string full = Path.Combine(Root, path);
			string dir = Path.GetDirectoryName(full);
			if (!Directory.Exists(dir)) return null;
			string name = Path.GetFileName(full);
			foreach (string f in Directory.GetFiles(dir, name + ".*")) if (Path.GetFileNameWithoutExtension(f) == name) return f;
			return null;
		}

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

		public static Object Load(string path, Type systemTypeInstance)
		{
			if (!s_Loaded.TryGetValue(path, out Object o) || !o)
			{
				string file = FindFile(path);
				o = file != null ? FromFile(file) : null;
				if (o != null) s_Loaded[path] = o;
			}
			if (o != null && systemTypeInstance.IsInstanceOfType(o)) return o;
			if (o == null && systemTypeInstance != typeof(Object) && typeof(Object).IsAssignableFrom(systemTypeInstance) && !systemTypeInstance.IsAbstract
				&& !typeof(Component).IsAssignableFrom(systemTypeInstance) && systemTypeInstance != typeof(TextAsset))
			{
				Object blank = systemTypeInstance == typeof(GameObject) ? new GameObject(Path.GetFileName(path), true) : (Object)Activator.CreateInstance(systemTypeInstance, true);
				blank.name = Path.GetFileName(path);
				return blank;
			}
			return o is GameObject go && typeof(Component).IsAssignableFrom(systemTypeInstance) ? go.GetComponent(systemTypeInstance) : null;
		}

		static Object FromFile(string file)
		{
			string name = Path.GetFileNameWithoutExtension(file);
			switch (Path.GetExtension(file).ToLowerInvariant())
			{
				case ".png": case ".jpg": case ".tga": return new Texture2D { name = name };
				case ".wav": case ".mp3": case ".ogg": return new AudioClip { name = name };
				case ".anim": return new AnimationClip { name = name };
				case ".mat": return new Material { name = name };
				case ".prefab": return Prefab(name, File.ReadAllLines(file));
				default: return new TextAsset { name = name, m_Bytes = File.ReadAllBytes(file) };
			}
		}

		static GameObject Prefab(string name, string[] lines)
		{
			GameObject root = new GameObject(name, true);
			foreach (string raw in lines)
			{
				string line = raw.Trim();
				if (line.Length == 0 || line.StartsWith("#")) continue;
				int colon = line.IndexOf(':');
				string path = (colon < 0 ? line : line.Substring(0, colon)).Trim();
				GameObject go = root;
				if (path != ".")
					foreach (string part in path.Split('/'))
					{
						Transform t = go.transform.Find(part);
						if (t == null)
						{
							GameObject child = new GameObject(part, true);
							child.transform.SetParent(go.transform, false);
							t = child.transform;
						}
						go = t.gameObject;
					}
				if (colon < 0) continue;
				foreach (string type in line.Substring(colon + 1).Split(new[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries))
					Engine.AddComponent(go, Engine.FindType(type), false);
			}
			Wire(root);
			return root;
		}

		// A prefab keeps its references: a script's null serialized field of an object type gets the child object
		// named like the field (or that child's component of the field's type).
		static void Wire(GameObject go)
		{
			foreach (Component c in go.m_Components.ToArray())
				for (Type t = c.GetType(); t != null && t.Assembly != typeof(Resources).Assembly; t = t.BaseType)
					foreach (System.Reflection.FieldInfo f in t.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
					{
						if (!Engine.IsSerialized(f) || f.GetValue(c) as Object) continue;
						Transform child = go.transform.Find(f.Name);
						if (child == null) continue;
						if (f.FieldType == typeof(GameObject)) f.SetValue(c, child.gameObject);
						else if (typeof(Component).IsAssignableFrom(f.FieldType)) f.SetValue(c, child.gameObject.GetComponent(f.FieldType));
					}
			for (int i = 0; i < go.transform.childCount; i++)
				Wire(go.transform.GetChild(i).gameObject);
		}

		public static void UnloadAsset(Object assetToUnload) { }
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { m_Done = true }; }
	}
}
