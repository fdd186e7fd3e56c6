/*
 * UI fade element with fade-in and fade-out playback, finish checks, and access to its
 * RectTransform.
 */
using UnityEngine;

namespace Libra.Unity.UI
{
    public interface IFade
    {
        void PlayFadeIn();
        void PlayFadeOut();
        bool IsFadeInFinish();
        bool IsFadeOutFinish();
        RectTransform GetRectTransform();
    }
}
