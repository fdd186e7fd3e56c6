/*
 * Keeps a stack of panel Animators in which the last entry is the panel on screen. Opening a panel
 * moves it to the top, plays its open animation and can close the previous top. Closing pops the
 * top and reopens the panel beneath it. The open and close animations come from UIPlayerManager.
 * Its close coroutine sets isAnimationPlaying until the Closed state is reached, and open and
 * close requests made during that time are dropped.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Drarador.Unity.UI
{
    public class PanelManager : UIPlayerManager
    {
        /// <summary>
        /// Opened once in Start, if set.
        /// </summary>
        public Animator initiallyOpen;
        /// <summary>
        /// Passed as autoDisable to every PlayClosed call, so closed panels are deactivated once
        /// their Closed state is reached.
        /// </summary>
        public bool autoDisableWhenClosed = true;

        /// <summary>
        /// Only OpenPanel adds entries, and it removes the Animator first, so each Animator appears
        /// at most once.
        /// </summary>
        private List<Animator> m_AnimatorList = new List<Animator>();



        public void OpenPanel(Animator anim, bool hideLast)
        {
            // The request is dropped, not queued, while a close animation is running.
            if (isAnimationPlaying)
            {
                return;
            }

            if (anim != null)
            {
                // A panel that is already on the stack is moved to the top instead of being added
                // twice.
                if (m_AnimatorList.Contains(anim))
                {
                    m_AnimatorList.Remove(anim);
                }
                anim.gameObject.SetActive(true);
                PlayOpen(anim);
                // The opened panel has been removed from the list at this point, so the last entry
                // is the previous top.
                if (m_AnimatorList.Count > 0)
                {
                    if (hideLast)
                    {
                        PlayClosed(m_AnimatorList[m_AnimatorList.Count - 1], autoDisableWhenClosed, null);
                    }
                }

                // The first active, interactable control of the new panel is selected before the
                // panel is pushed.
                _SetSelected(_FindFirstEnabledSelectable(anim.gameObject));
                m_AnimatorList.Add(anim);
            }
        }

        public void OpenPanel(Animator anim)
        {
            // Reopening the panel that is already on top does nothing.
            if (m_AnimatorList.Count > 0 && m_AnimatorList[m_AnimatorList.Count - 1] == anim)
            {
                return;
            }
            OpenPanel(anim, true);
        }

        /// <summary>
        /// Closes the panel if it is on top. Otherwise opens it over the current one, which is
        /// closed.
        /// </summary>
        public void TogglePanel(Animator anim)
        {
            if (m_AnimatorList.Count > 0)
            {
                if (m_AnimatorList[m_AnimatorList.Count - 1] == anim)
                {
                    CloseCurrent();
                }
                else
                {
                    OpenPanel(anim);
                }
            }
            else
            {
                OpenPanel(anim);
            }
        }

        public void CloseCurrent()
        {
            if (isAnimationPlaying)
            {
                return;
            }

            if (m_AnimatorList.Count > 1)
            {
                // Trace with stack [A, B]: OpenPanel(A) moves A to the top, closes B and gives [B,
                // A]. Removing B then leaves [A].
                var curAnim = m_AnimatorList[m_AnimatorList.Count - 1];
                OpenPanel(m_AnimatorList[m_AnimatorList.Count - 2]);
                m_AnimatorList.Remove(curAnim);
            }
            else if (m_AnimatorList.Count > 0)
            {
                // With a single panel there is nothing to reopen, so it is closed and the stack is
                // left empty.
                var lastAnim = m_AnimatorList[m_AnimatorList.Count - 1];
                PlayClosed(lastAnim, autoDisableWhenClosed, null);
                m_AnimatorList.Remove(lastAnim);
            }
        }

        /// <summary>
        /// Pops and closes the top panel. The panel beneath it becomes the top entry but is not
        /// replayed, so it stays closed.
        /// </summary>
        public void CloseCurrentWithoutOpeningLast()
        {
            if (isAnimationPlaying)
            {
                return;
            }

            if (m_AnimatorList.Count > 0)
            {
                var lastAnim = m_AnimatorList[m_AnimatorList.Count - 1];
                PlayClosed(lastAnim, autoDisableWhenClosed, null);
                m_AnimatorList.Remove(lastAnim);
            }
        }

        protected virtual void Start()
        {
            if (initiallyOpen != null)
            {
                OpenPanel(initiallyOpen);
            }
        }

        /// <summary>
        /// On re-enable, reopens the top panel without closing anything. On the first enable the
        /// stack is still empty, because Start, which opens initiallyOpen, runs after OnEnable.
        /// </summary>
        protected virtual void OnEnable()
        {
            if (m_AnimatorList.Count > 0)
            {
                var lastAnim = m_AnimatorList[m_AnimatorList.Count - 1];
                OpenPanel(lastAnim, false);
            }
        }


        /// <summary>
        /// Finds the first enabled selectable and set it as the selected gameobject.
        /// </summary>
        /// <param name="gameObject">Game object.</param>
        GameObject _FindFirstEnabledSelectable(GameObject gameObject)
        {
            // Returns null when no child control is both active and interactable. Inactive
            // children are collected but then rejected by IsActive.
            GameObject go = null;
            var selectables = gameObject.GetComponentsInChildren<Selectable>(true);
            foreach (var selectable in selectables)
            {
                if (selectable.IsActive() && selectable.IsInteractable())
                {
                    go = selectable.gameObject;
                    break;
                }
            }
            return go;
        }

        void _SetSelected(GameObject go)
        {
            if (EventSystem.current != null)
            {
                EventSystem.current.SetSelectedGameObject(go);

                // workaround cause the InputModule for Keyboard and Gamepad is the same,so this
                // fight the behavior of make the button high light on touch.
                var sim = EventSystem.current.currentInputModule as StandaloneInputModule;
                if (sim != null && sim.inputMode == StandaloneInputModule.InputMode.Buttons)
                {
                    return;
                }
                // Under any other input module, or in a non-Buttons mode, the selection is cleared
                // again, so the panel opens with nothing selected.
                EventSystem.current.SetSelectedGameObject(null);

            }
        }


    }
}
