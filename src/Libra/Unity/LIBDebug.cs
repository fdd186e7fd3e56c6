/*
 * Forwards log, error and warning messages to Unity's Debug only while the static EnableLog switch
 * is on; it starts false, so nothing prints until a caller enables it. The single-argument
 * overloads pass a null context, and Object here is UnityEngine.Object.
 */
using UnityEngine;

namespace Libra.Unity
{
    public class LIBDebug
    {
        public static bool EnableLog = false;

        public static void Log(object message)
        {
            Log(message, null);
        }

        public static void Log(object message, Object context)
        {
            if (EnableLog)
            {
                Debug.Log(message, context);
            }
        }

        public static void LogError(object message)
        {
            LogError(message, null);
        }

        public static void LogError(object message, Object context)
        {
            if (EnableLog)
            {
                Debug.LogError(message, context);
            }
        }

        public static void LogWarning(object message)
        {
            LogWarning(message, null);
        }

        public static void LogWarning(object message, Object context)
        {
            if (EnableLog)
            {
                Debug.LogWarning(message, context);
            }
        }
    }
}
