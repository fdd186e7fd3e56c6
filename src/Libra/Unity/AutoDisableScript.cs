/*
 * Deactivates its GameObject once more than lifeTime seconds have passed since the latest
 * OnEnable. Deactivation goes through the replaceable onDisableGameObject callback, and
 * re-enabling the object restarts the timer.
 */
using UnityEngine;
using UnityEngine.Events;

namespace Libra.Unity
{
    public class AutoDisableScript : MonoBehaviour
    {
        public UnityAction<GameObject> onDisableGameObject =
            (obj) =>
            {
                obj.SetActive(false);
            };
        public float lifeTime = 1.0f;

        private float m_StartTime;

        void Update()
        {
            if (Time.time - m_StartTime > lifeTime)
            {
                onDisableGameObject(this.gameObject);
            }
        }

        void OnEnable()
        {
            m_StartTime = Time.time;
        }
    }
}
