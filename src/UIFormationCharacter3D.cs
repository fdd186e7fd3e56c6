/*
 * Shows one character's 3D model with its name and reports taps on the model image through
 * onCharacter3DImg.
 */
using UnityEngine;
using UnityEngine.UI;
using Libra.Unity.UI;

public class UIFormationCharacter3D : BaseUGUI {
    public delegate void NoParamFunc ();
    public NoParamFunc onCharacter3DImg;

    public Text character3DNameTxt;
    public ComCharacter3D comCharacter3D;
    public GameObject character3DImg;

    // Use this for initialization
    void Start () {
        AddBtnDelegateEvent (character3DImg, OnCharacter3DImg);
    }

    public void ShowCharacter3D (CharacterData tempCharData) {

        StartCoroutine (SetCharacter3D (tempCharData));
    }

    /// <summary>
    /// Waits one frame before acting. It then shows the image and clears the previous model through
    /// Destroy3D before Set3D loads the new one.
    /// </summary>
    private System.Collections.IEnumerator SetCharacter3D (CharacterData tempCharData) {

        yield return 0;
        character3DImg.SetActive (true);
        comCharacter3D.Destroy3D ();
        character3DNameTxt.text = tempCharData.name;
        comCharacter3D.Set3D (tempCharData, false, string.Empty, false, null);
    }
    private void OnCharacter3DImg (GameObject obj) {
        if (onCharacter3DImg != null) onCharacter3DImg();
    }
}
