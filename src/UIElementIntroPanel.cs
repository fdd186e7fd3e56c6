/*
 * Panel whose mask object, once Start registers it as a button, calls escFunc on tap if a handler
 * is set.
 */
using UnityEngine;
using Libra.Unity.UI;

public class UIElementIntroPanel : BaseUGUI {
    public delegate void NoParamFunc ();
    public NoParamFunc escFunc;

    public GameObject maskObj;

    // Use this for initialization
    void Start () {
        AddBtnDelegateEvent (maskObj, OnMaskObj);
    }

    private void OnMaskObj (GameObject obj) {
        if (escFunc != null) escFunc();
    }
}
