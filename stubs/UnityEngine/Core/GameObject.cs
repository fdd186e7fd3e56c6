// Stand-in for the Unity engine: GameObject (components, activation, tags, lookups, placeholder objects).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum PrimitiveType { Sphere, Capsule, Cylinder, Cube, Plane, Quad }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal bool m_ActiveSelf = true;
		internal bool m_IsAsset;       // a prefab asset (loaded, not in the scene): no lifecycle
		internal bool m_Placeholder;   // a stand-in for a prefab or scene object that is not shipped
		internal bool m_DontDestroy;
		Transform m_Transform;
		string m_Tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, false) { }
		public GameObject(string name, params Type[] components) : this(name, false)
		{
			foreach (var t in components) AddComponent(t);
		}
		internal GameObject(string name, bool asset)
		{
			this.name = name;
			m_IsAsset = asset;
			// Every object gets a RectTransform in this stub, unlike Unity, where only UI objects
			// have one and others get a plain Transform.
			m_Transform = new RectTransform();
			m_Transform.m_GameObject = this;
			m_Components.Add(m_Transform);
			Engine.Register(this);
		}

		public Transform transform { get { return m_Transform; } }
		public GameObject gameObject { get { return this; } }
		public int layer { get; set; }
		public string tag { get { return m_Tag; } set { m_Tag = value ?? "Untagged"; } }
		/// <summary>
		/// Only the strings are compared here, unlike Unity, which reports an error for a tag that
		/// is not defined.
		/// </summary>
		public bool CompareTag(string tag) { return m_Tag == tag; }
		public bool isStatic { get; set; }
		public bool activeSelf { get { return m_ActiveSelf; } }
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
		public bool activeInHierarchy
		{
			get
			{
				for (var t = m_Transform; t != null; t = t.m_Parent) if (!t.m_GameObject.m_ActiveSelf) return false;
				return true;
			}
		}
		public void SetActive(bool value) { Engine.SetActive(this, value); }
		public void SetActiveRecursively(bool state)
		{
			SetActive(state);
			foreach (var c in m_Transform.m_Children.ToArray()) c.m_GameObject.SetActiveRecursively(state);
		}

		/// <summary>
		/// Only an empty object named after the type is made here, unlike Unity, which also adds a
		/// mesh filter, a renderer and a collider.
		/// </summary>
		public static GameObject CreatePrimitive(PrimitiveType type) { return new GameObject(type.ToString()); }

		// ---- components ----
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type componentType) { return Engine.AddComponent(this, componentType, false); }
		public Component AddComponent(string className) { var t = Engine.FindType(className); return t == null ? null : AddComponent(t); }

		internal Component Find(Type type)
		{
			foreach (var c in m_Components) if (!c.m_Destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		// A placeholder object gets the component the code asks of it; one that has a click handler (a Button, Toggle,
		// listener...) is not given a second one, as a prefab's control has one.
		internal Component FindOrMake(Type type)
		{
			var c = Find(type);
			var click = typeof(EventSystems.IPointerClickHandler);
			if (c == null && m_Placeholder && Engine.CanMake(type) && !(click.IsAssignableFrom(type) && Find(click) != null)) c = Engine.AddComponent(this, type, true);
			return c;
		}
		public T GetComponent<T>() { return (T)(object)FindOrMake(typeof(T)); }
		public Component GetComponent(Type type) { return FindOrMake(type); }
		public Component GetComponent(string type) { var t = Engine.FindType(type); return t == null ? null : FindOrMake(t); }
		public T[] GetComponents<T>() { var l = new List<T>(); GetComponents(l); return l.ToArray(); }
		public void GetComponents<T>(List<T> results)
		{
			results.Clear();
			foreach (var c in m_Components) if (!c.m_Destroyed && c is T) results.Add((T)(object)c);
		}
		public Component[] GetComponents(Type type)
		{
			var l = new List<Component>();
			foreach (var c in m_Components) if (!c.m_Destroyed && type.IsInstanceOfType(c)) l.Add(c);
			return l.ToArray();
		}

		public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T), false); }
		public T GetComponentInChildren<T>(bool includeInactive) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }
		public Component GetComponentInChildren(Type type) { return GetComponentInChildren(type, false); }
		public Component GetComponentInChildren(Type type, bool includeInactive)
		{
			var c = FindInChildren(type, includeInactive);
			if (c == null && m_Placeholder && Engine.CanMake(type)) c = Engine.AddComponent(this, type, true);
			return c;
		}
		Component FindInChildren(Type type, bool includeInactive)
		{
			var c = Find(type);
			if (c != null) return c;
			foreach (var ch in m_Transform.m_Children)
			{
				if (!includeInactive && !ch.m_GameObject.activeInHierarchy) continue;
				c = ch.m_GameObject.FindInChildren(type, includeInactive);
				if (c != null) return c;
			}
			return null;
		}
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		// A placeholder that holds none gets one (as GetComponentInChildren does): a cloned list template holds its item.
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			var l = new List<T>();
			GetComponentsInChildren(includeInactive, l);
			if (l.Count == 0 && m_Placeholder && Engine.CanMake(typeof(T))) l.Add((T)(object)Engine.AddComponent(this, typeof(T), true));
			return l.ToArray();
		}
		public void GetComponentsInChildren<T>(bool includeInactive, List<T> results)
		{
			results.Clear();
			var all = new List<Component>();
			Collect(typeof(T), includeInactive, all);
			foreach (var c in all) results.Add((T)(object)c);
		}
		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
		{
			var all = new List<Component>();
			Collect(type, includeInactive, all);
			return all.ToArray();
		}
		void Collect(Type type, bool includeInactive, List<Component> into)
		{
			if (!includeInactive && !activeInHierarchy) return;
			foreach (var c in m_Components) if (!c.m_Destroyed && type.IsInstanceOfType(c)) into.Add(c);
			foreach (var ch in m_Transform.m_Children) ch.m_GameObject.Collect(type, includeInactive, into);
		}
		public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }
		public Component GetComponentInParent(Type type)
		{
			for (var t = m_Transform; t != null; t = t.m_Parent)
			{
				var c = t.m_GameObject.Find(type);
				if (c != null) return c;
			}
			return null;
		}
		public T[] GetComponentsInParent<T>(bool includeInactive)
		{
			var l = new List<T>();
			for (var t = m_Transform; t != null; t = t.m_Parent)
			{
				if (!includeInactive && !t.m_GameObject.activeInHierarchy) continue;
				foreach (var c in t.m_GameObject.m_Components) if (!c.m_Destroyed && c is T) l.Add((T)(object)c);
			}
			return l.ToArray();
		}

		// ---- messages ----
		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool any = false;
			foreach (var c in m_Components.ToArray())
				if (c is MonoBehaviour && !c.m_Destroyed && Engine.HasMessage(c, methodName)) { any = true; Engine.CallMessage(c, methodName, value); }
			if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
		public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			// Options are ignored, so a missing receiver never logs an error here, unlike Unity
			// with RequireReceiver.
			for (var t = m_Transform; t != null; t = t.m_Parent) t.m_GameObject.SendMessage(methodName, value, SendMessageOptions.DontRequireReceiver);
		}
		public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, object parameter) { BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
		{
			if (!activeInHierarchy) return;
			SendMessage(methodName, parameter, SendMessageOptions.DontRequireReceiver);
			foreach (var ch in m_Transform.m_Children.ToArray()) ch.m_GameObject.BroadcastMessage(methodName, parameter, options);
		}

		// ---- scene lookups ----
		public static GameObject Find(string name) { return Engine.FindByPath(name); }
		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
		/// <summary>
		/// An undefined tag never throws here, unlike Unity. With no active match this gives null,
		/// or, when SceneManager.s_Placeholder is set and no live object has the tag at all, a new
		/// placeholder object carrying that tag.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (var g in Engine.LiveObjects()) if (g.m_Tag == tag && g.activeInHierarchy) return g;
			if (!SceneManagement.SceneManager.s_Placeholder) return null;
			foreach (var g in Engine.LiveObjects()) if (g.m_Tag == tag) return null;
			return new GameObject(tag) { m_Placeholder = true, tag = tag };
		}
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			var l = new List<GameObject>();
			foreach (var g in Engine.LiveObjects()) if (g.m_Tag == tag && g.activeInHierarchy) l.Add(g);
			return l.ToArray();
		}
	}
}
