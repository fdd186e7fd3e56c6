/*
 * Decorates an icon with a 130×130 sliced mask image, an 85×46 button image and a centred
 * localized label, and OnDestroy destroys those three children. Both methods look the children up
 * by the same names, Mask1, Unactive and exitFormtaionTxt, so a rename in one method must be
 * repeated in the other.
 */
using UnityEngine;
using UnityEngine.UI;
using Libra.Unity.UI;

public class LegendSubNeedChangeIcon : LegendBaseIcon
{
    public LegendSubNeedChangeIcon()
    {
    }

    override public void OnView()
    {
        Image img = GetImage("Mask1", true);
        img.gameObject.SetActive(true);
        img.rectTransform.sizeDelta = new Vector2(130, 130);
        // Sliced draws the sprite with nine-slice borders, so stretching it to 130×130 keeps the
        // corners undistorted.
        img.type = Image.Type.Sliced;
        IconHelper.SetImage(img, "level_select");

		Image img2 = GetImage("Unactive", true);
		img2.gameObject.SetActive(true);
		img2.rectTransform.sizeDelta = new Vector2(85, 46);
		IconHelper.SetImage(img2, "button_greene");

		Text label = GetText("exitFormtaionTxt");
		IconHelper.SetText(label, "AdobeHeitiStd-Regular_0");
		label.fontSize = 20;
		label.alignment = TextAnchor.MiddleCenter;
		label.rectTransform.sizeDelta = new Vector2(120, 40);
		// Anchors and pivot all at the centre with a zero offset put the label in the middle of
		// its parent.
		label.rectTransform.anchorMin = new Vector2(0.5f, 0.5f);
		label.rectTransform.anchorMax = new Vector2(0.5f, 0.5f);
		label.rectTransform.pivot = new Vector2(0.5f, 0.5f);
		label.rectTransform.anchoredPosition = new Vector2(0, 0);

		// Components are in the 0–1 range; alpha defaults to 1.
		label.color = new Color(1,0.91764705882352937f,0.67450980392156867f);
        // Reuses an existing Outline, so calling OnView again does not stack a second outline.
        Outline labelOutLine = label.gameObject.GetComponent<Outline>();
        if (labelOutLine == null)
        {
            labelOutLine = label.gameObject.AddComponent<Outline>();
        }
        labelOutLine.effectColor = Color.black;
		label.text = LocalizationManager.GetInstance().GetString("${UI_EQU_28}");


    }

    override public void OnDestroy()
    {
		Image img = GetImage("Mask1", true);
		GameObject.DestroyImmediate(img.gameObject);
		Image img2 = GetImage("Unactive", true);
		GameObject.DestroyImmediate(img2.gameObject);
		Text label = GetText("exitFormtaionTxt");
		GameObject.DestroyImmediate(label.gameObject);


    }
}
