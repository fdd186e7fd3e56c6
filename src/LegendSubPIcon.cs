/*
 * Places the battle_basic sprite on a 32 by 22 image named "BB" at a fixed offset in OnView, and
 * removes that image immediately in OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;
using Libra.Unity.UI;

public class LegendSubPIcon : LegendBaseIcon
{
    public LegendSubPIcon()
    {
    }

    public override void OnView()
    {
        Image imgBasic = GetImage("BB", true);
        imgBasic.rectTransform.sizeDelta = new Vector2(32, 22);
        imgBasic.rectTransform.anchoredPosition = new Vector2(-37.7f, -32.6f);
        IconHelper.SetImage(imgBasic, "battle_basic");
    }

    public override void OnDestroy()
    {
        Image imgBasic = GetImage("BB", true);
        UnityEngine.GameObject.DestroyImmediate(imgBasic.gameObject);
    }
}
