// Stand-in for the Unity engine: Resources (files under the Resources folder; blank placeholders for assets not shipped) and TextAsset.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		byte[] m_Bytes;
		string m_Text;
		public TextAsset() : this("") { }
		public TextAsset(string text) { m_Text = text ?? ""; }
		internal TextAsset(byte[] bytes) { m_Bytes = bytes; }
		public string text { get { return m_Text ?? (m_Text = Decode(m_Bytes)); } }
		public byte[] bytes { get { return m_Bytes ?? (m_Bytes = Encoding.UTF8.GetBytes(m_Text)); } }
		public override string ToString() { return text; }
		static string Decode(byte[] b)
		{
			int start = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
			return Encoding.UTF8.GetString(b, start, b.Length - start);
		}
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();
		internal static void ClearCache() { s_Cache.Clear(); }

		// Unity's resource paths ignore case and extension: "UI/Foo" matches Resources/ui/foo.prefab.
		static string FindDir(string path)
		{
			var dir = Engine.ResourcesPath;
			foreach (var seg in path.Replace('\\', '/').Split('/'))
			{
				if (seg.Length == 0) continue;
				if (!Directory.Exists(dir)) return null;
				var exact = Path.Combine(dir, seg);
				if (Directory.Exists(exact)) { dir = exact; continue; }
				string found = null;
				foreach (var d in Directory.GetDirectories(dir)) if (string.Equals(Path.GetFileName(d), seg, StringComparison.OrdinalIgnoreCase)) { found = d; break; }
				if (found == null) return null;
				dir = found;
			}
			return Directory.Exists(dir) ? dir : null;
		}

		static string FindFile(string path)
		{
			path = path.Replace('\\', '/');
			int slash = path.LastIndexOf('/');
			var dir = FindDir(slash < 0 ? "" : path.Substring(0, slash));
			if (dir == null) return null;
			string name = path.Substring(slash + 1), best = null;
			bool bestExact = false;
			foreach (var f in Directory.GetFiles(dir))
			{
				if (f.EndsWith(".meta")) continue;
				string fn = Path.GetFileName(f), stem = Path.GetFileNameWithoutExtension(f);
				bool exact = stem == name || fn == name;
				if (!exact && !string.Equals(stem, name, StringComparison.OrdinalIgnoreCase) && !string.Equals(fn, name, StringComparison.OrdinalIgnoreCase)) continue;
				if (best == null || exact && !bestExact || exact == bestExact && string.CompareOrdinal(f, best) < 0) { best = f; bestExact = exact; }
			}
			return best;
		}

		static Object FromFile(string file, string name, Type type)
		{
			// Any file becomes a TextAsset whenever the asked type accepts one, so Load(path) with
			// plain Object gives a TextAsset even for a prefab, unlike Unity, which returns the
			// asset's own type.
			if (type.IsAssignableFrom(typeof(TextAsset))) return new TextAsset(File.ReadAllBytes(file)) { name = name };
			return Placeholder(name, type);
		}

		static Object Placeholder(string name, Type type)
		{
			if (type == typeof(Object) || type == typeof(GameObject))
				return new GameObject(name, true) { m_Placeholder = true };
			if (typeof(Component).IsAssignableFrom(type))
			{
				var g = new GameObject(name, true) { m_Placeholder = true };
				return g.GetComponent(type);
			}
			if (type.IsAbstract || !typeof(Object).IsAssignableFrom(type)) return null;
			var o = (Object)Make(type);
			o.name = name;
			return o;
		}

		// An empty object of the asked type: its parameterless constructor, else the first constructor that accepts defaults.
		static object Make(Type type)
		{
			var ctors = type.GetConstructors(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
			Array.Sort(ctors, (a, b) => a.GetParameters().Length.CompareTo(b.GetParameters().Length));
			foreach (var c in ctors)
			{
				var ps = c.GetParameters();
				var args = new object[ps.Length];
				for (int i = 0; i < ps.Length; i++) args[i] = ps[i].ParameterType.IsValueType ? Activator.CreateInstance(ps[i].ParameterType) : null;
				try { return c.Invoke(args); } catch (Exception) { }
			}
			return RuntimeHelpers.GetUninitializedObject(type);
		}

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		public static Object Load(string path, Type systemTypeInstance)
		{
			if (path == null) return null;
			string key = systemTypeInstance.FullName + "|" + path;
			Object o;
			if (s_Cache.TryGetValue(key, out o) && o != null) return o;
			var file = FindFile(path);
			string name = Path.GetFileName(path);
			// A path with no file still yields a blank placeholder object here, unlike Unity,
			// which returns null for a missing resource.
			o = file != null ? FromFile(file, name, systemTypeInstance) : Placeholder(name, systemTypeInstance);
			if (o != null && !systemTypeInstance.IsInstanceOfType(o)) o = null;
			if (o != null) s_Cache[key] = o;
			return o;
		}
		public static ResourceRequest LoadAsync(string path) { return LoadAsync(path, typeof(Object)); }
		public static ResourceRequest LoadAsync<T>(string path) where T : Object { return LoadAsync(path, typeof(T)); }
		public static ResourceRequest LoadAsync(string path, Type type)
		{
			// The asset is loaded at once and the request is completed before it is returned,
			// unlike Unity, which loads in the background and reports isDone as false until it
			// finishes.
			var r = new ResourceRequest { m_Asset = Load(path, type) };
			r.Complete();
			return r;
		}

		public static Object[] LoadAll(string path) { return LoadAll(path, typeof(Object)); }
		public static T[] LoadAll<T>(string path) where T : Object
		{
			var all = LoadAll(path, typeof(T));
			var r = new T[all.Length];
			for (int i = 0; i < all.Length; i++) r[i] = (T)all[i];
			return r;
		}
		public static Object[] LoadAll(string path, Type systemTypeInstance)
		{
			var l = new List<Object>();
			var dir = FindDir(path);
			if (dir != null && systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
			{
				var files = Directory.GetFiles(dir, "*", SearchOption.AllDirectories);
				Array.Sort(files, string.CompareOrdinal);
				foreach (var f in files)
					if (!f.EndsWith(".meta")) l.Add(new TextAsset(File.ReadAllBytes(f)) { name = Path.GetFileNameWithoutExtension(f) });
			}
			else
			{
				var one = FindFile(path);
				if (one != null) { var o = FromFile(one, Path.GetFileName(path), systemTypeInstance); if (o != null) l.Add(o); }
			}
			return l.ToArray();
		}

		/// <summary>
		/// Empty in this stub, unlike Unity, which frees the asset's memory.
		/// </summary>
		public static void UnloadAsset(Object assetToUnload) { }
		public static AsyncOperation UnloadUnusedAssets() { var op = new AsyncOperation(); op.Complete(); return op; }
	}
}
