/*
 * Installs the Android API binding once per run, the first time any instance of this component
 * wakes.
 */
namespace TapjoyUnity.Internal
{
    using UnityEngine;

    public sealed class TapjoyUnityInit : MonoBehaviour
    {
        private static bool initialized;

        static TapjoyUnityInit()
        {
        }

        void Awake()
        {
            if (!initialized)
            {
                initialized = true;

                ApiBindingAndroid.Install();
            }
        }
    }
}
