/*
 * Shows a 46×41 tick image on the icon's Tick child, and OnDestroy destroys it; MaskTickUpdate
 * adds it together with a mask icon.
 */
using UnityEngine;
using UnityEngine.UI;

public class LegendSubTickIcon : LegendBaseIcon
{
    public LegendSubTickIcon()
    {
    }

    override public void OnView()
    {
        Image img = GetImage("Tick", true);
        img.gameObject.SetActive(true);
        img.rectTransform.sizeDelta = new Vector2(46, 41);
        IconHelper.SetImage(img, "saodang_select");
    }

    override public void OnDestroy()
    {
        Image img = GetImage("Tick", true);
        GameObject.DestroyImmediate(img.gameObject);
    }
}
