/*
 * Marks an icon with its formation slot. The zero-based serial number given at construction picks
 * both the background sprite and an ordinal label. OnView builds an image and a text element, and
 * OnDestroy later finds them by the same names and destroys them.
 */
using UnityEngine;
using UnityEngine.UI;
using Libra.Unity.UI;
/// <summary>
/// 获取当前编队序号图标
/// </summary>
public class LegendSubCurrentFormationIcon : LegendBaseIcon
{
    /// <summary>
    /// Zero-based: 0 shows "1st", 1 shows "2nd" and 2 shows "3rd".
    /// </summary>
    int m_SerialNum;
    RectTransform m_CurrentSerialNumRT;

    public LegendSubCurrentFormationIcon(int serialNum)
    {
        m_SerialNum = serialNum;
    }

    public override void OnView()
    {
        Image imgMask = GetImage("CurrentSerialNumImg", true);
        imgMask.rectTransform.sizeDelta = new Vector2(38, 27);
        imgMask.rectTransform.anchoredPosition = new Vector2(-38, 10);
        // A 180-degree rotation about z turns the background image upside down.
        imgMask.transform.localRotation = Quaternion.Euler(0, 0, 180);
        // Moving the image to the last sibling draws it above the other children of the same
        // parent.
        imgMask.rectTransform.SetAsLastSibling();
        m_CurrentSerialNumRT = imgMask.rectTransform;
        // Indices 0 to 2 share one sprite, and any higher index uses the other.
        if (m_SerialNum > 2)
        {
            IconHelper.SetImage(imgMask, "basic_pic_02");
        }
        else
        {
            IconHelper.SetImage(imgMask, "basic_pic_01");
        }


        string txt = "";

        switch (m_SerialNum)
        {
            case 0: txt = "1st"; break;
            case 1: txt = "2nd"; break;
            case 2: txt = "3rd"; break;
            // Every other index adds one and appends "th", so 3 becomes "4th" and 10 becomes
            // "11th"; a negative value also lands here, and -1 gives "0th".
            default: txt = (m_SerialNum + 1) + "th"; break;
        }

        Text txtValue = GetText("CurrentSerialNumTxt");
        IconHelper.SetText(txtValue);
        txtValue.fontSize = 20;
        txtValue.alignment = TextAnchor.MiddleCenter;
        txtValue.rectTransform.sizeDelta = new Vector2(40, 40);
        // The label is anchored and pivoted at the bottom centre of its parent, so its anchored
        // position of (-39, 43) is measured from that point.
        txtValue.rectTransform.anchorMin = new Vector2(0.5f, 0);
        txtValue.rectTransform.anchorMax = new Vector2(0.5f, 0);
        txtValue.rectTransform.pivot = new Vector2(0.5f, 0);
        txtValue.rectTransform.anchoredPosition = new Vector2(-39, 43);
        txtValue.color = new Color(255 / 255.0f, 234 / 255.0f, 172 / 255.0f);
        Outline outLine = txtValue.gameObject.GetComponent<Outline>();
        if (outLine == null)
        {
            outLine = txtValue.gameObject.AddComponent<Outline>();
        }
        outLine.effectColor = Color.black;
        txtValue.text = txt;
    }

    public override void OnDestroy()
    {
        Image imgMask = GetImage("CurrentSerialNumImg", true);
        UnityEngine.GameObject.DestroyImmediate(imgMask.gameObject);
        Text txtValue = GetText("CurrentSerialNumTxt");
        UnityEngine.GameObject.DestroyImmediate(txtValue.gameObject);
    }
}
