/*
 * Puts the icon_lockg sprite on a 22 by 25 image named "Lock" in OnView, and removes that same
 * image immediately in OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;
using Libra.Unity.UI;

/// <summary>
/// 获取装备右下角添加“锁”
/// </summary>
public class LegendSubLockIcon : LegendBaseIcon
{
    public LegendSubLockIcon()
    {

    }

    public override void OnView()
    {
        Image imgLock = GetImage("Lock", true);
        // Only size and offset are set here, so the position is relative to whatever anchor the
        // element already has.
        imgLock.rectTransform.sizeDelta = new Vector2(22, 25);
        imgLock.rectTransform.anchoredPosition = new Vector2(39,-41);
        IconHelper.SetImage(imgLock, "icon_lockg");
    }
    public override void OnDestroy()
    {
         Image imgLock = GetImage("Lock", true);
         UnityEngine.GameObject.DestroyImmediate(imgLock.gameObject);
    }
}
