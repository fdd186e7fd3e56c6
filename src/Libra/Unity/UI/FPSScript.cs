using UnityEngine;
using UnityEngine.UI;

namespace Libra.Unity.UI
{
    /// <summary>
    /// Shows the average frame rate over each updateInterval; it lives across scene loads.
    /// </summary>
    public class FPSScript : MonoBehaviour
    {
        [SerializeField] Text m_TxtFPS;

        protected float frames = 0.0f;
        protected string fpsStr;

        protected float accum = 0;   // FPS accumulated over the interval
        protected float updateInterval = 0.5F; // How often should the number update?
        protected float timeLeft = 0.5f; // Left time for current interval

        void Awake()
        {
            DontDestroyOnLoad(this);
        }

        void Update()
        {
            timeLeft -= Time.deltaTime;
            // Adds this frame's instantaneous rate scaled by timeScale, so a paused game counts as
            // zero; a zero deltaTime would add infinity.
            accum += Time.timeScale / Time.deltaTime;
            ++frames;

            // Interval ended - update Stats.
            if (timeLeft <= 0.0)
            {
                // Average of per-frame rates, e.g. 30 frames summing to 1800 shows 60.
                fpsStr = "FPS:" + (accum / frames).ToString() + "\r\n";
                // Reset
                frames = 0.0f;
                accum = 0f;
                timeLeft = updateInterval;
            }

            if (m_TxtFPS != null)
            {
                m_TxtFPS.text = fpsStr;
            }
        }
    }
}
