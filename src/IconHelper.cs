/*
 * Static wrappers that pass true as the third argument to the PNGs and Fonts setters; the
 * one-argument SetText uses a fixed default font name.
 */
using Drarador.Unity.UI;
using UnityEngine;
using UnityEngine.UI;
using Libra.Unity.UI;

public class IconHelper
{
    public static void SetImage(Image img, string name)
    {
        PNGs.SetImage(img, name, true);
    }

    public static void SetText(Text txt, string fontName)
    {
        Fonts.SetText(txt, fontName, true);
    }

    public static void SetText(Text txt)
    {
        Fonts.SetText(txt, "AdobeHeitiStd-Regular_0", true);
    }

    private static bool IsInSmoothMask(GameObject go)
    {
        // GetComponentInParent also checks go itself, not only its ancestors.
        return go.GetComponentInParent<SmoothMask>() != null;
    }
}
