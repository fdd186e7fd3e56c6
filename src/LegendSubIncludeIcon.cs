/*
 * Shows the character_select badge in an icon's bottom-right corner, and removes it immediately on
 * destroy.
 */
using UnityEngine;
using UnityEngine.UI;
using Libra.Unity.UI;
/// <summary>
/// 伙伴图标右下战僧“角色已选择”
/// </summary>
public class LegendSubIncludeIcon : LegendBaseIcon
{
    public LegendSubIncludeIcon()
    {
    }

    public override void OnView()
    {
        Image imgLabel = GetImage("Include", true);
        // The anchor and pivot both sit at (1, 0) with a zero offset, which pins the badge's
        // bottom-right corner onto the parent's bottom-right corner whatever the parent's size.
        imgLabel.rectTransform.anchorMin = new Vector2(1, 0);
        imgLabel.rectTransform.anchorMax = new Vector2(1, 0);
        imgLabel.rectTransform.pivot = new Vector2(1, 0);
        imgLabel.rectTransform.anchoredPosition = Vector2.zero;
        imgLabel.rectTransform.sizeDelta = new Vector2(44, 45);

        IconHelper.SetImage(imgLabel, "character_select");
    }

    public override void OnDestroy()
    {
        Image imgLabel = GetImage("Include", true);
        UnityEngine.GameObject.DestroyImmediate(imgLabel.gameObject);
    }
}
