// Stand-in for UnityEngine.Resources (blank placeholders for the missing prefabs, art and sound) and PlayerPrefs (saved to a file).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, Object> s_assets = new Dictionary<string, Object>();
		static int s_fillDepth;

		/// Scripts that the game adds to objects at run time: a placeholder prefab never carries them.
		public static readonly HashSet<Type> NotOnPrefabs = new HashSet<Type>();

		internal static void Reset() { s_assets.Clear(); }

		public static Object Load(string path) { return Load(path, null); }

		public static Object Load(string path, Type systemTypeInstance)
		{
			var key = path + "|" + systemTypeInstance;
			if (s_assets.TryGetValue(key, out var asset)) return asset;
			var name = path.Substring(path.LastIndexOf('/') + 1);
			var type = systemTypeInstance ?? GuessType(path);
			if (type == typeof(AudioClip)) asset = new AudioClip { name = name };
			else if (type == typeof(Material)) asset = new Material((Shader)null) { name = name };
			else if (typeof(Texture).IsAssignableFrom(type)) asset = new Texture2D(1, 1) { name = name };
			else if (type == typeof(GameObject) || type == typeof(Object) || type == null) asset = MakePrefab(name);
			else asset = (Object)Activator.CreateInstance(type, true);
			if (asset.name == "") asset.name = name;
			s_assets[key] = asset;
			return asset;
		}


		static Type GuessType(string path)
		{
			if (path.StartsWith("Audio/")) return typeof(AudioClip);
			if (path.StartsWith("Materials/")) return typeof(Material);
			if (path.StartsWith("Textures/")) return typeof(Texture2D);
			return typeof(GameObject);
		}

		/// A blank prefab named after the path's last part, tagged with that name less "Prefab",
		/// carrying the game's script that the same naming points at.
		static GameObject MakePrefab(string name)
		{
			var g = new GameObject(name, false) { _isAsset = true, _isPlaceholder = true };
			var baseName = name.EndsWith("Prefab") ? name.Substring(0, name.Length - "Prefab".Length) : name;
			g.tag = baseName;
			var script = ScriptType(baseName) ?? ScriptType(baseName + "Script");
			if (script != null) Grow(g, script);
			return g;
		}

		static Type ScriptType(string name)
		{
			var t = Engine.FindType(name);
			return t != null && typeof(MonoBehaviour).IsAssignableFrom(t) && t.Assembly != typeof(Resources).Assembly ? t : null;
		}

		/// Adds to a placeholder the component that code asked it for, as the prefab would have had it.
		internal static Component Grow(GameObject g, Type type)
		{
			if (!typeof(Component).IsAssignableFrom(type) || type.IsInterface || NotOnPrefabs.Contains(type)) return null;
			if (type.IsAbstract) type = Engine.ConcreteFor(type);
			if (type.IsAbstract || type == typeof(Transform)) return null;
			var c = (Component)Activator.CreateInstance(type, true);
			c._gameObject = g;
			g._components.Add(c);
			if (c is MonoBehaviour mb)
			{
				Engine.RegisterBehaviour(mb);
				if (type.Assembly != typeof(Resources).Assembly && s_fillDepth < 3) { s_fillDepth++; try { FillFields(mb); } finally { s_fillDepth--; } }
			}
			Engine.OnComponentAdded(c);
			return c;
		}

		/// A named child that code looked for on a placeholder.
		internal static Transform GrowChild(Transform parent, string name)
		{
			var owner = parent.gameObject;
			var g = new GameObject(name, !owner._isAsset) { _isAsset = owner._isAsset, _isPlaceholder = true };
			g.transform._parent = parent;
			parent._children.Add(g.transform);
			g._wasActive = g.activeInHierarchy;
			return g.transform;
		}

		/// What the inspector would have wired: null object fields become placeholder children named after the field;
		/// null arrays, lists and strings are empty, as Unity's serialization leaves them.
		static void FillFields(MonoBehaviour mb)
		{
			for (var t = mb.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					bool serialized = f.IsPublic && !f.IsDefined(typeof(NonSerializedAttribute)) || f.IsDefined(typeof(SerializeField));
					if (!serialized || f.IsInitOnly || f.GetValue(mb) != null) continue;
					var ft = f.FieldType;
					if (ft == typeof(string)) f.SetValue(mb, "");
					else if (ft.IsArray) f.SetValue(mb, Array.CreateInstance(ft.GetElementType(), 0));
					else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(mb, Activator.CreateInstance(ft));
					else if ((ft == typeof(GameObject) || typeof(Component).IsAssignableFrom(ft)) )
					{
						var child = GrowChild(mb.transform, f.Name).gameObject;
						if (ft == typeof(GameObject)) f.SetValue(mb, child);
						else if (ft == typeof(Transform)) f.SetValue(mb, child.transform);
						else
						{
							var c = child.GetComponent(ft);
							f.SetValue(mb, c);
						}
					}
				}
			}
		}
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, string> s_values;

		/// Where the saved data lives; set before first use to keep separate saves.
		public static string Folder { get; set; } = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "com.example.bottlecapblitz");

		static string FilePath { get { return Path.Combine(Folder, "playerprefs.txt"); } }

		static Dictionary<string, string> Values
		{
			get
			{
				if (s_values != null) return s_values;
				s_values = new Dictionary<string, string>();
				if (File.Exists(FilePath))
					foreach (var line in File.ReadAllLines(FilePath))
					{
						int tab = line.IndexOf('\t');
						if (tab > 0) s_values[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
					}
				return s_values;
			}
		}

		/// Forgets what is in memory so the next read comes from the file (a new run of the game).
		public static void Reload() { s_values = null; }

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n"); }
		static string Unescape(string s) { return s.Replace("\\n", "\n").Replace("\\t", "\t").Replace("\\\\", "\\"); }

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { Values.Remove(key); }
		public static void DeleteAll() { Values.Clear(); }

		public static void SetInt(string key, int value) { Values[key] = value.ToString(CultureInfo.InvariantCulture); }
		public static void SetFloat(string key, float value) { Values[key] = value.ToString("R", CultureInfo.InvariantCulture); }
		public static void SetString(string key, string value) { Values[key] = value ?? ""; }

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue)
		{
			return Values.TryGetValue(key, out var v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out var i) ? i : defaultValue;
		}

		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue)
		{
			return Values.TryGetValue(key, out var v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out var f) ? f : defaultValue;
		}

		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return Values.TryGetValue(key, out var v) ? v : defaultValue; }

		public static void Save()
		{
			Directory.CreateDirectory(Folder);
			File.WriteAllLines(FilePath, Values.Select(p => Escape(p.Key) + "\t" + Escape(p.Value)));
		}
	}
}
