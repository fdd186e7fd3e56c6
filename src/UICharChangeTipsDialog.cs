/*
 * Dialog that shows an old and a new character side by side. It stores both, and each one gets its
 * name text and an icon built by LegendCharIcon.Create.
 */
using UnityEngine;
using UnityEngine.UI;
using Libra.Unity.UI;

public class UICharChangeTipsDialog : UILegendDialog {
    public Text oldCharName;
    public Text newCharName;

    public ComIcon oldCharIcon;
    public ComIcon newCharIcon;

    private CharacterData oldCharData;
    private CharacterData newCharData;

    public void SetData (CharacterData oldCData, CharacterData newCData) {
        oldCharData = oldCData;
        newCharData = newCData;
        oldCharName.text = oldCData.name;
        oldCharIcon.SetupIcon( LegendCharIcon.Create(oldCData, false) );

        newCharName.text = newCData.name;
        newCharIcon.SetupIcon( LegendCharIcon.Create(newCData, false) );
    }

}
