/*
 * Counts lifeTime seconds from each OnEnable, then hands its GameObject to onDestroyGameObject. By
 * default that callback passes the object to ResourcesLoad.UnloadAsset, and it can be replaced.
 */
using UnityEngine;
using UnityEngine.Events;

namespace Libra.Unity
{
    public class AutoDestroyScript : MonoBehaviour
    {
        public UnityAction<GameObject> onDestroyGameObject =
            (obj) =>
            {
                ResourcesLoad.UnloadAsset(obj);
            };
        public float lifeTime = 1.0f;

        private float m_StartTime;

        void Update()
        {
            if (Time.time - m_StartTime > lifeTime)
            {
                onDestroyGameObject(this.gameObject);
            }
        }

        void OnEnable()
        {
            m_StartTime = Time.time;
        }
    }
}
