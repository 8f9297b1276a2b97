// Stand-in for the Unity engine's Resources: loads from Data/Resources text and XML as TextAsset,
// WAV as AudioClip, PNG as Texture2D, and prefabs (small XML files, *.prefab) as GameObject
// templates that are not in the scene until instantiated.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
		static readonly string[] extensions = { ".prefab", ".xml", ".txt", ".wav", ".png" };

		public static Object Load(string path) => Load(path, typeof(Object));
		public static Object Load(string path, Type type)
		{
			string basePath = Path.Combine(Application.dataPath, "Resources", path);
			string file = extensions.Select(e => basePath + e).FirstOrDefault(File.Exists);
			if (file == null) return null;
			if (!cache.TryGetValue(file, out Object asset) || Object.IsNull(asset))
				cache[file] = asset = Read(file);
			if (typeof(Component).IsAssignableFrom(type) && asset is GameObject g) return g.GetComponent(type);
			return type.IsInstanceOfType(asset) ? asset : null;
		}

		static Object Read(string file)
		{
			string name = Path.GetFileNameWithoutExtension(file);
			switch (Path.GetExtension(file))
			{
				case ".prefab": return Prefab.Load(file);
				case ".wav": return AudioClip.FromWav(name, File.ReadAllBytes(file));
				case ".png":
					var t = new Texture2D(4, 4) { name = name };
					t.LoadImage(File.ReadAllBytes(file));
					return t;
				default: return new TextAsset { name = name, text = File.ReadAllText(file) };
			}
		}

		public static void UnloadAsset(Object asset)
		{
			foreach (var key in cache.Where(p => ReferenceEquals(p.Value, asset)).Select(p => p.Key).ToList()) cache.Remove(key);
		}

		/// <summary>
		/// Does nothing and returns nothing in this stub, whereas Unity's UnloadUnusedAssets frees
		/// assets that are no longer referenced and returns an AsyncOperation.
		/// </summary>
		public static void UnloadUnusedAssets() { }

		/// <summary>
		/// Only objects active in the scene and cached assets are returned here, whereas Unity's
		/// FindObjectsOfTypeAll also finds inactive objects.
		/// </summary>
		public static Object[] FindObjectsOfTypeAll(Type type) =>
			World.ToArray(World.SceneObjects().Concat(cache.Values).Where(type.IsInstanceOfType), type) as Object[];

		internal static void Reset() => cache.Clear();
	}

	/// <summary>
	/// Reads a prefab: nested GameObject elements (name, tag, layer, active) holding their components
	/// by type name, whose attributes set fields or properties. A reference to another object of the
	/// prefab is its path from the root ("." for the root itself; a component is taken from that object).
	/// </summary>
	internal static class Prefab
	{
		internal static GameObject Load(string file)
		{
			var doc = new XmlDocument();
			doc.Load(file);
			var objects = new Dictionary<XmlElement, GameObject>();
			World.loadingTemplate = true;
			GameObject root;
			try { root = Build(doc.DocumentElement, null, objects); }
			finally { World.loadingTemplate = false; }
			var settings = new List<(Component, XmlElement)>();
			foreach (var pair in objects)
				foreach (XmlElement e in pair.Key.ChildNodes.OfType<XmlElement>().Where(e => e.Name != "GameObject"))
				{
					Component c = e.Name == "Transform" ? pair.Value.transform : pair.Value.AddComponent(FindType(e.Name));
					settings.Add((c, e));
				}
			foreach (var (c, e) in settings)
				foreach (XmlAttribute a in e.Attributes) Set(c, a.Name, a.Value, root);
			return root;
		}

		static GameObject Build(XmlElement e, GameObject parent, Dictionary<XmlElement, GameObject> objects)
		{
			var go = new GameObject(e.GetAttribute("name"), true);
			if (e.HasAttribute("tag")) go.tag = e.GetAttribute("tag");
			if (e.HasAttribute("layer")) go.layer = LayerMask.NameToLayer(e.GetAttribute("layer"));
			if (e.GetAttribute("active") == "false") go.SetActive(false);
			parent?.transform.Adopt(go.transform);
			objects[e] = go;
			foreach (XmlElement child in e.ChildNodes.OfType<XmlElement>().Where(x => x.Name == "GameObject")) Build(child, go, objects);
			return go;
		}

		static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
		static Type FindType(string name)
		{
			if (!types.TryGetValue(name, out Type t))
				types[name] = t = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes())
					.FirstOrDefault(x => x.Name == name && typeof(Component).IsAssignableFrom(x))
					?? throw new InvalidOperationException("No component type " + name);
			return t;
		}

		static void Set(Component c, string member, string value, GameObject root)
		{
			const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			for (Type t = c.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(member, all | BindingFlags.DeclaredOnly);
				if (f != null) { f.SetValue(c, Convert(value, f.FieldType, root)); return; }
				PropertyInfo p = t.GetProperty(member, all | BindingFlags.DeclaredOnly);
				if (p != null && p.CanWrite) { p.SetValue(c, Convert(value, p.PropertyType, root)); return; }
			}
			throw new InvalidOperationException(c.GetType().Name + " has no member " + member);
		}

		static object Convert(string v, Type type, GameObject root)
		{
			float[] n() => v.Split(',').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
			if (type == typeof(string)) return v;
			if (type.IsEnum) return Enum.Parse(type, v);
			if (type == typeof(Vector3)) { var a = n(); return new Vector3(a[0], a[1], a.Length > 2 ? a[2] : 0); }
			if (type == typeof(Vector2)) { var a = n(); return new Vector2(a[0], a[1]); }
			if (type == typeof(Color)) { var a = n(); return new Color(a[0], a[1], a[2], a.Length > 3 ? a[3] : 1); }
			if (type.IsArray)
			{
				var parts = v.Split(';', StringSplitOptions.RemoveEmptyEntries);
				Array arr = Array.CreateInstance(type.GetElementType(), parts.Length);
				for (int i = 0; i < parts.Length; i++) arr.SetValue(Convert(parts[i], type.GetElementType(), root), i);
				return arr;
			}
			if (typeof(Object).IsAssignableFrom(type))
			{
				Transform t = v == "." ? root.transform : root.transform.Find(v) ?? throw new InvalidOperationException("No object " + v + " in " + root.name);
				return type == typeof(GameObject) ? t.gameObject : type == typeof(Transform) ? t : (object)t.gameObject.GetComponent(type);
			}
			return System.Convert.ChangeType(v, type, CultureInfo.InvariantCulture);
		}
	}
}
