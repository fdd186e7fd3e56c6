/*
 * Tutorial step that highlights a named child of a named UI and passes a tap through only when the
 * press lands on that child. About every 0.1 s, Update looks up the UI by name with
 * UIRootScript.SearchUI, finds the child under it, copies the child's anchors, pivot and size onto
 * the click light, and moves the light to the child's world position. While the light is visible,
 * a press is resolved with the base class's Search, and a matching ITouchResult is made only if
 * the hit component sits on the target itself. That result gets press-down on every held frame and
 * press-up on release, followed by onClick. SetClickCom supplies the names and tip text this
 * polling uses.
 */
using UnityEngine;
using UnityEngine.UI;
using Libra.Unity.UI;
using UnityEngine.EventSystems;

public class UITutorialClickComScript : UITutorialScript
{
    /// <summary>
    /// Polling timer for the target lookup; the base class keeps its own private timer of the same
    /// name, so the two run separately.
    /// </summary>
    private float m_StartTime;
    string m_UIName;
    string m_TargetComponentName;
    /// <summary>
    /// Set only by a press that hits the target; the hold and release branches do nothing while it
    /// is null.
    /// </summary>
    ITouchResult m_CurTouchResult;
    /// <summary>
    /// Refreshed by the poll; if the UI or child is not found, it keeps the last value found.
    /// </summary>
    RectTransform m_TargetComponent;

    public void SetClickCom(string uiName, string componentName, string tips)
    {
        m_UIName = uiName;
        m_TargetComponentName = componentName;

        this.tutorialResource.SetTips(tips);
    }

    protected override void Start()
    {
        base.Start();
        m_StartTime = Time.time;        
    }
    

    protected override void Update()
    {
        base.Update();
        // 检查点击目标位置的变化
        if (Time.time - m_StartTime > 0.1f)
        {
            m_StartTime = Time.time;

            GameObject obj = UIRootScript.SearchUI(m_UIName);
            if (null != obj)
            {
                // The name is resolved under the UI's own transform, so it can be a direct child
                // name or a slash-separated path.
                m_TargetComponent = (RectTransform)obj.transform.FindChild(m_TargetComponentName);

                // An inactive target is skipped, so the light stays where it was last placed.
                if (null != m_TargetComponent && m_TargetComponent.gameObject.activeSelf == true)
                {
                    // Matching anchors, pivot and size before moving gives the light the target's
                    // footprint and alignment.
                    tutorialResource.GetRectTransClickLight().anchorMax = m_TargetComponent.anchorMax;
                    tutorialResource.GetRectTransClickLight().anchorMin = m_TargetComponent.anchorMin;
                    tutorialResource.GetRectTransClickLight().pivot = m_TargetComponent.pivot;
                    tutorialResource.GetRectTransClickLight().sizeDelta = m_TargetComponent.sizeDelta;

                    // The light is hidden from Awake until this first succeeds, so the
                    // simulated-click block below only runs once a target has been found.
                    tutorialResource.SetLightPos(m_TargetComponent.position, true);
                }
            }
        }

        // 模拟点击        
        if (tutorialResource.GetRectTransClickLight().gameObject.activeSelf == true)
        {
            if (Input.GetMouseButtonDown(0)) // 按下去保存下点到底是什么东西
            {
                m_CurTouchResult = null;
                // Search returns the first clickable component along the raycast hits, and the
                // transform comparison requires that component to be on the target object itself.
                MonoBehaviour inputBehaviour = Search(Input.mousePosition.x, Input.mousePosition.y);

                if (inputBehaviour != null)
                {
                    Debug.Log("m_TargetComponent " + m_TargetComponent.name);
                    Debug.Log("inputBehaviour " + inputBehaviour.name);
                    Debug.Log("m_TargetComponent == inputBehaviour.transform " + (m_TargetComponent == inputBehaviour.transform));
                    // 正确的对象
                    if (m_TargetComponent == inputBehaviour.transform)
                    {
                        // UI
                        if (inputBehaviour is EventTriggerClickListener)
                        {
                            m_CurTouchResult = new EventTriggerClickResult(inputBehaviour as EventTriggerClickListener);
                        }
                        else if (inputBehaviour is Button)
                        {
                            m_CurTouchResult = new TouchButtonResult(inputBehaviour as Button);
                        }
                        else if (inputBehaviour is Toggle)
                        {
                            m_CurTouchResult = new TouchToggleResult(inputBehaviour as Toggle);
                        }
                        else if (inputBehaviour is ComTapObject)
                        {
                            m_CurTouchResult = new TouchComTapObjectResult(inputBehaviour as ComTapObject);
                        }
                    }
                }
            }

            // This also runs on the press frame, so OnPressDown fires every frame the button is
            // held.
            if (Input.GetMouseButton(0))
            {
                if (m_CurTouchResult != null)
                {
                    PointerEventData data = new PointerEventData(EventSystem.current);
                    data.position = Input.mousePosition;
                    m_CurTouchResult.OnPressDown(data);
                }
            }

            // m_CurTouchResult is cleared on each new press, so only a press that starts on the
            // target leads to a release and click here.
            if (Input.GetMouseButtonUp(0))
            {
                if (m_CurTouchResult != null)
                {
                    PointerEventData data = new PointerEventData(EventSystem.current);
                    data.position = Input.mousePosition;
                    m_CurTouchResult.OnPressUp(data);
                    // The target's own handler runs in OnPressUp before the tutorial's onClick
                    // listeners.
                    onClick.Invoke();
                }

            }
        }
    }
}
