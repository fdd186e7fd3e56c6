/*
 * Detail panel that fills its character entries by slot index. A character refreshes the matching
 * entry and null hides it, while escape clicks go to listeners added through onEscBtn.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class UIFormationDetailInfo : MonoBehaviour {
    public UITipsCharacter[] charDetails;

    public Button escBtn;

    public UnityAction onEscBtn {
        set {
            escBtn.onClick.AddListener (value);
        }
    }

    void Start () {

    }

    void Update () {

    }

    public void SetData (int index, CharacterData cData) {

        if (cData != null)
        {
            charDetails[index].Refresh(cData);
        }
        else
        {
            charDetails[index].gameObject.SetActive(false);
        }
    }
}
