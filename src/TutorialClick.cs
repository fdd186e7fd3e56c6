/*
 * Shows a dialog whose next button, once Init wires it, runs the caller's callback and then
 * unloads this menu's own prefab.
 */
using UnityEngine;
using Libra.Unity;
using UnityEngine.UI;
using Libra.Unity.UI;
using UnityEngine.Events;

public class TutorialClick : UIMenuBase
{
    [SerializeField]
    private GameObject m_BntNextDialog;


    UnityAction m_OnDialogOver;
    public void Init( UnityAction onDialogOver )
    {
        m_OnDialogOver = onDialogOver;
        AddBtnDelegateEvent( m_BntNextDialog.gameObject, OnUpdateNextDialog );
    }

    void Start () 
    {
    }

    public void OnUpdateNextDialog(GameObject _obj)
    {
        // The callback runs first, and only then is the prefab removed.
        m_OnDialogOver();
        UIRootScript.UninstallUIPrefab(gameObject);
    }
}
