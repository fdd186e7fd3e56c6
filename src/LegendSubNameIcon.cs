/*
 * Shows a name strip under an icon. OnView sizes a sliced background image and a centred, outlined
 * text element, and places both at (0, -68) plus an optional offset. OnDestroy removes both at
 * once. SetNameBgWidth and m_size change the width and font size, and the new values take effect
 * at the next OnView.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Libra.Unity.UI;

/// <summary>
/// 获取装备下侧添加物品名字
/// </summary>
public class LegendSubNameIcon : LegendBaseIcon
{
    private string m_Name;
    private Vector2 m_Offset;
    /// <summary>
    /// This is the background width used at the next OnView, 139 by default; the height stays fixed
    /// at 30.
    /// </summary>
    private int m_BgWidth = 139;

    /// <summary>
    /// Font size applied in OnView, 18 by default.
    /// </summary>
    public int m_size = 18;

    public LegendSubNameIcon(string name)
    {
        m_Name = name;
        m_Offset = Vector2.zero;
    }

    public LegendSubNameIcon(string name, Vector2 offset)
    {
        m_Name = name;
        m_Offset = offset;
    }

    public void SetNameBgWidth(int width)
    {
        m_BgWidth = width;
    }

    public override void OnView()
    {
        Image imgNameBg = GetImage("NameBg", true);
        imgNameBg.gameObject.SetActive(true);
        imgNameBg.rectTransform.sizeDelta = new Vector2(m_BgWidth , 30);
        imgNameBg.type = Image.Type.Sliced;
        // The background and text share the same position, so the name stays centred on its strip;
        // an offset of (0, 10) moves both to (0, -58).
        imgNameBg.rectTransform.anchoredPosition = new Vector2(0, -68) + m_Offset;
        IconHelper.SetImage(imgNameBg, "tips_titleorange");

        Text txtName = GetText("Name");
        IconHelper.SetText(txtName);
        txtName.fontSize = m_size;
        txtName.alignment = TextAnchor.MiddleCenter;
        txtName.text = m_Name;
        txtName.rectTransform.anchoredPosition = new Vector2(0, -68) + m_Offset;
        Outline outLine = txtName.gameObject.GetComponent<Outline>();
        if (outLine == null)
        {
            outLine = txtName.gameObject.AddComponent<Outline>();
        }
        outLine.effectColor = Color.black;
        ContentSizeFitter fitter = txtName.gameObject.GetComponent<ContentSizeFitter>();
        if (fitter == null)
        {
            fitter = txtName.gameObject.AddComponent<ContentSizeFitter>();
        }
        // The text width follows the text rather than the strip width set above.
        fitter.horizontalFit = ContentSizeFitter.FitMode.MinSize;
    }

    public override void OnDestroy() { 
        Image imgNameBg = GetImage("NameBg", true);
        UnityEngine.GameObject.DestroyImmediate(imgNameBg.gameObject);
        Text txtName = GetText("Name");
        UnityEngine.GameObject.DestroyImmediate(txtName.gameObject);
        
    }
}
