/*
 * Sets the attached RichText once in Awake to the localized string for localId, so later language
 * changes are not applied.
 */
using UnityEngine;
using Libra.Unity.UI;
using legend.battle.logic;
using Drarador.Unity.UI;

[RequireComponent (typeof(RichText))]
public class UILocalRichText : MonoBehaviour
{  
    public string localId;

    void Awake()
    {
        RichText rt = GetComponent<RichText>();
        rt.SetRichText(LocalizationManager.GetInstance().GetString("${" + localId + "}"));
    }
}
