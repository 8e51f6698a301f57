// Stand-in for Unity's UnityEngine.Resources: data files as TextAssets, blank prefab placeholders (DESIGN.md "Blank prefabs"), blank assets.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		static readonly Dictionary<GameObject, string> unfilled = new Dictionary<GameObject, string>();
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		static readonly HashSet<Type> asPrefab = new HashSet<Type>();
		static string Dir => Path.Combine(AppContext.BaseDirectory, "Resources");
		static string Last(string path) => path.Substring(path.LastIndexOf('/') + 1);

		public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
		public static Object Load(string path) => Load(path, typeof(Object));
		public static Object Load(string path, Type systemTypeInstance)
		{
			var t = systemTypeInstance;
			// For Object and TextAsset only, text files are looked for, and only with these three
			// extensions. Unity would also find other asset types and extensions.
			if (t == typeof(Object) || t == typeof(TextAsset))
			{
				foreach (var ext in new[] { ".csv", ".txt", ".json" })
				{
					var f = Path.Combine(Dir, path + ext);
					if (File.Exists(f)) return new TextAsset(File.ReadAllText(f)) { name = Last(path) };
				}
				return null;
			}
			if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
			{
				if (!prefabs.TryGetValue(path, out var go))
				{
					// A path with no asset gives a blank placeholder object, unlike Unity, which
					// returns null.
					prefabs[path] = go = new GameObject(Last(path), true) { blank = true };
					unfilled[go] = path;
				}
				if (t == typeof(GameObject)) return go;
				asPrefab.Add(t);
				return go.GetComponent(t) ?? (t.IsAbstract ? null : go.AddComponent(t));
			}
			var key = t.FullName + "|" + path;
			// Other types also get a blank asset, cached per type and path, instead of Unity's
			// null when nothing is there. Only abstract types give null.
			if (!assets.TryGetValue(key, out var a)) assets[key] = a = Asset(t, Last(path));
			return a;
		}

		internal static void Clear()
		{
			foreach (var g in prefabs.Values) g.destroyed = true;
			prefabs.Clear(); unfilled.Clear(); assets.Clear(); asPrefab.Clear();
		}

		static Object Asset(Type t, string name)
		{
			if (t.IsAbstract) return null;
			var o = (Object)Ser.New(t);
			o.name = name;
			return o;
		}

		static bool Project(Type t) => t.Assembly != typeof(Object).Assembly;
		static bool ProjectComponent(Type t) => Project(t) && typeof(Component).IsAssignableFrom(t);
		/// <summary>The code hands these in: loaded as a prefab, or held by one of the scene's own (not blank) objects.</summary>
		static bool HandedIn(Type t) => asPrefab.Any(t.IsAssignableFrom) || Host.FindAll(t).Exists(c => !c.gameObject.blank);

		/// <summary>A placeholder's first Instantiate fills its serialized fields, then its json.</summary>
		internal static void FillIfBlank(GameObject root)
		{
			if (!unfilled.Remove(root, out var path)) return;
			var main = root.comps.FirstOrDefault(c => Project(c.GetType()));
			foreach (var c in root.comps.ToArray()) if (Project(c.GetType())) Fill(c);
			var json = Path.Combine(Dir, path + ".json");
			if (main != null && File.Exists(json)) JsonUtility.FromJsonOverwrite(File.ReadAllText(json), main);
		}

		static void Fill(Component c)
		{
			var fields = Ser.Fields(c.GetType());
			var arrays = new Dictionary<Type, Array>();
			foreach (var f in fields.Where(f => f.FieldType.IsArray))
			{
				var et = f.FieldType.GetElementType();
				if (!typeof(Object).IsAssignableFrom(et)) continue;
				var items = ProjectComponent(et) && HandedIn(et) ? new List<Object>()
					: Enumerable.Range(0, 8).Select(i => Blank(et, c.go, f.Name + i)).Where(o => !(o is null)).ToList();
				var a = Array.CreateInstance(et, items.Count);
				for (int i = 0; i < a.Length; i++) a.SetValue(items[i], i);
				f.SetValue(c, a);
				if (a.Length > 0) arrays.TryAdd(et, a);
			}
			foreach (var f in fields.Where(f => !f.FieldType.IsArray))
			{
				var t = f.FieldType;
				if (Ser.IsList(t)) f.SetValue(c, Activator.CreateInstance(t));
				else if (!typeof(Object).IsAssignableFrom(t)) continue;
				else if (ProjectComponent(t) && arrays.TryGetValue(t, out var a)) f.SetValue(c, a.GetValue(0));
				else if (ProjectComponent(t)) f.SetValue(c, Nearest(t, c) ?? (HandedIn(t) ? null : Blank(t, c.go, f.Name)));
				else f.SetValue(c, Blank(t, c.go, f.Name));
			}
		}

		static Component Nearest(Type t, Component c)
		{
			for (var x = c.transform; x != null; x = x.p)
				foreach (var k in x.go.comps) if (k != (object)c && t.IsInstanceOfType(k)) return k;
			return null;
		}

		/// <summary>A blank child of owner (holding a t, filled when t is the project's), or a blank asset.</summary>
		static Object Blank(Type t, GameObject owner, string name)
		{
			if (t.IsAbstract || t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour)) return null;
			if (t != typeof(GameObject) && !typeof(Component).IsAssignableFrom(t)) return Asset(t, name);
			var g = new GameObject(name, owner.tmpl) { blank = true };
			g.tf.Reparent(owner.tf);
			if (t == typeof(GameObject)) return g;
			var c = g.AddComponent(t);
			if (Project(t)) Fill(c);
			return c;
		}
	}

	public class TextAsset : Object
	{
		readonly string mText;
		public TextAsset(string text) { mText = text; }
		public string text => mText;
		public override string ToString() => mText;
	}
	public class Material : Object { }
	public class Sprite : Object { }
	public class AudioClip : Object { }
	public class Texture2D : Object
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public int width { get; }
		public int height { get; }
	}
}
