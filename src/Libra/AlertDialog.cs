/*
 * Holds a replaceable cancel action that Cancel invokes; by default it does nothing, and
 * assembly-internal code can swap it.
 */
using System;

namespace Libra
{
    /// <summary>
    /// 用于显示一个小对话框的基类
    /// </summary>
    public class AlertDialog
    {
        public const byte BUTTON_POSITIVE = 1;
        public const byte BUTTON_NEGATIVE = 2;
        private static Action sharedCallback;

        internal Action onCancel = () => { return; };

        public void Cancel() {
            onCancel();
        }
    }
}
