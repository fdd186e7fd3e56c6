/*
 * Base class for tutorial steps. It caches the required UITutorialResource, keeps its own object
 * last among its siblings, and offers Search to find which clickable component lies under a screen
 * point. Nested ITouchResult types replay a press on a found component: Button and Toggle have
 * their animator triggers set on press and release, then OnPointerClick is called; ComTapObject
 * gets Click; EventTriggerClickListener has its onClick invoked. Subclasses call base.Update and
 * drive these results from mouse input, raising onClick after a simulated release.
 */
using UnityEngine;
using UnityEngine.UI;
using Libra.Unity.UI;
using System.Collections.Generic;
using UnityEngine.EventSystems;

[RequireComponent(typeof(UITutorialResource))]
public class UITutorialScript : MonoBehaviour
{
    protected UITutorialResource tutorialResource;
    private float m_StartTime;

    /// <summary>
    /// Starts as an empty delegate, so Invoke works while no listener has been added.
    /// </summary>
    public UnityEngine.Events.UnityAction onClick = delegate () { };

    /// <summary>
    /// Overrides must call this, or tutorialResource stays null.
    /// </summary>
    protected virtual void Awake()
    {
        tutorialResource = GetComponent<UITutorialResource>();
    }
    
    protected virtual void Start()
    {
        m_StartTime = Time.time; 
    }
    

    protected virtual void Update()
    {
        if (Time.time - m_StartTime > 0.1f)
        {
            // In uGUI a later sibling draws on top and is hit first by raycasts, so this keeps the
            // overlay above UI added later; it runs at most about every 0.1 s.
            transform.SetAsLastSibling();
            m_StartTime = Time.time;
        }
    }

    protected MonoBehaviour Search(float x, float y)
    {
        PointerEventData d = new PointerEventData(EventSystem.current);
        d.position = new Vector2(x, y);
        List<RaycastResult> raycastResults = new List<RaycastResult>();
        // RaycastAll returns hits sorted nearest first, so the topmost object is tried first.
        EventSystem.current.RaycastAll(d, raycastResults);
        foreach (RaycastResult ray in raycastResults)
        {
            // Only the hit object itself is checked, not its parents; a hit without any of these
            // four components falls through to the next hit.
            EventTriggerClickListener elister = ray.gameObject.GetComponent<EventTriggerClickListener>();
            if (elister != null)
            {
                return elister;
            }

            Button button = ray.gameObject.GetComponent<Button>();
            if (button != null)
            {
                return button;
            }

            Toggle toggle = ray.gameObject.GetComponent<Toggle>();
            if (toggle != null)
            {
                return toggle;
            }

            ComTapObject tapObject = ray.gameObject.GetComponent<ComTapObject>();
            if (tapObject != null)
            {
                return tapObject;
            }
        }        
        // Returned when no hit carries any of the four types.
        return null;
    }

    // 模拟点击Button
    public class TouchButtonResult : ITouchResult
    {
        Button m_TargetTouchedButton;
        public TouchButtonResult(Button button)
        {
            m_TargetTouchedButton = button;
        }

        public void OnPressDown(PointerEventData _data)
        {
            // Without an animator the press shows nothing; clearing all four triggers first stops
            // a stale queued trigger from competing with the pressed one.
            if (m_TargetTouchedButton.animator != null)
            {
                m_TargetTouchedButton.animator.ResetTrigger(m_TargetTouchedButton.animationTriggers.normalTrigger);
                m_TargetTouchedButton.animator.ResetTrigger(m_TargetTouchedButton.animationTriggers.pressedTrigger);
                m_TargetTouchedButton.animator.ResetTrigger(m_TargetTouchedButton.animationTriggers.highlightedTrigger);
                m_TargetTouchedButton.animator.ResetTrigger(m_TargetTouchedButton.animationTriggers.disabledTrigger);

                m_TargetTouchedButton.animator.SetTrigger(m_TargetTouchedButton.animationTriggers.pressedTrigger);
            }
        }

        public void OnPressUp(PointerEventData _data)
        {
            if (m_TargetTouchedButton.animator != null)
            {
                m_TargetTouchedButton.animator.ResetTrigger(m_TargetTouchedButton.animationTriggers.normalTrigger);
                m_TargetTouchedButton.animator.ResetTrigger(m_TargetTouchedButton.animationTriggers.pressedTrigger);
                m_TargetTouchedButton.animator.ResetTrigger(m_TargetTouchedButton.animationTriggers.highlightedTrigger);
                m_TargetTouchedButton.animator.ResetTrigger(m_TargetTouchedButton.animationTriggers.disabledTrigger);

                m_TargetTouchedButton.animator.SetTrigger(m_TargetTouchedButton.animationTriggers.normalTrigger);
            }
            // The Button's own click handling then runs, as it would for a real tap.
            m_TargetTouchedButton.OnPointerClick(_data);
        }
    }
    // 模拟点击Toggle
    public class TouchToggleResult : ITouchResult
    {
        Toggle m_TargetTouchedToggle;
        public TouchToggleResult(Toggle toggle)
        {
            m_TargetTouchedToggle = toggle;
        }

        public void OnPressDown(PointerEventData _data)
        {
            if (m_TargetTouchedToggle.animator != null)
            {
                m_TargetTouchedToggle.animator.ResetTrigger(m_TargetTouchedToggle.animationTriggers.normalTrigger);
                m_TargetTouchedToggle.animator.ResetTrigger(m_TargetTouchedToggle.animationTriggers.pressedTrigger);
                m_TargetTouchedToggle.animator.ResetTrigger(m_TargetTouchedToggle.animationTriggers.highlightedTrigger);
                m_TargetTouchedToggle.animator.ResetTrigger(m_TargetTouchedToggle.animationTriggers.disabledTrigger);

                m_TargetTouchedToggle.animator.SetTrigger(m_TargetTouchedToggle.animationTriggers.pressedTrigger);
            }
        }

        public void OnPressUp(PointerEventData _data)
        {
            if (m_TargetTouchedToggle.animator != null)
            {
                m_TargetTouchedToggle.animator.ResetTrigger(m_TargetTouchedToggle.animationTriggers.normalTrigger);
                m_TargetTouchedToggle.animator.ResetTrigger(m_TargetTouchedToggle.animationTriggers.pressedTrigger);
                m_TargetTouchedToggle.animator.ResetTrigger(m_TargetTouchedToggle.animationTriggers.highlightedTrigger);
                m_TargetTouchedToggle.animator.ResetTrigger(m_TargetTouchedToggle.animationTriggers.disabledTrigger);

                m_TargetTouchedToggle.animator.SetTrigger(m_TargetTouchedToggle.animationTriggers.normalTrigger);
            }
            // The Toggle's own click handling runs here, as for a real tap.
            m_TargetTouchedToggle.OnPointerClick(_data);
        }
    }
    public class TouchComTapObjectResult : ITouchResult
    {
        ComTapObject m_TargetObj;
        public TouchComTapObjectResult(ComTapObject tapObject)
        {
            m_TargetObj = tapObject;
        }

        /// <summary>
        /// A tap object has no pressed visual; only the release acts.
        /// </summary>
        public void OnPressDown(PointerEventData _data)
        {
            
        }

        public void OnPressUp(PointerEventData _data)
        {
            m_TargetObj.Click(_data);            
        }
    }

        public class EventTriggerClickResult : ITouchResult
    {
        EventTriggerClickListener m_Listener;
        public EventTriggerClickResult(EventTriggerClickListener listener)
        {
            m_Listener = listener;
        }

        public void OnPressDown(PointerEventData _data)
        {
            
        }

        public void OnPressUp(PointerEventData _data)
        {
            // The listener receives its own GameObject as the argument.
            m_Listener.onClick.Invoke(m_Listener.gameObject);            
        }
    }

    /// <summary>
    /// Callers send OnPressDown on each held frame and OnPressUp once on release.
    /// </summary>
    public interface ITouchResult
    {
        void OnPressDown(PointerEventData _data);
        void OnPressUp(PointerEventData _data);
    }
}
