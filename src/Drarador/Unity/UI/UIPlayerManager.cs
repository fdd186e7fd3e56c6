using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Drarador.Unity.UI
{
    /// <summary>
    /// Plays Open, Hide and Closed states on panel animators through bool parameters whose names
    /// are set in the inspector.
    /// </summary>
    public class UIPlayerManager : MonoBehaviour
    {

        public string m_OpenTransitionName = "Open"; // The name that is going to be passed to the animator as the open trigger.
        public string m_HideTransitionName = "Hide"; // The name that is going to be passed to the animator as the hide trigger.
        public string m_OpenStateName = "Open"; // The name of the node created on the animator as the visible state.
        public string m_HideStateName = "Hide"; // The name of the node created on the animator as the hide state.
        public string m_ClosedStateName = "Closed"; // The name of the node created on the animator as the closed state.

        int m_OpenParameterId; // The Animator Controller parameter ID.
        int m_HideParameterId; // The Animator Controller parameter ID.
        /// <summary>
        /// Set only while a close waits for the Closed state; PanelManager rejects new open and
        /// close calls until it clears.
        /// </summary>
        protected bool isAnimationPlaying; // 动画是否正在播放



        public void PlayOpen(Animator open)
        {
            if (open != null && open.gameObject.activeSelf)
            {
                StartCoroutine(_EnablePanelDelayed(open));
            }
        }

        public void PlayClosed(Animator close, bool autoDisable, CloseUI onCloseUI)
        {
            if (close != null && close.gameObject.activeSelf)
            {
                StartCoroutine(_DisablePanelDelayed(close, autoDisable, onCloseUI));
            }
        }

        public void PlayHide(Animator open)
        {
            // Hide uses the same bool as the hide parameter hash from Awake, so PlayHide must not
            // be called before Awake.
            open.SetBool(m_HideParameterId, true);
        }

        public void PlayResumeFromHide(Animator open)
        {
            open.SetBool(m_HideParameterId, false);
        }

        public bool IsHide(Animator anim)
        {
            return anim.GetCurrentAnimatorStateInfo(0).IsName(m_HideStateName);
        }

        public bool IsClosed(Animator anim)
        {
            return anim.GetCurrentAnimatorStateInfo(0).IsName(m_ClosedStateName);
        }

        public bool IsOpen(Animator anim)
        {
            return anim.GetCurrentAnimatorStateInfo(0).IsName(m_OpenStateName);
        }

        protected virtual void Awake()
        {
            // Hashes are taken once from the names; changing the names after Awake has no effect.
            m_OpenParameterId = Animator.StringToHash(m_OpenTransitionName);
            m_HideParameterId = Animator.StringToHash(m_HideTransitionName);
        }

        IEnumerator _EnablePanelDelayed(Animator anim)
        {
            // Moving the panel to the front before waiting a frame lets it draw over its siblings
            // once the open bool is set.
            anim.transform.SetAsLastSibling();
            yield return 0;
            anim.gameObject.SetActive(true);
            anim.SetBool(m_OpenParameterId, true);
        }


        public delegate void CloseUI(Animator anim);


        /// <summary>
        /// 关闭面板
        /// </summary>
        IEnumerator _DisablePanelDelayed(Animator anim, bool autoDisable, CloseUI onCloseUI = null)
        {
            bool hasOpenParam = false;
            foreach (var param in anim.parameters)
            {
                if (param.nameHash == m_OpenParameterId)
                {
                    hasOpenParam = true;
                    break;
                }
            }

            // A controller without the open parameter can never reach the Closed state, so the
            // panel is closed at once.
            if (hasOpenParam == false)
            {
                if (autoDisable)
                {
                    anim.gameObject.SetActive(false);
                }

                if (null != onCloseUI)
                {
                    onCloseUI(anim);
                }

                yield break;
            }

            isAnimationPlaying = true;

            var closedStateReached = false;
            if (anim.runtimeAnimatorController != null)
            {
                anim.SetBool(m_OpenParameterId, false);
                while (!closedStateReached)
                {
                    // The bool is pushed again each frame in case something set it back while the
                    // close transition was still running.
                    if ((IsOpen(anim) || IsHide(anim)))
                    {
                        anim.SetBool(m_OpenParameterId, false);
                    }
                    closedStateReached = IsClosed(anim);
                    // If Closed is never reached this loop keeps running and isAnimationPlaying
                    // stays true.
                    yield return 0;
                }
            }
            else
            {
                closedStateReached = true;
            }

            if (closedStateReached)
            {
                if (autoDisable)
                {
                    anim.gameObject.SetActive(false);
                }
                if (null != onCloseUI)
                {
                    onCloseUI(anim);
                }
            }

            isAnimationPlaying = false;
        }
    }
}
