/*
 * Adds the fragment_small sprite as a 30 by 30 image named "Pieces" at offset (40, 40) in OnView,
 * and removes that image immediately in OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;
using Libra.Unity.UI;

public class LegendSubPieces : LegendBaseIcon
{
    public LegendSubPieces()
    {
    }

    public override void OnView()
    {
        Image Pieces = GetImage("Pieces", true);
        Pieces.rectTransform.sizeDelta = new Vector2(30, 30);
        Pieces.rectTransform.anchoredPosition = new Vector2(40, 40);
        IconHelper.SetImage(Pieces, "fragment_small");
    }

    public override void OnDestroy()
    {
        Image Pieces = GetImage("Pieces", true);
        UnityEngine.GameObject.DestroyImmediate(Pieces.gameObject);
    }
}
