/*
 * Shows the player's UID and password after data transfer setup. Update re-reads both from
 * GameData every frame, and the copy buttons pass the shown text to the onTapCopyUID and
 * onTapCopyPwd callbacks.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIDataTransformSetFinish : MonoBehaviour 
{
    [SerializeField]
    private Button m_BtnEsc;
    public UnityEngine.Events.UnityAction onTapEsc
    {
        set { m_BtnEsc.onClick.AddListener(value); }
    }

    /// <summary>
    /// These must be assigned before a copy button is tapped, because invoking an unset delegate
    /// throws.
    /// </summary>
    public UnityEngine.Events.UnityAction<string> onTapCopyUID{ get; set;}
    public UnityEngine.Events.UnityAction<string> onTapCopyPwd{ get; set;}

    [SerializeField]
    private Button m_BtnCopyUID;
    [SerializeField]
    private Button m_BtnCopyPwd;

    [SerializeField]
    private Text m_TxtUID;
    [SerializeField]
    private Text m_TxtPwd;

    void Update()
    {
        // Reading GameData every frame keeps the labels in step with playerPwd, which InitPassword
        // sets before this screen opens.
        m_TxtUID.text = GameData.GetInstance().pid16;
        m_TxtPwd.text = GameData.GetInstance().playerPwd;
    }

    void Awake()
    {
        m_BtnCopyUID.onClick.AddListener(() =>
        {
            onTapCopyUID(m_TxtUID.text);
        });

        m_BtnCopyPwd.onClick.AddListener(() =>
        {
            onTapCopyPwd(m_TxtPwd.text);
        });
    }
}
