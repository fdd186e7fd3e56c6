// Stand-in for the Unity engine: the player loop the host drives (Engine.Init / Frame), object registry,
// lifecycle messages, coroutines, Invoke, destroy, instantiate (deep copy) and the placeholder rule.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public static class Engine
	{
		public static float StepSeconds { get; set; } = 1f / 30f;
		static string s_ResourcesPath;
		public static string ResourcesPath
		{
			get { return s_ResourcesPath ?? Path.Combine(AppContext.BaseDirectory, "Resources"); }
			set { s_ResourcesPath = value; Resources.ClearCache(); s_PartPaths = null; }
		}

		static List<GameObject> s_Objects = new List<GameObject>();
		static List<Behaviour> s_Behaviours = new List<Behaviour>();
		static List<Coroutine> s_Coroutines = new List<Coroutine>();
		static List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
		static List<KeyValuePair<Object, float>> s_PendingDestroy = new List<KeyValuePair<Object, float>>();
		internal static List<Action> s_EndOfFrame = new List<Action>();

		class InvokeEntry { public MonoBehaviour owner; public string method; public float due; public float repeat; }

		/// <summary>Starts afresh in the start scene (the host builds its objects): "Entry" is the game's first scene.</summary>
		public static void Init(string dataPath, string persistentDataPath, string startScene = "Entry")
		{
			Directory.CreateDirectory(dataPath);
			Directory.CreateDirectory(persistentDataPath);
			foreach (var g in s_Objects) { g.m_Destroyed = true; foreach (var c in g.m_Components) c.m_Destroyed = true; }
			s_Objects = new List<GameObject>();
			s_Behaviours = new List<Behaviour>();
			s_Coroutines = new List<Coroutine>();
			s_Invokes = new List<InvokeEntry>();
			s_PendingDestroy = new List<KeyValuePair<Object, float>>();
			s_EndOfFrame = new List<Action>();
			s_SceneObjects.Clear();
			Time.Reset();
			Random.seed = 0;
			Application.Reset(Path.GetFullPath(dataPath), Path.GetFullPath(persistentDataPath));
			SceneManagement.SceneManager.Reset(startScene);
			Resources.ClearCache();
			PlayerPrefs.Reload();
			Input.Reset();
		}

		public static IEnumerable<GameObject> Roots()
		{
			foreach (var g in s_Objects.ToArray()) if (!g.m_Destroyed && g.transform.m_Parent == null) yield return g;
		}

		public static void Frames(int n) { for (int i = 0; i < n; i++) Frame(); }

		public static void Frame()
		{
			Time.s_FrameCount++;
			Time.s_UnscaledDeltaTime = StepSeconds;
			Time.s_DeltaTime = StepSeconds * Time.s_TimeScale;
			int frame = Time.s_FrameCount;

			foreach (var b in s_Behaviours.ToArray())
			{
				if (b.m_Destroyed || b.m_Started || !b.isActiveAndEnabled) continue;
				b.m_Started = true;
				var r = Call(b, "Start") as IEnumerator;
				if (r != null && b is MonoBehaviour) StartCoroutine((MonoBehaviour)b, r, null);
			}
			foreach (var b in s_Behaviours.ToArray())
				if (!b.m_Destroyed && b.m_Started && b.isActiveAndEnabled) Call(b, "FixedUpdate");

			foreach (var inv in s_Invokes.ToArray())
			{
				if (Time.s_Time < inv.due || !s_Invokes.Contains(inv)) continue;
				if (inv.owner.m_Destroyed) { s_Invokes.Remove(inv); continue; }
				if (inv.repeat > 0f) inv.due += inv.repeat; else s_Invokes.Remove(inv);
				if (!HasMessage(inv.owner, inv.method)) { Debug.LogError("Trying to Invoke method: " + inv.owner.GetType().Name + "." + inv.method + " couldn't be called."); continue; }
				CallMessage(inv.owner, inv.method, null);
			}

			foreach (var c in s_Coroutines.ToArray())
			{
				if (c.m_Done || c.m_LastStep >= frame || c.m_Wait is WaitForEndOfFrame || !Ready(c)) continue;
				Step(c);
			}

			foreach (var b in s_Behaviours.ToArray())
				if (!b.m_Destroyed && b.m_Started && b.isActiveAndEnabled) Call(b, "Update");
			foreach (var b in s_Behaviours.ToArray())
				if (!b.m_Destroyed && b.m_Started && b.isActiveAndEnabled) Call(b, "LateUpdate");
			GUI.s_Drawn.Clear();
			foreach (var b in s_Behaviours.ToArray())
				if (!b.m_Destroyed && b.m_Started && b.isActiveAndEnabled) Call(b, "OnGUI");
			GUI.Clicked = null;

			foreach (var c in s_Coroutines.ToArray())
				if (!c.m_Done && c.m_Wait is WaitForEndOfFrame) Step(c);
			s_Coroutines.RemoveAll(c => c.m_Done);

			var ends = s_EndOfFrame; s_EndOfFrame = new List<Action>();
			foreach (var a in ends) { try { a(); } catch (Exception e) { Debug.LogException(e); } }

			foreach (var p in s_PendingDestroy.ToArray())
			{
				if (p.Value > Time.s_Time) continue;
				s_PendingDestroy.Remove(p);
				DestroyNow(p.Key);
			}

			Time.s_Time += Time.s_DeltaTime;
			Time.s_UnscaledTime += Time.s_UnscaledDeltaTime;
		}

		// ---- registry ----
		internal static void Register(GameObject g) { if (!g.m_IsAsset) s_Objects.Add(g); }
		internal static IEnumerable<GameObject> LiveObjects()
		{
			foreach (var g in s_Objects.ToArray()) if (!g.m_Destroyed) yield return g;
		}
		internal static int RootIndex(GameObject g)
		{
			int i = 0;
			foreach (var r in Roots()) { if (r == g) return i; i++; }
			return 0;
		}
		internal static void KeepOnLoad(Object target)
		{
			var g = target as GameObject ?? (target is Component ? ((Component)target).gameObject : null);
			if (g != null) g.transform.root.gameObject.m_DontDestroy = true;
		}
		internal static bool IsKept(GameObject root) { return root.m_DontDestroy; }

		internal static IEnumerable<Object> FindAll(Type type)
		{
			foreach (var g in LiveObjects())
			{
				if (!g.activeInHierarchy) continue;
				if (type.IsInstanceOfType(g)) yield return g;
				foreach (var c in g.m_Components.ToArray()) if (!c.m_Destroyed && type.IsInstanceOfType(c)) yield return c;
			}
		}

		internal static Type FindType(string name)
		{
			foreach (var a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] types;
				try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types; }
				foreach (var t in types) if (t != null && (t.Name == name || t.FullName == name) && typeof(Component).IsAssignableFrom(t)) return t;
			}
			return null;
		}

		// ---- messages ----
		static readonly Dictionary<(Type, string, bool), MethodInfo> s_Methods = new Dictionary<(Type, string, bool), MethodInfo>();
		static readonly Type[] s_CoreTypes = { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(object) };

		// The most derived instance method of that name (any visibility) taking no argument, or with withArg one argument first.
		internal static MethodInfo FindMethod(Type type, string name, bool withArg)
		{
			MethodInfo m;
			lock (s_Methods)
			{
				if (s_Methods.TryGetValue((type, name, withArg), out m)) return m;
				MethodInfo none = null, one = null;
				for (var t = type; t != null && Array.IndexOf(s_CoreTypes, t) < 0; t = t.BaseType)
					foreach (var mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (mi.Name != name || mi.ContainsGenericParameters) continue;
						int n = mi.GetParameters().Length;
						if (n == 0 && none == null) none = mi;
						if (n == 1 && one == null) one = mi;
					}
				m = withArg ? one ?? none : none;
				s_Methods[(type, name, withArg)] = m;
			}
			return m;
		}
		internal static bool HasMessage(Object target, string name) { return FindMethod(target.GetType(), name, true) != null; }
		static object Call(Object target, string name)
		{
			var m = FindMethod(target.GetType(), name, false);
			return m == null ? null : Invoke(m, target, null);
		}
		internal static object CallMessage(Object target, string name, object arg)
		{
			var m = FindMethod(target.GetType(), name, arg != null);
			if (m == null) return null;
			return Invoke(m, target, m.GetParameters().Length == 0 ? null : new[] { arg });
		}
		static object Invoke(MethodInfo m, object target, object[] args)
		{
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
			catch (Exception e) { Debug.LogException(e); }
			return null;
		}

		// ---- components and activation ----
		internal static bool CanMake(Type t)
		{
			return typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && !t.IsInterface && !t.ContainsGenericParameters;
		}

		internal static Component AddComponent(GameObject g, Type type, bool fill, int depth = 0)
		{
			if (g == null) throw new NullReferenceException();
			if (typeof(Transform).IsAssignableFrom(type)) return g.transform;
			if (!CanMake(type)) { Debug.LogError("AddComponent asking for invalid type " + type); return null; }
			// A component required on a placeholder is part of the prefab: filled as one asked of it.
			foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (var rt in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
					if (rt != null && g.Find(rt) == null && CanMake(rt)) AddComponent(g, rt, fill || g.m_Placeholder, depth);
			var c = (Component)Activator.CreateInstance(type, true);
			c.m_GameObject = g;
			g.m_Components.Add(c);
			if (fill) FillPlaceholder(c, depth);
			if (!g.m_IsAsset && g.activeInHierarchy) Wake(c);
			return c;
		}

		static void Wake(Component c)
		{
			var b = c as Behaviour;
			if (b == null || c.m_Destroyed) return;
			if (!c.m_Awoken)
			{
				c.m_Awoken = true;
				s_Behaviours.Add(b);
				Call(b, "Awake");
			}
			if (b.enabled && !b.m_Destroyed && b.gameObject.activeInHierarchy) Call(b, "OnEnable");
		}

		internal static void SetActive(GameObject g, bool value)
		{
			if (g.m_ActiveSelf == value) return;
			bool was = g.activeInHierarchy;
			g.m_ActiveSelf = value;
			ActiveMayHaveChanged(g, was);
		}

		internal static void ActiveMayHaveChanged(GameObject g, bool was)
		{
			if (g.m_IsAsset || g.m_Destroyed) return;
			bool now = g.activeInHierarchy;
			if (now == was) return;
			if (now) Activate(g); else Deactivate(g);
		}

		static void Activate(GameObject g)
		{
			if (!g.m_ActiveSelf || g.m_Destroyed) return;
			foreach (var c in g.m_Components.ToArray()) { if (!g.activeInHierarchy) return; Wake(c); }
			foreach (var ch in g.transform.m_Children.ToArray()) if (g.activeInHierarchy) Activate(ch.m_GameObject);
		}

		static void Deactivate(GameObject g)
		{
			foreach (var c in g.m_Components.ToArray())
			{
				var b = c as Behaviour;
				if (b == null || !b.m_Awoken || b.m_Destroyed) continue;
				if (b.enabled) Call(b, "OnDisable");
				if (b is MonoBehaviour) StopCoroutines((MonoBehaviour)b, x => true);
			}
			foreach (var ch in g.transform.m_Children.ToArray()) if (ch.m_GameObject.m_ActiveSelf) Deactivate(ch.m_GameObject);
		}

		internal static void EnabledChanged(Behaviour b, bool was)
		{
			bool now = b.isActiveAndEnabled;
			if (now == was || b.m_Destroyed) return;
			Call(b, now ? "OnEnable" : "OnDisable");
		}

		// ---- destroy ----
		internal static void Destroy(Object obj, float t)
		{
			if (obj == null) return;
			s_PendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.s_Time + Math.Max(0f, t)));
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj == null) return;
			var g = obj as GameObject;
			if (g != null) { DestroyObject(g); return; }
			var c = obj as Component;
			if (c != null)
			{
				if (c is Transform) { Debug.LogError("Destroying the transform component is not permitted; destroy the GameObject instead."); return; }
				var b = c as Behaviour;
				if (b != null && b.m_Awoken)
				{
					if (b.isActiveAndEnabled) Call(b, "OnDisable");
					Call(b, "OnDestroy");
				}
				Forget(c);
				c.m_GameObject.m_Components.Remove(c);
				return;
			}
			obj.m_Destroyed = true;
		}

		static void DestroyObject(GameObject g)
		{
			if (g.m_Destroyed) return;
			var all = new List<GameObject>();
			Collect(g, all);
			if (!g.m_IsAsset)
			{
				if (g.activeInHierarchy) Deactivate(g);
				foreach (var o in all)
					foreach (var c in o.m_Components.ToArray())
						if (c.m_Awoken && !c.m_Destroyed) Call(c, "OnDestroy");
			}
			if (g.transform.m_Parent != null) g.transform.m_Parent.m_Children.Remove(g.transform);
			foreach (var o in all)
			{
				o.m_Destroyed = true;
				foreach (var c in o.m_Components) Forget(c);
				s_Objects.Remove(o);
			}
		}
		static void Collect(GameObject g, List<GameObject> into)
		{
			into.Add(g);
			foreach (var ch in g.transform.m_Children) Collect(ch.m_GameObject, into);
		}
		static void Forget(Component c)
		{
			c.m_Destroyed = true;
			var b = c as Behaviour;
			if (b == null) return;
			s_Behaviours.Remove(b);
			var mb = b as MonoBehaviour;
			if (mb != null) { StopCoroutines(mb, x => true); s_Invokes.RemoveAll(i => i.owner == mb); }
		}

		// ---- coroutines and Invoke ----
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method)
		{
			if (routine == null) throw new NullReferenceException("routine is null");
			if (owner.m_Destroyed || !owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { m_Owner = owner, m_Root = routine, m_Method = method };
			c.m_Stack.Push(routine);
			Step(c);
			if (!c.m_Done) s_Coroutines.Add(c);
			return c;
		}

		static bool Ready(Coroutine c)
		{
			var w = c.m_Wait;
			if (w == null) return true;
			if (w is WaitForSeconds) return Time.s_Time >= c.m_WaitUntil;
			var co = w as Coroutine;
			if (co != null) return co.m_Done;
			var ao = w as AsyncOperation;
			if (ao != null) return ao.isDone;
			return true;
		}

		static void Step(Coroutine c)
		{
			c.m_LastStep = Time.s_FrameCount;
			c.m_Wait = null;
			while (!c.m_Done)
			{
				var top = c.m_Stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); Finish(c); return; }
				if (c.m_Done) return;
				if (!moved)
				{
					c.m_Stack.Pop();
					if (c.m_Stack.Count == 0) { Finish(c); return; }
					continue;
				}
				var cur = top.Current;
				if (cur is IEnumerator && !(cur is Coroutine)) { c.m_Stack.Push((IEnumerator)cur); continue; }
				c.m_Wait = cur;
				var ws = cur as WaitForSeconds;
				if (ws != null) c.m_WaitUntil = Time.s_Time + ws.m_Seconds;
				return;
			}
		}
		static void Finish(Coroutine c) { c.m_Done = true; c.m_Stack.Clear(); }

		internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> match)
		{
			foreach (var c in s_Coroutines.ToArray())
				if (c.m_Owner == owner && !c.m_Done && match(c)) Finish(c);
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
		{
			s_Invokes.Add(new InvokeEntry { owner = owner, method = method, due = Time.s_Time + time, repeat = repeat });
		}
		internal static void CancelInvoke(MonoBehaviour owner, string method)
		{
			s_Invokes.RemoveAll(i => i.owner == owner && (method == null || i.method == method));
		}
		internal static bool IsInvoking(MonoBehaviour owner, string method)
		{
			return s_Invokes.Exists(i => i.owner == owner && (method == null || i.method == method));
		}

		// ---- lookups and the placeholder rule ----
		internal static Transform FindChild(Transform t, string path)
		{
			if (path == null) throw new ArgumentNullException("name");
			var cur = t;
			foreach (var seg in path.Split('/'))
			{
				if (seg.Length == 0) continue;
				if (seg == "..") { cur = cur.m_Parent; if (cur == null) return null; continue; }
				Transform next = null;
				foreach (var ch in cur.m_Children) if (ch.m_GameObject.name == seg) { next = ch; break; }
				if (next == null)
				{
					if (!cur.m_GameObject.m_Placeholder) return null;
					next = MakeChild(cur.m_GameObject, seg).transform;
				}
				cur = next;
			}
			return cur;
		}

		// A field's placeholder whose parent the code asks for sits in a blank group of its own (as in a real prefab,
		// where hiding a button's group does not hide the whole panel).
		internal static void Group(Transform part)
		{
			part.m_Part = false;
			var owner = part.m_Parent;
			if (owner == null) return;
			var g = MakeChild(owner.m_GameObject, part.m_GameObject.name + "Group").transform;
			owner.m_Children.Remove(g);
			owner.m_Children.Insert(owner.m_Children.IndexOf(part), g);
			owner.m_Children.Remove(part);
			part.m_Parent = g;
			g.m_Children.Add(part);
		}

		internal static GameObject MakeChild(GameObject parent, string name)
		{
			var g = new GameObject(name, parent.m_IsAsset);
			g.m_Placeholder = true;
			g.layer = parent.layer;
			g.transform.m_Parent = parent.transform;
			parent.transform.m_Children.Add(g.transform);
			PlacePrefabPart(g);
			return g;
		}
		// A line "<prefab>.prefab, path, component": the object at that path in that prefab holds that component (a
		// control no field names, wired in the prefab itself, e.g. a menu toggle a tutorial taps).
		static void PlacePrefabPart(GameObject g)
		{
			PartLine(null, null);
			string path = g.name;
			string[] cols;
			for (var a = g.transform.m_Parent; a != null; path = a.m_GameObject.name + "/" + path, a = a.m_Parent)
				if (s_PartPaths.TryGetValue(a.m_GameObject.name + ".prefab." + path, out cols) && FindType(cols[2]) != null)
					g.FindOrMake(FindType(cols[2]));
		}

		internal static GameObject FindByPath(string path)
		{
			if (path == null) throw new ArgumentNullException("name");
			bool rooted = path.StartsWith("/");
			var segs = path.Trim('/').Split(new[] { '/' }, 2);
			GameObject placeholder = null;
			bool named = false;
			foreach (var g in LiveObjects())
			{
				if (g.name == segs[0]) named = true;
				if (g.name != segs[0] || !g.activeInHierarchy) continue;
				if (rooted && g.transform.m_Parent != null) continue;
				if (segs.Length == 1) return g;
				var t = FindExisting(g.transform, segs[1]);
				if (t != null && t.m_GameObject.activeInHierarchy) return t.m_GameObject;
				if (placeholder == null && g.m_Placeholder) placeholder = g;
			}
			// A scene the code loaded is a placeholder: what it looks up by name or path there exists.
			if (placeholder == null && !named && SceneManagement.SceneManager.s_Placeholder)
			{
				placeholder = new GameObject(segs[0]) { m_Placeholder = true };
				if (segs.Length == 1) return placeholder;
			}
			if (placeholder != null)
			{
				var t = FindChild(placeholder.transform, segs[1]);
				if (t != null && t.m_GameObject.activeInHierarchy) return t.m_GameObject;
			}
			return null;
		}
		static Transform FindExisting(Transform t, string path)
		{
			foreach (var seg in path.Split('/'))
			{
				Transform next = null;
				foreach (var ch in t.m_Children) if (ch.m_GameObject.name == seg) { next = ch; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}

		static bool IsSerialized(FieldInfo f)
		{
			return !f.IsStatic && !f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField), true));
		}

		static readonly List<Type> s_FillChain = new List<Type>();

		// Serialized fields of a component asked of a placeholder: strings "", GameObject/Transform/Component fields a
		// placeholder child named after the field (a type already being filled recurses at most twice); arrays and lists
		// hold PlaceholderArrayLength elements (a formation's six slots): such children (field name + index), or blank values, strings and materials, and
		// are empty for other element types.
		public const int PlaceholderArrayLength = 6;
		internal static void FillPlaceholder(Component c, int depth)
		{
			s_FillChain.Add(c.GetType());
			try { Fill(c, depth); } finally { s_FillChain.RemoveAt(s_FillChain.Count - 1); }
		}
		static void Fill(Component c, int depth)
		{
			for (var t = c.GetType(); t != null && Array.IndexOf(s_CoreTypes, t) < 0; t = t.BaseType)
			{
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					var ft = f.FieldType;
					// An array the field's initializer sized (new T[n]) holds n parts, as the scene's serialized array would.
					var sized = f.GetValue(c) as Array;
					if (IsSerialized(f) && ft.IsArray && sized != null && sized.Length > 0 && sized.GetValue(0) == null && Placeable(ft.GetElementType()) && depth < 12)
					{
						for (int i = 0; i < sized.Length; i++) sized.SetValue(PlaceholderPart(c, f.Name + i, ft.GetElementType(), depth, i), i);
						continue;
					}
					// A number the prefab sets (PlaceholderParts.txt: the value in the path column).
					if (IsSerialized(f) && ft == typeof(int) && PartLine(c, f.Name) != null) f.SetValue(c, int.Parse(PartPath(c, f.Name)));
					if (!IsSerialized(f) || f.GetValue(c) != null) continue;
					// A field the prefab leaves unset (the code fills it itself): PlaceholderParts.txt gives "-" as its path.
					if (PartPath(c, f.Name) == "-") continue;
					if (ft == typeof(string)) f.SetValue(c, "");
					// A serialized RectOffset (a layout's padding) or AnimationCurve is never null in a prefab.
					else if (ft == typeof(RectOffset)) f.SetValue(c, new RectOffset());
					else if (ft == typeof(AnimationCurve)) f.SetValue(c, new AnimationCurve());
					else if (ft.IsArray || (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)))
					{
						var et = ft.IsArray ? ft.GetElementType() : ft.GetGenericArguments()[0];
						// Links between parts of one type (a waypoint's next points) are made where PlaceholderParts.txt places them.
						bool parts = (Placeable(et) || PartLine(c, f.Name + "0") != null) && depth < 12, blank = et.IsValueType || et == typeof(string) || et == typeof(Material);
						var a = Array.CreateInstance(et, parts || blank ? ArrayLength(c, f.Name) : 0);
						for (int i = 0; i < a.Length; i++) a.SetValue(parts ? PlaceholderPart(c, f.Name + i, et, depth, i) : et == typeof(string) ? "" : et == typeof(Material) ? new Material(Shader.Find("Standard")) { name = f.Name + i } : Activator.CreateInstance(et), i);
						f.SetValue(c, ft.IsArray ? a : Activator.CreateInstance(ft, a));
					}
					else if (ft == typeof(GameObject)) f.SetValue(c, PartAt(c, f.Name).gameObject);
					else if (typeof(Transform).IsAssignableFrom(ft)) f.SetValue(c, PartAt(c, f.Name));
					// A sprite the prefab shows (an Image's, a SpriteRenderer's): blank, named after its object.
					else if (ft == typeof(Sprite)) f.SetValue(c, new Sprite { name = c.gameObject.name, texture = new Texture2D(0, 0) { name = c.gameObject.name } });
					else if (typeof(Component).IsAssignableFrom(ft) && SceneObject(ft) != null) f.SetValue(c, SceneObject(ft));
					else if (typeof(Component).IsAssignableFrom(ft) && CanMake(Made(ft)) && depth < 12 && (depth < 2 || !s_FillChain.Contains(ft)) && !RefersBack(ft, c.GetType()))
						f.SetValue(c, PlaceholderPart(c, f.Name, ft, depth));
				}
			}
		}
		// Two game views that refer to each other (a map and its chapter list) are two prefabs the code loads and wires
		// itself: neither holds the other as a part.
		static bool RefersBack(Type part, Type owner)
		{
			if (part.Assembly == typeof(Component).Assembly) return false;
			foreach (var f in part.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				if (f.FieldType == owner && IsSerialized(f)) return true;
			return false;
		}
		// A game script a scene object holds (one the scene built, not a placeholder) is the one a prefab's field of its
		// type refers to, as the scene wires it; a second one would take over its static instance in Awake.
		static Component SceneObject(Type t)
		{
			if (t.Assembly == typeof(Component).Assembly) return null;
			foreach (var o in FindAll(t)) if (!((Component)o).gameObject.m_Placeholder || s_SceneObjects.Contains(((Component)o).gameObject)) return (Component)o;
			return null;
		}
		// A part the prefab holds at a path the code also names (Resources/PlaceholderParts.txt: component type, or
		// "<its object's name>/<type>" or "<its parent's name>/<its object's name>/<type>" for one instance, field name (+ index), path from the component's object, and
		// optionally the component the part holds, e.g. a list template's item) is made at that path, so both names
		// reach one object. A line "<scene>.unity, tag, component": that object of a loaded scene holds that component.
		static Dictionary<string, string[]> s_PartPaths;
		static string[] PartLine(Component c, string name)
		{
			if (s_PartPaths == null)
			{
				s_PartPaths = new Dictionary<string, string[]>();
				string file = Path.Combine(ResourcesPath, "PlaceholderParts.txt");
				if (File.Exists(file))
					foreach (var line in File.ReadAllLines(file))
					{
						var cols = line.Split('\t');
						if (cols.Length >= 3 && !line.StartsWith("#")) s_PartPaths[cols[0] + "." + cols[1]] = cols;
					}
			}
			string[] found;
			if (c == null) return null;
			if (c.transform.m_Parent != null && s_PartPaths.TryGetValue(c.transform.m_Parent.m_GameObject.name + "/" + c.gameObject.name + "/" + c.GetType().Name + "." + name, out found)) return found;
			if (s_PartPaths.TryGetValue(c.gameObject.name + "/" + c.GetType().Name + "." + name, out found)) return found;
			return s_PartPaths.TryGetValue(c.GetType().Name + "." + name, out found) ? found : null;
		}
		// The length of a placeholder's array the prefab holds at another size (PlaceholderParts.txt: field + ".Length").
		static int ArrayLength(Component c, string name)
		{
			int n;
			return int.TryParse(PartPath(c, name + ".Length"), out n) ? n : PlaceholderArrayLength;
		}
		static string PartPath(Component c, string name)
		{
			var cols = PartLine(c, name);
			return cols != null ? cols[2] : name;
		}
		static Transform PartAt(Component c, string name)
		{
			var t = FindChild(c.transform, PartPath(c, name));
			var cols = PartLine(c, name);
			if (cols != null && cols.Length > 3 && FindType(cols[3]) != null) t.gameObject.FindOrMake(FindType(cols[3]));
			return t;
		}
		// A game script a scene object holds (the host builds a test scene's so): its serialized parts filled as the scene
		// wires them, the objects it looks up under it there, and the one a prefab's field of its type refers to.
		// A test scene's own root is a placeholder; the start scene's objects stay as the host built them.
		static readonly HashSet<GameObject> s_SceneObjects = new HashSet<GameObject>();
		public static GameObject SceneRoot(string name)
		{
			var g = new GameObject(name) { m_Placeholder = true };
			s_SceneObjects.Add(g);
			return g;
		}
		public static Component AddSceneScript(GameObject g, Type type)
		{
			bool placeholder = g.m_Placeholder;
			g.m_Placeholder = true;
			s_SceneObjects.Add(g);
			try { return AddComponent(g, type, true); }
			finally { g.m_Placeholder = placeholder; }
		}
		// A scene component that must wake with the scene (e.g. one setting a static instance in its Awake).
		internal static void PlaceScene(string scene)
		{
			PartLine(null, null);
			foreach (var cols in s_PartPaths.Values)
			{
				if (cols[0] != scene + ".unity" || FindType(cols[2]) == null) continue;
				var g = GameObject.FindGameObjectWithTag(cols[1]);
				if (g != null) g.FindOrMake(FindType(cols[2]));
			}
		}
		static bool Placeable(Type t)
		{
			return t == typeof(GameObject) || typeof(Transform).IsAssignableFrom(t) || (typeof(Component).IsAssignableFrom(t) && CanMake(Made(t)) && !s_FillChain.Contains(t));
		}
		// A field of an abstract engine type (LayoutGroup, Graphic) holds the first concrete engine type, by name, under it.
		static Type Made(Type t)
		{
			if (!t.IsAbstract || t.Assembly != typeof(Component).Assembly) return t;
			Type made = null;
			foreach (var s in t.Assembly.GetTypes())
				if (s.IsSubclassOf(t) && CanMake(s) && (made == null || string.CompareOrdinal(s.Name, made.Name) < 0)) made = s;
			return made ?? t;
		}
		// The parts of an array sit side by side, a part's width apart (as a prefab lays out a row of slots).
		static object PlaceholderPart(Component c, string name, Type t, int depth, int index = -1)
		{
			bool made = FindExisting(c.transform, PartPath(c, name)) == null;
			var child = FindChild(c.transform, PartPath(c, name));
			var rt = child as RectTransform;
			if (made && index > 0 && rt != null) rt.anchoredPosition = new Vector2(index * rt.sizeDelta.x, 0f);
			// A size the prefab gives a part the code measures (PlaceholderParts.txt: field + ".Size", width,height).
			var size = PartLine(c, name + ".Size");
			if (made && rt != null && size != null) rt.sizeDelta = new Vector2(int.Parse(size[2].Split(',')[0]), int.Parse(size[2].Split(',')[1]));
			// A part PlaceholderParts.txt places sits where the file says, not in a group of its own.
			child.m_Part = child.m_Parent == c.transform && child.m_GameObject.m_Placeholder && PartLine(c, name) == null;
			if (t == typeof(GameObject)) return child.gameObject;
			if (typeof(Transform).IsAssignableFrom(t)) return child;
			var comp = child.gameObject.Find(t);
			// The component the prefab holds there may be a subclass of the field's type (PlaceholderParts.txt's 4th column).
			var cols = PartLine(c, name);
			return comp ?? AddComponent(child.gameObject, cols != null && cols.Length > 3 && FindType(cols[3]) != null ? FindType(cols[3]) : Made(t), true, depth + 1);
		}

		// ---- instantiate ----
		internal static Object Clone(Object original, Transform parent, bool worldStays, Vector3? pos, Quaternion? rot)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			var srcGo = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
			if (srcGo == null)
			{
				var copy = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
				copy.NewId();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<Object, Object>();
			var root = CloneTree(srcGo, map);
			root.name = srcGo.name + "(Clone)";
			var seen = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			foreach (var kv in map)
			{
				var sc = kv.Key as Component;
				if (sc == null || sc is Transform) continue;
				CopyFields(sc, kv.Value, map, seen);
			}
			if (parent != null)
			{
				root.transform.m_Parent = parent;
				parent.m_Children.Add(root.transform);
				if (worldStays)
				{
					var st = srcGo.transform;
					root.transform.position = st.position; root.transform.rotation = st.rotation;
				}
			}
			if (pos.HasValue) root.transform.position = pos.Value;
			if (rot.HasValue) root.transform.rotation = rot.Value;
			if (root.activeInHierarchy) Activate(root);
			return map[original];
		}

		static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
		{
			var g = new GameObject(src.name, false);
			map[src] = g;
			g.m_ActiveSelf = src.m_ActiveSelf;
			g.m_Placeholder = src.m_Placeholder;
			g.transform.m_Part = src.transform.m_Part;
			g.tag = src.tag;
			g.layer = src.layer;
			g.isStatic = src.isStatic;
			((RectTransform)g.transform).CopyFrom((RectTransform)src.transform);
			map[src.transform] = g.transform;
			foreach (var c in src.m_Components)
			{
				if (c is Transform || c.m_Destroyed) continue;
				var nc = (Component)Activator.CreateInstance(c.GetType(), true);
				nc.m_GameObject = g;
				var b = c as Behaviour;
				if (b != null) ((Behaviour)nc).enabled = b.enabled;
				g.m_Components.Add(nc);
				map[c] = nc;
			}
			foreach (var ch in src.transform.m_Children)
			{
				var ng = CloneTree(ch.m_GameObject, map);
				ng.transform.m_Parent = g.transform;
				g.transform.m_Children.Add(ng.transform);
			}
			return g;
		}

		static void CopyFields(object src, object dst, Dictionary<Object, Object> map, Dictionary<object, object> seen)
		{
			for (var t = src.GetType(); t != null && Array.IndexOf(s_CoreTypes, t) < 0; t = t.BaseType)
			{
				bool engine = t.Assembly == typeof(Object).Assembly;
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsDefined(typeof(NonSerializedAttribute), false) || !engine && !IsSerialized(f)) continue;
					if (typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					bool ok;
					var v = CopyValue(f.GetValue(src), engine, map, seen, out ok);
					if (ok) f.SetValue(dst, v);
				}
			}
		}

		static object CopyValue(object v, bool engine, Dictionary<Object, Object> map, Dictionary<object, object> seen, out bool ok)
		{
			ok = true;
			if (v == null) return null;
			var uo = v as Object;
			if (uo != null) { Object m; return map.TryGetValue(uo, out m) ? m : uo; }
			var t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || v is string || t.IsValueType) return v;
			if (v is Delegate) { ok = false; return null; }
			object done;
			if (seen.TryGetValue(v, out done)) return done;
			var arr = v as Array;
			if (arr != null)
			{
				var et = t.GetElementType();
				if (typeof(Delegate).IsAssignableFrom(et) || arr.Rank != 1) { ok = false; return null; }
				var na = Array.CreateInstance(et, arr.Length);
				seen[v] = na;
				for (int i = 0; i < arr.Length; i++) { bool eok; var e = CopyValue(arr.GetValue(i), engine, map, seen, out eok); if (eok) na.SetValue(e, i); }
				return na;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				if (typeof(Delegate).IsAssignableFrom(t.GetGenericArguments()[0])) { ok = false; return null; }
				var nl = (IList)Activator.CreateInstance(t);
				seen[v] = nl;
				foreach (var e in (IList)v) { bool eok; var ne = CopyValue(e, engine, map, seen, out eok); nl.Add(eok ? ne : null); }
				return nl;
			}
			bool serializable = t.IsDefined(typeof(SerializableAttribute), false) || t.Assembly == typeof(Object).Assembly;
			if (!(engine || serializable) || t.Namespace != null && t.Namespace.StartsWith("System")) { ok = false; return null; }
			object n;
			try { n = Activator.CreateInstance(t, true); } catch { n = RuntimeHelpers.GetUninitializedObject(t); }
			seen[v] = n;
			CopyFields(v, n, map, seen);
			return n;
		}
	}
}
