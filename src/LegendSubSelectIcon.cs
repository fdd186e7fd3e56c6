/*
 * Shows a 115×115 sliced selection frame on the icon's Select child, moved 2 units left and 2 up,
 * and OnDestroy destroys that same child.
 */
using UnityEngine;
using UnityEngine.UI;

public class LegendSubSelectIcon : LegendBaseIcon
{
    public LegendSubSelectIcon()
    {
    }

    override public void OnView()
    {
        Image img = GetImage("Select", true);
        img.gameObject.SetActive(true);
        img.rectTransform.sizeDelta = new Vector2(115, 115);
        img.type = Image.Type.Sliced;
        IconHelper.SetImage(img, "equip_select");
        img.rectTransform.anchoredPosition = new Vector2(-2, 2);       
    }

    override public void OnDestroy()
    {
        Image img = GetImage("Select", true);
        GameObject.DestroyImmediate(img.gameObject);
    }
}
