/*
 * Adds tap, press, release and long-press callbacks to a GameObject. Assigning any callback
 * property lazily adds a TouchEvent component, plus an Animator with the IconAC controller when
 * enabled; TouchEvent receives Unity pointer events and calls back through this component's
 * properties. SetupTouch should run first, since the animator flag it stores is read when the
 * first callback is assigned; UnsetupTouch removes all three components.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Libra;
using Libra.Unity;
using Libra.Unity.UI;
using Drarador.Unity.UI;

public class ComTapObject : MonoBehaviour
{
    private TapObjectFuc m_TapObjectFuc;
    private TapObjectFuc m_TouchDownFuc;
    private TapObjectFuc m_TouchUpFuc;
    private TapObjectFuc m_LongTouchStartFuc;
    private LongTouchObjectFuc m_LongTouchObjectFuc;
    private TouchEvent m_TouchEvent;

    private Animator m_Animator;
    private bool m_EnableAnimator;

    public object obj
    {
        get;set;
    }

    public TapObjectFuc onLongTouchStart
    {
        get
        {
            return m_LongTouchStartFuc;
        }
        set
        {
            // Setters create the touch components before storing the delegate, so assigning null
            // still attaches them.
            SetupTouchEvent();
            m_LongTouchStartFuc = value;
        }
    }

    public LongTouchObjectFuc onLongTouch
    {
        get
        {
            return m_LongTouchObjectFuc;
        }
        set
        {
            SetupTouchEvent();
            m_LongTouchObjectFuc = value;
        }
    }

    public TapObjectFuc onTouchUp
    {
        get
        {
            return m_TouchUpFuc;
        }
        set
        {
            SetupTouchEvent();
            m_TouchUpFuc = value;
        }
    }

    public TapObjectFuc onTouchDown
    {
        get
        {
            return m_TouchDownFuc;
        }
        set
        {
            SetupTouchEvent();
            m_TouchDownFuc = value;
        }
    }

    public TapObjectFuc onTap
    {
        get
        {
            return m_TapObjectFuc;
        }
        set
        {
            SetupTouchEvent();
            m_TapObjectFuc = value;
        }
    }

    /// <summary>
    /// Does nothing until a callback has created the TouchEvent.
    /// </summary>
    public bool enableTouch
    {
        set
        {
            if (m_TouchEvent != null)
            {
                m_TouchEvent.enabled = value;
            }
        }
    }

    /// <summary>
    /// Requires a callback to have been assigned first, or m_TouchEvent is null.
    /// </summary>
    public void ModifyTouchEventTapEnable(bool m_Value)
    {
        m_TouchEvent.m_TapEventEnable = m_Value;
    }

    public static ComTapObject GetTouch(GameObject go)
    {

        return go.GetComponent<ComTapObject>();
    }
    public static ComTapObject SetupTouch(GameObject go,bool enableAnimator = true)
    {


        ComTapObject touch = go.GetComponent<ComTapObject>();

        if (touch == null)
        {
            touch = go.AddComponent<ComTapObject>();
        }
        // Defaults to false when the component is added any other way.
        touch.m_EnableAnimator = enableAnimator;

        return touch;
    }
    public static void UnsetupTouch(GameObject go)
    {
        ComTapObject touch = go.GetComponent<ComTapObject>();
        if (touch != null)
        {
            DestroyImmediate(touch);
        }
        TouchEvent touchEvent = go.GetComponent<TouchEvent>();
        if (touchEvent != null)
        {
            DestroyImmediate(touchEvent);
        }
        // Removes any Animator on the object, including one not added here.
        Animator animator = go.GetComponent<Animator>();
        if (animator != null)
        {
            DestroyImmediate(animator);
        }
    }


    /// <summary>
    /// Goes through the same click path, so long-press suppression and the tap-enable flag still
    /// apply.
    /// </summary>
    public void Click(PointerEventData eventData) {
        if(m_TouchEvent != null)
            m_TouchEvent.OnPointerClick(eventData);
    }

    private void SetupTouchEvent()
    {
        if (m_TouchEvent == null)
        {
            m_TouchEvent = this.gameObject.AddComponent<TouchEvent>();

            m_TouchEvent.Set(this);
        }


        // Checked on every setter call, so an animator is added at most once.
        if (m_EnableAnimator && m_Animator == null)
        {
            m_Animator = this.gameObject.AddComponent<Animator>();

            Animators.SetRuntimeAnimatorController(m_Animator, "IconAC");

            m_TouchEvent.SetAnimator(m_Animator);
        }
    }

    private void OnDestroy()
    {
        // Drops references on teardown; the added components are not removed here.
        m_TouchEvent = null;
        m_Animator = null;
    }

    /// <summary>
    /// 回调方法代理类
    /// </summary>
    public delegate void TapObjectFuc(GameObject go);

    /// <summary>
    /// duration is the seconds held beyond the long-press delay.
    /// </summary>
    public delegate void LongTouchObjectFuc(GameObject go, float duration);
}

/// <summary>
/// Per-object pointer handler created by ComTapObject; it times presses and dispatches to the
/// owner's callbacks.
/// </summary>
class TouchEvent : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
{
    private ComTapObject            m_ComTapObject;
    private float                   m_StartTouchTime;
    private bool                    m_IsTouch;
    private bool                    m_EnableLongTouch;
    /// <summary>
    /// Seconds a press must last before it counts as a long touch.
    /// </summary>
    private float                    m_Delay = 0.4f;
    private Animator                    m_Animator;
    public bool m_TapEventEnable = true;
    public void Set(ComTapObject comTapObject)
    {
        m_ComTapObject  = comTapObject;
    }

    public void SetAnimator(Animator animator)
    {
        m_Animator = animator;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // Each press restarts the timer and clears any earlier long-touch state.
        m_StartTouchTime = Time.time;
        m_IsTouch = true;
        m_EnableLongTouch = false;
        AudioManager.GetInstance().PlaySound("Audio/UISFX/Button_Click");

        if (m_ComTapObject.onTouchDown != null)
        {
            m_ComTapObject.onTouchDown(m_ComTapObject.gameObject);
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // A press held past the delay sets m_EnableLongTouch, which suppresses the tap; it is
        // cleared here, not in OnPointerUp, because Unity calls OnPointerUp before OnPointerClick.
        if(!m_EnableLongTouch)
        {
            if (m_ComTapObject.onTap != null && m_TapEventEnable)
            {
                if (m_Animator != null)
                {
                    // The Click trigger fires before the callback, and only when an animator was
                    // attached.
                    m_Animator.SetTrigger("Click");
                }

                m_ComTapObject.onTap(m_ComTapObject.gameObject);
            }
        }
        m_EnableLongTouch = false;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        // Stops Update's long-touch tracking; m_EnableLongTouch stays set for the click that
        // follows.
        m_IsTouch = false;

        if (m_ComTapObject.onTouchUp != null)
        {
            m_ComTapObject.onTouchUp(m_ComTapObject.gameObject);
        }
    }

    void Update()
    {
        // Example: a 1.0 s hold fires onLongTouchStart once when 0.4 s passes, then onLongTouch
        // every frame, with duration 0.6 by release.
        if (m_IsTouch && (Time.time - m_StartTouchTime > m_Delay))
        {
            if(!m_EnableLongTouch)
            {
                m_EnableLongTouch = true;
                if (m_ComTapObject.onLongTouchStart != null)
                {
                    m_ComTapObject.onLongTouchStart(m_ComTapObject.gameObject);
                }
            }
            if(m_ComTapObject.onLongTouch != null)
            {
                m_ComTapObject.onLongTouch(m_ComTapObject.gameObject, Time.time - m_StartTouchTime - m_Delay);
            }
        }
    }
}
