/*
 * Static logging hooks for UniLua; the static constructor points them at Unity's Debug.Log and
 * Debug.LogError.
 */
using System;

namespace UniLua.Tools {
    public class ULDebug {
        public static Action<object> Log;
        public static Action<object> LogError;

        static ULDebug() {
            Log = new Action<object>(NoAction);
            LogError = new Action<object>(NoAction);
            // These assignments replace the NoAction defaults set just above, so both hooks write
            // to the Unity console.
            Log = new Action<object>(UnityEngine.Debug.Log);//重定向日志
            LogError = new Action<object>(UnityEngine.Debug.LogError);//重定向日志
        }
        private static void NoAction(object msg) { }
    }
}
