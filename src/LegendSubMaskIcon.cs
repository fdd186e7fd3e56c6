/*
 * Covers an icon with the character_selectbg sprite on a 98 by 98 image made active in OnView, and
 * removes that image immediately in OnDestroy.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Libra.Unity.UI;

/// <summary>
/// 获取装备遮罩
/// </summary>
public class LegendSubMaskIcon : LegendBaseIcon
{
    public LegendSubMaskIcon()
    {

    }

    public override void OnView()
    {
        Image imgMask = GetImage("Mask", true);
        imgMask.gameObject.SetActive(true);
        imgMask.rectTransform.sizeDelta = new Vector2(98, 98);
        // Sliced mode stretches the sprite's centre and keeps its borders, so the sprite fills the
        // 98 by 98 box without distorting its edges.
        imgMask.type = Image.Type.Sliced;
        IconHelper.SetImage(imgMask, "character_selectbg");
    }

    public override void OnDestroy() { 
         Image imgMask = GetImage("Mask",true);
         UnityEngine.GameObject.DestroyImmediate(imgMask.gameObject);
    }
}
