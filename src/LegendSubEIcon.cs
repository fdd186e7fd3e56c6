/*
 * Puts the icon_equips sprite on an 18 by 24 image named "E" in OnView, and removes that same
 * image immediately in OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;
using Libra.Unity.UI;

/// <summary>
/// 获取装备右上角添加“E”
/// </summary>
public class LegendSubEIcon : LegendBaseIcon
{
    public LegendSubEIcon()
    {

    }

    public override void OnView()
    {
        Image imgE = GetImage("E", true);
        imgE.rectTransform.sizeDelta = new Vector2(18, 24);
        imgE.rectTransform.anchoredPosition = new Vector2(33, 14);
        IconHelper.SetImage(imgE, "icon_equips");
    }

    public override void OnDestroy() { 
         Image imgE = GetImage("E", true);
         UnityEngine.GameObject.DestroyImmediate(imgE.gameObject);
    }
}
