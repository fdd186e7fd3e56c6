#if UNITY_WP8
#else
using System;
using UnityEngine;


namespace Libra.Unity
{
    public class SocialHelper
    {
        public static void AuthenticateSocialPlatform(Action<int, string> callback)
        {
        }
    }
}
#endif
