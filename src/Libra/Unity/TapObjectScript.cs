/*
 * Reports taps on this object's collider to registered ITapObjectListener objects. Press, drag and
 * release record the press position and build up a drag amount. On release, listeners are called
 * only when the component is enabled, the drag stays under 350, and the pointer is not over UI,
 * unless ignoreTutorialBlock is set. The static TutorialBlock flag suppresses all three handlers
 * on every instance that does not set ignoreTutorialBlock.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using System;

namespace Libra.Unity
{
    public class TapObjectScript : MonoBehaviour
    {
        public static bool TutorialBlock = false;

        public bool ignoreTutorialBlock = false;
        
        public int id;

        private Vector3 m_TapDownPos = Vector3.zero;

        private float m_DragDistance;

        private List<ITapObjectListener> m_ListenerList = new List<ITapObjectListener>();

        public bool IsThisBuilding(string _name)
        {
            return name.Equals(_name);
        }

        public bool IsThisBuildingTag(string _tag)
        {
            return tag.Equals(_tag);
        }
        public void AddListener(ITapObjectListener listener)
        {
            m_ListenerList.Add(listener);
        }
        public void RemoveListener(ITapObjectListener listener)
        {
            m_ListenerList.Remove(listener);
        }

        private void OnMouseDown()
        {
            if( TutorialBlock && !ignoreTutorialBlock)
            {
                return;
            }
            m_TapDownPos = Vector3.zero;
            // Starting above the 350 threshold makes OnMouseUp ignore a press that began while the
            // component was disabled.
            m_DragDistance = 9999;
            if (enabled)
            {
                m_TapDownPos = Input.mousePosition;
                m_DragDistance = 0;
            }
        }
        private void OnMouseDrag()
        {
            if (TutorialBlock && !ignoreTutorialBlock)
            {
                return;
            }
            if (enabled)
            {
                // Each drag frame adds the distance from the press point, not the movement since
                // the last frame. Four frames held 100 pixels away reach 400 and cancel the tap.
                m_DragDistance += Vector3.Distance(m_TapDownPos, Input.mousePosition);
            }
        }
        private void OnMouseUp()
        {
            if (TutorialBlock && !ignoreTutorialBlock)
            {
                return;
            }

            if (enabled && m_DragDistance < 350.0f && m_ListenerList.Count > 0)
            {
                int pointerId = -1;
                if (Application.isMobilePlatform)
                {
                    pointerId = Input.GetTouch(0).fingerId;
                }

                if ( ignoreTutorialBlock || !UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject(pointerId) )
                {
                    foreach (ITapObjectListener item in m_ListenerList)
                    {
                        item.OnTapObject(this);
                    }
                }                
            }
        }
    }
}
