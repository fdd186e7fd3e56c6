/*
 * Places any sprite on an icon under a name, size and position chosen by the caller, anchored and
 * pivoted at the bottom centre. OnDestroy removes the element with that same name.
 */
using UnityEngine;
using UnityEngine.UI;
using Libra.Unity.UI;
/// <summary>
/// 获取任意一张图片
/// </summary>
public class LegendSubImgIcon : LegendBaseIcon
{
    /// <summary>
    /// OnView and OnDestroy both use this to find the element, so it must not change between the
    /// two calls.
    /// </summary>
    string m_Name;
    string m_SpriteName;
    Vector2 m_size;
    Vector2 m_pos;
    Vector2 anchorMin = new Vector2(0.5f, 0);
    Vector2 ahchorMax = new Vector2(0.5f, 0);
    Vector2 pivot = new Vector2(0.5f, 0);

    public LegendSubImgIcon(string name, string spriteName, Vector2 size, Vector2 pos)
    {
        m_Name = name;
        m_SpriteName = spriteName;
        m_size = size;
        m_pos = pos;
    }

    public override void OnView()
    {
        Image imgMask = GetImage(m_Name, true);
        imgMask.rectTransform.sizeDelta = m_size;

        imgMask.rectTransform.anchorMin = anchorMin;
        imgMask.rectTransform.anchorMax = ahchorMax;
        imgMask.rectTransform.pivot = pivot;
        // Because of the bottom-centre anchor and pivot, m_pos runs from the middle of the
        // parent's bottom edge to the middle of this image's bottom edge.
        imgMask.rectTransform.anchoredPosition = m_pos;
        IconHelper.SetImage(imgMask, m_SpriteName);
    }

    public override void OnDestroy()
    {
        Image imgMask = GetImage(m_Name, true);
        UnityEngine.GameObject.DestroyImmediate(imgMask.gameObject);
    }
}
