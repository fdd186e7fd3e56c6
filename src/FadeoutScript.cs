/*
 * Shows a CanvasGroup that fades in, holds at full opacity, then fades out, timed from the moment
 * Play is called. Awake hides the canvas until then.
 */
using UnityEngine;

public class FadeoutScript : MonoBehaviour
{
#region public member

        public void Play ()
        {
                // Calling Play again restarts the sequence from the fade-in.
                m_StartTime = Time.time;
                m_FadeoutCanvas.gameObject.SetActive (true);
        }
#endregion

#region private
    
        void Update ()
        {
                // With the defaults 0.2, 2 and 1 seconds, alpha is 0.5 at 0.1 s, stays 1 until 2.2
                // s, is 0.5 at 2.7 s, and is 0 from 3.2 s on.
                float deltatime = Time.time - m_StartTime;
                if (deltatime < m_FadeinDuration) {
                        // fade in
                        m_FadeoutCanvas.alpha = deltatime / m_FadeinDuration;
                } else if (deltatime < m_NormalDuration + m_FadeinDuration) {
                        // normal
                        m_FadeoutCanvas.alpha = 1f;
                } else if (deltatime < m_FadeoutDuration + m_NormalDuration + m_FadeinDuration) {
                        // fade out
                        m_FadeoutCanvas.alpha = (m_FadeoutDuration - (deltatime - (m_NormalDuration + m_FadeinDuration))) / m_FadeoutDuration;
                } else {
                        // The canvas stays active after the fade; only its alpha drops to zero.
                        m_FadeoutCanvas.alpha = 0f;
                }
        }

        void Awake ()
        {
                m_FadeoutCanvas.gameObject.SetActive (false);
        }
    
#endregion

#region SerializeField
    
        [SerializeField]
        private CanvasGroup m_FadeoutCanvas;

        [SerializeField]
        private float m_FadeinDuration = 0.2f;

        [SerializeField]
        private float m_NormalDuration = 2f;

        [SerializeField]
        private float m_FadeoutDuration = 1f;
    
#endregion

#region private member
    
        private float m_StartTime;
    
#endregion
}
