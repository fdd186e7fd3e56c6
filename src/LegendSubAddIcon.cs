/*
 * Sub-view that shows a single 54x56 "add" button image, with the green or yellow sprite chosen by
 * AddType; OnDestroy destroys that image.
 */
using UnityEngine;
using Libra.Unity.UI;
using UnityEngine.UI;
using Libra.Unity;

public class LegendSubAddIcon : LegendBaseIcon
{
    public enum AddType
    {
        Green,
        Yellow,
    }

    AddType m_AddType;

    public LegendSubAddIcon(AddType addType = AddType.Green)
    {
        m_AddType = addType;
    }

    public override void OnView()
    {
        var addImage = GetImage("add", true);
        // The image is activated explicitly so it shows even if it was hidden before.
        addImage.gameObject.SetActive(true);
        addImage.rectTransform.sizeDelta = new Vector2(54f, 56f);
        switch (m_AddType)
        {
            case AddType.Green:
                IconHelper.SetImage(addImage, "btn_add");
                break;
            case AddType.Yellow:
                IconHelper.SetImage(addImage, "btn_add02");
                break;
            // A value outside the two members leaves the image's sprite unchanged.
            default:
                break;
        }
    }

    public override void OnDestroy()
    {
        var addImage = GetImage("add", true);
        UnityEngine.Object.DestroyImmediate(addImage.gameObject);
    }
}
