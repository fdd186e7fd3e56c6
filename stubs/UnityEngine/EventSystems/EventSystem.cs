// Stand-in for the Unity engine: UnityEngine.EventSystems (event data, the EventSystem, handler interfaces, ExecuteEvents).
// Nothing is drawn: the host's input names the object under the pointer and calls the handlers through ExecuteEvents.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
	public abstract class UIBehaviour : MonoBehaviour
	{
		protected virtual void Awake() { }
		protected virtual void OnEnable() { }
		protected virtual void Start() { }
		protected virtual void OnDisable() { }
		protected virtual void OnDestroy() { }
		public virtual bool IsActive() { return isActiveAndEnabled; }
	}

	public class BaseEventData
	{
		protected EventSystem m_EventSystem;
		bool m_Used;
		public BaseEventData(EventSystem eventSystem) { m_EventSystem = eventSystem; }
		public bool used { get { return m_Used; } }
		public void Use() { m_Used = true; }
		public void Reset() { m_Used = false; }
	}

	public struct RaycastResult
	{
		public GameObject gameObject;
	}

	public class PointerEventData : BaseEventData
	{
		public enum InputButton { Left = 0, Right = 1, Middle = 2 }

		public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
		public int pointerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 delta { get; set; }
		public Vector2 pressPosition { get; set; }
		public Vector2 scrollDelta { get; set; }
		public float clickTime { get; set; }
		public int clickCount { get; set; }
		public InputButton button { get; set; }
		public bool dragging { get; set; }
		public bool eligibleForClick { get; set; }
		public GameObject pointerEnter { get; set; }
		public GameObject pointerPress { get; set; }
		public GameObject rawPointerPress { get; set; }
		public GameObject pointerDrag { get; set; }
		public RaycastResult pointerCurrentRaycast { get; set; }
		public RaycastResult pointerPressRaycast { get; set; }
	}

	public abstract class BaseInputModule : UIBehaviour
	{
	}

	public class StandaloneInputModule : BaseInputModule
	{
		public enum InputMode { Mouse, Buttons }
		public InputMode inputMode { get { return InputMode.Mouse; } }
	}

	public class EventSystem : UIBehaviour
	{
		static readonly List<EventSystem> s_Systems = new List<EventSystem>();
		GameObject m_Selected;

		// The scene's EventSystem; scenes are not shipped, so one is made the first time it is asked for.
		public static EventSystem current
		{
			get
			{
				for (int i = s_Systems.Count - 1; i >= 0; i--)
					if (s_Systems[i] == null) s_Systems.RemoveAt(i);
				if (s_Systems.Count == 0)
					new GameObject("EventSystem").AddComponent<EventSystem>();
				return s_Systems.Count > 0 ? s_Systems[s_Systems.Count - 1] : null;
			}
		}

		protected override void OnEnable() { if (!s_Systems.Contains(this)) s_Systems.Add(this); }
		protected override void OnDisable() { s_Systems.Remove(this); }
		protected override void OnDestroy() { s_Systems.Remove(this); }
		protected override void Awake() { if (!s_Systems.Contains(this)) s_Systems.Add(this); }

		public BaseInputModule currentInputModule { get { return GetComponent<BaseInputModule>(); } }
		public GameObject currentSelectedGameObject { get { return m_Selected; } }

		public void SetSelectedGameObject(GameObject selected)
		{
			if (m_Selected == selected)
				return;
			var data = new BaseEventData(this);
			ExecuteEvents.Execute(m_Selected, data, ExecuteEvents.deselectHandler);
			m_Selected = selected;
			ExecuteEvents.Execute(m_Selected, data, ExecuteEvents.selectHandler);
		}

		// Nothing is drawn, so nothing is hit by position: the host's input names the object under the pointer
		// (null when the pointer is over no UI).
		public GameObject pointerTarget { get; set; }

		public bool IsPointerOverGameObject() { return pointerTarget != null && pointerTarget.activeInHierarchy; }
		/// <summary>
		/// The pointer id is ignored, so every pointer reports the one pointerTarget, unlike Unity,
		/// which checks the pointer with that id.
		/// </summary>
		public bool IsPointerOverGameObject(int pointerId) { return IsPointerOverGameObject(); }

		// The object under the pointer, then its parents, front to back.
		public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
		{
			raycastResults.Clear();
			if (!IsPointerOverGameObject())
				return;
			for (var t = pointerTarget.transform; t != null; t = t.parent)
				raycastResults.Add(new RaycastResult { gameObject = t.gameObject });
		}
	}

	public interface IEventSystemHandler { }
	public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
	public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
	public interface IInitializePotentialDragHandler : IEventSystemHandler { void OnInitializePotentialDrag(PointerEventData eventData); }
	public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
	public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
	public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
	public interface IDropHandler : IEventSystemHandler { void OnDrop(PointerEventData eventData); }
	public interface IScrollHandler : IEventSystemHandler { void OnScroll(PointerEventData eventData); }
	public interface ISelectHandler : IEventSystemHandler { void OnSelect(BaseEventData eventData); }
	public interface IDeselectHandler : IEventSystemHandler { void OnDeselect(BaseEventData eventData); }

	public static class ExecuteEvents
	{
		public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

		/// <summary>
		/// A wrong event data type gives null to the handler here, unlike Unity, which throws an
		/// ArgumentException.
		/// </summary>
		static T Pointer<T>(BaseEventData data) where T : class { return data as T; }

		public static EventFunction<IPointerEnterHandler> pointerEnterHandler { get { return (h, d) => h.OnPointerEnter(Pointer<PointerEventData>(d)); } }
		public static EventFunction<IPointerExitHandler> pointerExitHandler { get { return (h, d) => h.OnPointerExit(Pointer<PointerEventData>(d)); } }
		public static EventFunction<IPointerDownHandler> pointerDownHandler { get { return (h, d) => h.OnPointerDown(Pointer<PointerEventData>(d)); } }
		public static EventFunction<IPointerUpHandler> pointerUpHandler { get { return (h, d) => h.OnPointerUp(Pointer<PointerEventData>(d)); } }
		public static EventFunction<IPointerClickHandler> pointerClickHandler { get { return (h, d) => h.OnPointerClick(Pointer<PointerEventData>(d)); } }
		public static EventFunction<IInitializePotentialDragHandler> initializePotentialDrag { get { return (h, d) => h.OnInitializePotentialDrag(Pointer<PointerEventData>(d)); } }
		public static EventFunction<IBeginDragHandler> beginDragHandler { get { return (h, d) => h.OnBeginDrag(Pointer<PointerEventData>(d)); } }
		public static EventFunction<IDragHandler> dragHandler { get { return (h, d) => h.OnDrag(Pointer<PointerEventData>(d)); } }
		public static EventFunction<IEndDragHandler> endDragHandler { get { return (h, d) => h.OnEndDrag(Pointer<PointerEventData>(d)); } }
		public static EventFunction<IDropHandler> dropHandler { get { return (h, d) => h.OnDrop(Pointer<PointerEventData>(d)); } }
		public static EventFunction<IScrollHandler> scrollHandler { get { return (h, d) => h.OnScroll(Pointer<PointerEventData>(d)); } }
		public static EventFunction<ISelectHandler> selectHandler { get { return (h, d) => h.OnSelect(d); } }
		public static EventFunction<IDeselectHandler> deselectHandler { get { return (h, d) => h.OnDeselect(d); } }

		// Calls the handler on every active and enabled component of the object that implements T.
		public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
		{
			if (target == null || !target.activeInHierarchy)
				return false;
			var handlers = new List<T>();
			foreach (var c in target.GetComponents<Component>())
			{
				if (!(c is T))
					continue;
				var b = c as Behaviour;
				if (b != null && !b.enabled)
					continue;
				handlers.Add((T)(object)c);
			}
			foreach (var h in handlers)
				functor(h, eventData);
			return handlers.Count > 0;
		}

		public static bool CanHandleEvent<T>(GameObject go) where T : IEventSystemHandler
		{
			if (go == null || !go.activeInHierarchy)
				return false;
			foreach (var c in go.GetComponents<Component>())
			{
				var b = c as Behaviour;
				if (c is T && (b == null || b.enabled))
					return true;
			}
			return false;
		}

		// The object itself or its nearest parent that handles T.
		public static GameObject GetEventHandler<T>(GameObject root) where T : IEventSystemHandler
		{
			for (var t = root != null ? root.transform : null; t != null; t = t.parent)
				if (CanHandleEvent<T>(t.gameObject))
					return t.gameObject;
			return null;
		}

		public static GameObject ExecuteHierarchy<T>(GameObject root, BaseEventData eventData, EventFunction<T> callbackFunction) where T : IEventSystemHandler
		{
			var handler = GetEventHandler<T>(root);
			if (handler != null)
				Execute(handler, eventData, callbackFunction);
			return handler;
		}
	}
}
