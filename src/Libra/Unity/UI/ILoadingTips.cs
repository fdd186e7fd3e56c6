/*
 * Loading tips that can be turned on or off and that show a float progress.
 */
using UnityEngine;

namespace Libra.Unity.UI
{
    public interface ILoadingTips
    {
        void EnableTips();
        void DisableTips();
        void UpdateProgress(float p);
        RectTransform GetRectTransform();
    }
}
