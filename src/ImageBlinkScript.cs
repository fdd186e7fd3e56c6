/*
 * Pulses an image's alpha between 0 and 1, taking m_Time seconds each way; it starts by fading out
 * because m_IsLight begins false.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImageBlinkScript : MonoBehaviour
{

        [SerializeField]
        private Image m_TargetImage;

        [SerializeField]
        private float m_Time = 1f;

        private bool m_IsLight;
	
        void Update ()
        {
                if (m_TargetImage != null) {
                        if (m_IsLight) {
                                if (m_TargetImage.color.a < 1) {
                                        // A non-positive m_Time freezes alpha at its current
                                        // value.
                                        if (m_Time > 0) {
                                                // With m_Time 1 and a 0.02 s frame, alpha moves 0.02
                                                // per frame; the direction flips only after alpha
                                                // reaches the bound, so it may overshoot by one
                                                // step.
                                                m_TargetImage.color = new Color (m_TargetImage.color.r, m_TargetImage.color.g, m_TargetImage.color.b, m_TargetImage.color.a + Time.deltaTime / m_Time);
                                        }
                                } else {
                                        m_IsLight = false;
                                }
                        } else {
                                if (m_TargetImage.color.a > 0) {
                                        if (m_Time > 0) {
                                                m_TargetImage.color = new Color (m_TargetImage.color.r, m_TargetImage.color.g, m_TargetImage.color.b, m_TargetImage.color.a - Time.deltaTime / m_Time);
                                        }
                                } else {
                                        m_IsLight = true;
                                }
                        }
                }
        }
}
