/*
 * Supplies runtime callbacks whose user-id override returns an empty string.
 */
namespace TapjoyUnity
{
    using UnityEngine;

    public class TapjoyCallbacksSample : TapjoyRuntimeCallbacks
    {
        public override string GetFyberUserId() 
        {
            return string.Empty;
        }
    }
}
