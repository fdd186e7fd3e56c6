/*
 * Placeholder for an empty slot in a character grid. It turns off touch, shows the image named by
 * emptyImgName (95 square, fully transparent when isTransparent), and adds an Element image that
 * is always fully transparent.
 */
using Libra.Unity.UI;
using UnityEngine.UI;

/// <summary>
/// 角色队列头像网格
/// </summary>
public class LegendCharGridIcon : LegendBaseIcon
{
    public string emptyImgName = "character_empty";
    public bool isTransparent = false;
    public LegendCharGridIcon()
    {
        emptyImgName = "character_empty";
    }

    public LegendCharGridIcon(string emptyPicName, bool transparent = false)
    {
        emptyImgName = emptyPicName;
        isTransparent = transparent;
    }

    public override void OnView()
    {
        # region comIcon
        // Touch is removed, unlike DungeonCharIcon, which sets it up, so an empty slot does not
        // react to taps.
        ComTapObject.UnsetupTouch(comIcon.gameObject);
        #endregion

        # region Image-Avatar
        Image avatarImg = GetImage("Avatar", true);
        avatarImg.rectTransform.sizeDelta = new UnityEngine.Vector2(95, 95);
        IconHelper.SetImage(avatarImg, emptyImgName);
        if (isTransparent) avatarImg.color = new UnityEngine.Color(1, 1, 1, 0);
        else avatarImg.color = new UnityEngine.Color(1, 1, 1, 1);
        #endregion

        #region  Image-Element
        Image elementImg = GetImage("Element", true);
        // Same size and offset as DungeonCharIcon's Element frame, so the grid keeps the same
        // layout whether a slot is empty or filled.
        elementImg.rectTransform.sizeDelta = new UnityEngine.Vector2(107, 107);
        elementImg.rectTransform.anchoredPosition = new UnityEngine.Vector2(2, -2);
        IconHelper.SetImage(elementImg, "mask_b");
        // Alpha 0 keeps the frame in place but invisible.
        elementImg.color = new UnityEngine.Color(1, 1, 1, 0);
        #endregion
    }
}
