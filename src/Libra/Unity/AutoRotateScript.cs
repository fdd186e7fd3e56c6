/*
 * Spins the object about its local Z axis at speed degrees per second, and the modulo keeps the
 * stored Z angle below 360.
 */
using UnityEngine;
using UnityEngine.Events;

namespace Libra.Unity
{
    public class AutoRotateScript : MonoBehaviour
    {
        [SerializeField]
        private float speed = 10.0f;

        void Update()
        {
            this.transform.localEulerAngles = new Vector3(this.transform.localEulerAngles.x, this.transform.localEulerAngles.y,
                (this.transform.localEulerAngles.z + speed * Time.deltaTime) % 360.0f);
        }
    }
}
