/*
 * Drives a fade overlay through its Animator. Each Play method fires the trigger named by a public
 * field, and each Is...Finish method reports whether layer 0 is now in the named idle state, so
 * callers fire a trigger and then poll until the check returns true. The Play, Is...Finish and
 * SetSpeed methods all use the Animator cached in Awake, so they need Awake to have run first.
 */
using UnityEngine;
using Libra.Unity.UI;

namespace Drarador.Unity.UI
{
    [RequireComponent(typeof(Animator))]
    public class FadePanel : MonoBehaviour, IFade
    {


        private Animator m_Animator;

        public string fadeInTransitionName = "FadeIn";

        public string fadeOutTransitionName = "FadeOut";

        public string fadeInWhiteTransitionName = "FadeInWhite";

        public string fadeOutWhiteTransitionName = "FadeOutWhite";

        public string fadeInFinishStateName = "FadeInIdle";

        public string fadeInWhiteFinishStateName = "FadeInIdleWhite";

        public string fadeOutFinishStateName = "FadeOutIdle";


        public void PlayFadeIn()
        {
            m_Animator.SetTrigger(fadeInTransitionName);
        }

        public void PlayFadeOut()
        {
            m_Animator.SetTrigger(fadeOutTransitionName);
        }

        public void PlayFadeInWhite()
        {
            m_Animator.SetTrigger(fadeInWhiteTransitionName);
        }

        public void PlayFadeOutWhite()
        {
            m_Animator.SetTrigger(fadeOutWhiteTransitionName);
        }

        public bool IsFadeInWhiteFinish()
        {
            // Checks layer 0 only. While a transition into the idle state is still blending, the
            // current state is the source state, so this stays false until the transition
            // completes.
            return m_Animator.GetCurrentAnimatorStateInfo(0).IsName(fadeInWhiteFinishStateName);
        }

        public bool IsFadeInFinish()
        {
            return m_Animator.GetCurrentAnimatorStateInfo(0).IsName(fadeInFinishStateName);
        }

        public bool IsFadeOutFinish()
        {
            return m_Animator.GetCurrentAnimatorStateInfo(0).IsName(fadeOutFinishStateName);
        }

        public RectTransform GetRectTransform()
        {
            // Returns null when this object's transform is a plain Transform and not a
            // RectTransform.
            return this.transform as RectTransform;
        }

        void Awake()
        {
            m_Animator = GetComponent<Animator>();
        }

        public void SetSpeed(float speed)
        {
            // Scales the playback rate of every state on this Animator. A speed of 2 halves each
            // fade's authored time, and 0 freezes it.
            m_Animator.speed = speed;
        }

    }
}
