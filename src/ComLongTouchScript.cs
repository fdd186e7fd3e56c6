/*
 * Detects a press held on one UI object and calls back once. Setup attaches the component to a
 * GameObject when needed and installs the callback, and Unsetup removes the component. Each frame,
 * Update arms on a press when the frontmost UI hit is this object. It then fires if the press
 * stays within 30 pixels and lasts past the delay.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class ComLongTouchScript : MonoBehaviour
{
    /// <param name="go">自身のゲームオブジェクト</param>
    public delegate void LongTouchAction(GameObject go);

    /// <summary>
    /// Starts as an empty lambda, so a call made before Setup does nothing instead of throwing.
    /// </summary>
    private LongTouchAction m_LongTouchCallback = (go) => { };

    private float m_StartTouchTime;
    /// <summary>
    /// The number of seconds a press must be held.
    /// </summary>
    private float m_Delay = 0.4f;
    private bool m_EnableLongTouch = false;
    private Vector3 m_StartTouchPos;
    
    public static void Setup(GameObject go, LongTouchAction callback)
    {
        var com = go.GetComponent<ComLongTouchScript>();
        if (com == null)
        {
            com = go.AddComponent<ComLongTouchScript>();
        }
        // Replaces any earlier callback rather than adding to it, so calling Setup again on the
        // same object leaves one handler.
        com.m_LongTouchCallback = callback;
    }

    public static void Unsetup(GameObject go)
    {
        var com = go.GetComponent<ComLongTouchScript>();
        if(com != null)
        {
            Destroy(com);
        }
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            var go = GetFirstTouch();
            if (go != null)
            {
                if (go.Equals(gameObject))
                {
                    m_EnableLongTouch = true;
                    m_StartTouchTime = Time.time;
                    m_StartTouchPos = Input.mousePosition;
                }
            }
        }

        if (Input.GetMouseButton(0))
        {
            if (m_EnableLongTouch)
            {
                // Moving more than 30 pixels from where the press began cancels this press, and it
                // cannot fire until the next press.
                if (Vector3.Distance(m_StartTouchPos, Input.mousePosition) > 30)
                {
                    m_EnableLongTouch = false;
                    return;
                }

                // Disarming before the call makes the callback fire once per press, not on every
                // following frame.
                if (Time.time - m_StartTouchTime > m_Delay && GetFirstTouch().Equals(gameObject))
                {
                    m_EnableLongTouch = false;
                    m_LongTouchCallback(gameObject);
                }
            }
        }
    }

    GameObject GetFirstTouch()
    {
        float px = Input.mousePosition.x;
        float py = Input.mousePosition.y;

        PointerEventData pointerEventData = new PointerEventData(EventSystem.current);
        pointerEventData.position = new Vector2(px, py);

        List<RaycastResult> raycastResults = new List<RaycastResult>();
        EventSystem.current.RaycastAll(pointerEventData, raycastResults);

        // The event system sorts raycast results frontmost first, so index 0 is the object the
        // pointer is over.
        if (raycastResults.Count > 0)
        {
            return raycastResults[0].gameObject;
        }
        return null;
    }
}
