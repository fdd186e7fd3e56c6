/*
 * Adds a tappable delete mark to a parent icon. OnView styles the "Delete" image, makes it receive
 * raycasts and hooks its touch events to a callback that receives the parent icon passed at
 * construction.
 */
using UnityEngine;
using UnityEngine.UI;
using Libra.Unity.UI;

/// <summary>
/// 获取已选队伍编辑界面上叉号
/// </summary>
public class LegendSubDelIcon : LegendBaseIcon
{
    public delegate void DeleteCount(IconView icon);
    //点击图标时候触发的事件
    DeleteCount m_TapDeleteCount;
    IconView m_FaterIcon;
    /// <summary>
    /// Assign this before the mark can be touched, because both touch handlers invoke it directly.
    /// </summary>
    public DeleteCount onTapDelCount
    {
        get
        {
            return m_TapDeleteCount;
        }
        set
        {
            m_TapDeleteCount = value;
        }
    }

    public LegendSubDelIcon(IconView faterIcon)
    {
        m_FaterIcon = faterIcon;
    }

    public override void OnView()
    {
        Image imgMask = GetImage("Delete", true);
        imgMask.rectTransform.sizeDelta = new Vector2(30, 31);

        imgMask.rectTransform.anchoredPosition = new Vector2(33, 37);
        // Without raycastTarget the image would receive no pointer events, and the touch handlers
        // below would never fire.
        imgMask.raycastTarget = true;

        IconHelper.SetImage(imgMask, "icon_delete");

        ComTapObject tap = ComTapObject.SetupTouch(imgMask.gameObject, true);
        // Touch-down and long-touch both pass the same parent icon, so the callback cannot tell
        // which gesture occurred.
        tap.onTouchDown = delegate(GameObject obj)
        {
            onTapDelCount(m_FaterIcon);
        };
        tap.onLongTouch = delegate(GameObject obj,float time)
        {
            onTapDelCount(m_FaterIcon);
        };
    }

    public override void OnDestroy()
    {
        Image imgMask = GetImage("Delete", true);
        // This uses Destroy, which removes the object at the end of the frame rather than at once
        // as DestroyImmediate does.
        GameObject.Destroy(imgMask.gameObject);


    }
}
