/*
 * UI pointer effect driven by down, move and up positions, and exposing its RectTransform.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Libra.Unity.UI
{
    public interface IMouseEffect
    {
        void OnMouseDown(Vector2 pos);
        void OnMouseMove(Vector2 pos);
        void OnMouseUp(Vector2 pos);
        RectTransform GetRectTransform();
    }
}
