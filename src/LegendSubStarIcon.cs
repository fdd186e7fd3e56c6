/*
 * Places a star image for a character's rarity on the icon's Label child, near the bottom-right
 * corner, and OnDestroy destroys that child.
 */
using UnityEngine;
using UnityEngine.UI;

public class LegendSubStarIcon : LegendBaseIcon
{
    /// <summary>
    /// Must be non-null when OnView runs, since its rare field is read there.
    /// </summary>
    private CharacterData m_CharacterData;

    public LegendSubStarIcon(CharacterData characterData)
    {
        m_CharacterData = characterData;
    }

    override public void OnView()
    {
        Image img = GetImage("Label", true);
        
        string name= null;
        // Each of the five named rarities maps to icon_star1 through icon_star5, and any other
        // rare value gets icon_star6.
        switch(m_CharacterData.rare)
        {
            case ConstantCharacterRare.Normal:
                name = "icon_star1";
                break;
            case ConstantCharacterRare.SuperNormal:
                name = "icon_star2";
                break;
            case ConstantCharacterRare.Rare:
                name = "icon_star3";
                break;
            case ConstantCharacterRare.SuperRare:
                name = "icon_star4";
                break;
            case ConstantCharacterRare.UltraRare:
                name = "icon_star5";
                break;
            default:
                name = "icon_star6";
                break;
        }
        IconHelper.SetImage(img, name);
        // Runs after the sprite is set, so the size follows that sprite's own pixel size.
        img.SetNativeSize();
        // Anchors at the bottom-right corner with a bottom-centre pivot; the offset then moves the
        // image 35.7 units left and 1 up from that corner.
        img.rectTransform.anchorMin = new Vector2(1, 0);
        img.rectTransform.anchorMax = new Vector2(1, 0);
        img.rectTransform.pivot = new Vector2(0.5f, 0);
        img.rectTransform.anchoredPosition = new Vector2(-35.7f, 1);
    }

    override public void OnDestroy()
    {
        Image img = GetImage("Label", true);
        GameObject.DestroyImmediate(img.gameObject);
    }
}
