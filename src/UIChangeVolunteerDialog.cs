/*
 * Fills the volunteer change dialog with the new character's name, a localized plus-level line and
 * an icon, and copies the icon's label sprite onto the star image.
 */
using Libra.Unity.UI;
using UnityEngine;
using UnityEngine.UI;

public class UIChangeVolunteerDialog : UILegendDialog
{
    public Text newCharName;
    public Text plusLevel;
    public Image star;
    public ComIcon newCharIcon;

    private CharacterData newCharData;

    public void SetData(CharacterData newCData)
    {
        newCharData = newCData;
        newCharName.text = newCData.name;
        // The plus value is passed as an argument to the localized string "${UI_SYS_56}".
        plusLevel.text = LocalizationManager.GetInstance().GetString("${UI_SYS_56}", newCharData.plus);

        newCharIcon.SetupIcon(LegendCharIcon.Create(newCData, false));

        // This relies on SetupIcon having produced a child named "Label" with an Image. Its sprite
        // name is reused for the star, and the label itself is hidden.
        Image mm =  newCharIcon.transform.FindChild("Label").GetComponent<Image>();
        IconHelper.SetImage(star,mm.sprite.name);
        mm.gameObject.SetActive(false);
    }
}
