// Stand-in for the Unity engine: UnityEngine.UI controls (Selectable, Button, Toggle, Slider, InputField, Dropdown,
// ScrollRect). They keep their state and call their listeners; the host's input reaches them through ExecuteEvents.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	[System.Serializable]
	public class AnimationTriggers
	{
		[SerializeField] string m_NormalTrigger = "Normal";
		[SerializeField] string m_HighlightedTrigger = "Highlighted";
		[SerializeField] string m_PressedTrigger = "Pressed";
		[SerializeField] string m_DisabledTrigger = "Disabled";
		public string normalTrigger { get { return m_NormalTrigger; } set { m_NormalTrigger = value; } }
		public string highlightedTrigger { get { return m_HighlightedTrigger; } set { m_HighlightedTrigger = value; } }
		public string pressedTrigger { get { return m_PressedTrigger; } set { m_PressedTrigger = value; } }
		public string disabledTrigger { get { return m_DisabledTrigger; } set { m_DisabledTrigger = value; } }
	}

	[System.Serializable]
	public struct SpriteState
	{
		public Sprite highlightedSprite { get; set; }
		public Sprite pressedSprite { get; set; }
		public Sprite disabledSprite { get; set; }
	}

	public class Selectable : UIBehaviour
	{
		public enum Transition { None, ColorTint, SpriteSwap, Animation }

		/// <summary>
		/// Transition, sprite state, animation triggers and target graphic are only stored; Unity
		/// applies the chosen tint, sprite swap or animator trigger as the state changes.
		/// </summary>
		[SerializeField] Transition m_Transition = Transition.ColorTint;
		[SerializeField] SpriteState m_SpriteState;
		[SerializeField] AnimationTriggers m_AnimationTriggers = new AnimationTriggers();
		[SerializeField] bool m_Interactable = true;
		[SerializeField] Graphic m_TargetGraphic;

		public Transition transition { get { return m_Transition; } set { m_Transition = value; } }
		public SpriteState spriteState { get { return m_SpriteState; } set { m_SpriteState = value; } }
		public AnimationTriggers animationTriggers { get { return m_AnimationTriggers; } set { m_AnimationTriggers = value; } }
		public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }
		public Graphic targetGraphic { get { return m_TargetGraphic; } set { m_TargetGraphic = value; } }
		public Animator animator { get { return GetComponent<Animator>(); } }

		// The target graphic as an Image; without one set, the Image on the same object (what the editor assigns).
		public Image image
		{
			// Unity's getter gives only the target graphic as an Image, null when none is set; the
			// fallback to the Image on the object belongs to this stub.
			get
			{
				var img = m_TargetGraphic as Image;
				if (img != null)
					return img;
				return GetComponent<Image>();
			}
			set { m_TargetGraphic = value; }
		}

		// Interactable only when it and every CanvasGroup above it allow it.
		public virtual bool IsInteractable()
		{
			if (!m_Interactable)
				return false;
			for (var t = transform; t != null; t = t.parent)
			{
				var g = t.GetComponent<CanvasGroup>();
				if (g != null && !g.interactable)
					return false;
				if (g != null && g.ignoreParentGroups)
					break;
			}
			return true;
		}
	}

	public class Button : Selectable, IPointerClickHandler
	{
		[System.Serializable]
		public class ButtonClickedEvent : UnityEvent { }

		[SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
		public ButtonClickedEvent onClick { get { return m_OnClick; } set { m_OnClick = value; } }

		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (eventData != null && eventData.button != PointerEventData.InputButton.Left)
				return;
			if (!IsActive() || !IsInteractable())
				return;
			m_OnClick.Invoke();
		}
	}

	public class Toggle : Selectable, IPointerClickHandler
	{
		[System.Serializable]
		public class ToggleEvent : UnityEvent<bool> { }

		[SerializeField] bool m_IsOn;
		public ToggleEvent onValueChanged = new ToggleEvent();
		public Graphic graphic;

		public bool isOn
		{
			get { return m_IsOn; }
			// Unity also fades graphic in or out when the value changes; here graphic is never
			// touched.
			set
			{
				if (m_IsOn == value)
					return;
				m_IsOn = value;
				onValueChanged.Invoke(m_IsOn);
			}
		}

		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (eventData != null && eventData.button != PointerEventData.InputButton.Left)
				return;
			if (!IsActive() || !IsInteractable())
				return;
			isOn = !isOn;
		}
	}

	public class Slider : Selectable
	{
		[System.Serializable]
		public class SliderEvent : UnityEvent<float> { }

		[SerializeField] float m_MinValue;
		[SerializeField] float m_MaxValue = 1f;
		[SerializeField] bool m_WholeNumbers;
		[SerializeField] protected float m_Value;
		[SerializeField] SliderEvent m_OnValueChanged = new SliderEvent();

		public SliderEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }
		public float minValue { get { return m_MinValue; } set { m_MinValue = value; Set(m_Value, false); } }
		public float maxValue { get { return m_MaxValue; } set { m_MaxValue = value; Set(m_Value, false); } }
		public bool wholeNumbers { get { return m_WholeNumbers; } set { m_WholeNumbers = value; Set(m_Value, false); } }
		public virtual float value { get { return m_Value; } set { Set(value, true); } }

		// The value stays within min and max (rounded for whole numbers); listeners hear only a change.
		protected virtual void Set(float input, bool sendCallback)
		{
			float v = Mathf.Clamp(input, Mathf.Min(m_MinValue, m_MaxValue), Mathf.Max(m_MinValue, m_MaxValue));
			if (m_WholeNumbers)
				v = Mathf.Round(v);
			if (m_Value == v)
				return;
			m_Value = v;
			if (sendCallback)
				m_OnValueChanged.Invoke(v);
		}
	}

	public class InputField : Selectable
	{
		public delegate char OnValidateInput(string text, int charIndex, char addedChar);

		[System.Serializable]
		public class SubmitEvent : UnityEvent<string> { }

		[System.Serializable]
		public class OnChangeEvent : UnityEvent<string> { }

		[SerializeField] protected string m_Text = "";
		[SerializeField] protected Text m_TextComponent;
		[SerializeField] int m_CharacterLimit;
		[SerializeField] SubmitEvent m_OnEndEdit = new SubmitEvent();
		[SerializeField] OnChangeEvent m_OnValueChanged = new OnChangeEvent();

		public SubmitEvent onEndEdit { get { return m_OnEndEdit; } set { m_OnEndEdit = value; } }
		public OnChangeEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }
		// Checks each typed character; the host's typing goes through it.
		public OnValidateInput onValidateInput { get; set; }
		public Text textComponent { get { return m_TextComponent; } set { m_TextComponent = value; } }
		public int characterLimit { get { return m_CharacterLimit; } set { m_CharacterLimit = value; } }

		public string text
		{
			get { return m_Text; }
			// Unity also runs each character of an assigned text through onValidateInput or the
			// content type's check; this setter checks nothing but the limit.
			set
			{
				value = value ?? "";
				if (m_CharacterLimit > 0 && value.Length > m_CharacterLimit)
					value = value.Substring(0, m_CharacterLimit);
				if (m_Text == value)
					return;
				m_Text = value;
				if (m_TextComponent != null)
					m_TextComponent.text = value;
				m_OnValueChanged.Invoke(value);
			}
		}
	}

	public class Dropdown : Selectable
	{
		public class OptionData
		{
			public OptionData() { }
			public OptionData(string text) { this.text = text; }
			public OptionData(Sprite image) { this.image = image; }
			public OptionData(string text, Sprite image) { this.text = text; this.image = image; }
			public string text { get; set; }
			public Sprite image { get; set; }
		}

		[System.Serializable]
		public class DropdownEvent : UnityEvent<int> { }

		[SerializeField] Text m_CaptionText;
		[SerializeField] Image m_CaptionImage;
		[SerializeField] int m_Value;
		List<OptionData> m_Options = new List<OptionData>();
		[SerializeField] DropdownEvent m_OnValueChanged = new DropdownEvent();

		public Text captionText { get { return m_CaptionText; } set { m_CaptionText = value; RefreshShownValue(); } }
		public Image captionImage { get { return m_CaptionImage; } set { m_CaptionImage = value; RefreshShownValue(); } }
		public List<OptionData> options { get { return m_Options; } set { m_Options = value; RefreshShownValue(); } }
		public DropdownEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }

		// Set only within the options (nothing happens with none); listeners hear only a change.
		public int value
		{
			get { return m_Value; }
			set
			{
				if (value == m_Value || m_Options.Count == 0)
					return;
				m_Value = Mathf.Clamp(value, 0, m_Options.Count - 1);
				RefreshShownValue();
				m_OnValueChanged.Invoke(m_Value);
			}
		}

		public void RefreshShownValue()
		{
			OptionData data = m_Value >= 0 && m_Value < m_Options.Count ? m_Options[m_Value] : null;
			if (m_CaptionText != null)
				m_CaptionText.text = data != null && data.text != null ? data.text : "";
			if (m_CaptionImage != null)
				m_CaptionImage.sprite = data != null ? data.image : null;
		}

		public void AddOptions(List<OptionData> options) { m_Options.AddRange(options); RefreshShownValue(); }
		public void AddOptions(List<string> options) { foreach (var s in options) m_Options.Add(new OptionData(s)); RefreshShownValue(); }
		public void ClearOptions() { m_Options.Clear(); RefreshShownValue(); }
	}

	public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
	{
		public enum MovementType { Unrestricted, Elastic, Clamped }

		[SerializeField] RectTransform m_Content;
		[SerializeField] RectTransform m_Viewport;
		[SerializeField] bool m_Horizontal = true;
		[SerializeField] bool m_Vertical = true;
		[SerializeField] MovementType m_MovementType = MovementType.Elastic;
		[SerializeField] bool m_Inertia = true;
		Vector2 m_PointerStart;
		Vector2 m_ContentStart;
		bool m_Dragging;

		public RectTransform content { get { return m_Content; } set { m_Content = value; } }
		public RectTransform viewport { get { return m_Viewport; } set { m_Viewport = value; } }
		public bool horizontal { get { return m_Horizontal; } set { m_Horizontal = value; } }
		public bool vertical { get { return m_Vertical; } set { m_Vertical = value; } }
		public MovementType movementType { get { return m_MovementType; } set { m_MovementType = value; } }
		public bool inertia { get { return m_Inertia; } set { m_Inertia = value; } }

		/// <summary>
		/// Unity starts, continues and ends a drag only for the left button; here any button does.
		/// </summary>
		public virtual void OnBeginDrag(PointerEventData eventData)
		{
			if (!IsActive() || m_Content == null)
				return;
			m_PointerStart = eventData.position;
			m_ContentStart = m_Content.anchoredPosition;
			m_Dragging = true;
		}

		// The content follows the pointer along the axes that scroll.
		public virtual void OnDrag(PointerEventData eventData)
		{
			if (!m_Dragging || !IsActive() || m_Content == null)
				return;
			var pos = m_ContentStart + (eventData.position - m_PointerStart);
			if (!m_Horizontal)
				pos.x = m_Content.anchoredPosition.x;
			if (!m_Vertical)
				pos.y = m_Content.anchoredPosition.y;
			m_Content.anchoredPosition = pos;
		}

		public virtual void OnEndDrag(PointerEventData eventData) { m_Dragging = false; }
	}
}
