/*
 * Holds the UID and password inputs for the data transfer settings dialog. SetData pre-fills the
 * UID, and a UID that differs from GameData's pid16 shows a warning when editing ends.
 */
using UnityEngine.UI;
using UnityEngine;

public class UIDataTransformSettingDialog : UILegendDialog
{
    [SerializeField]
    private InputField m_UID;
    [SerializeField]
    private InputField m_Password;
    [SerializeField]
    private Text m_TxtUIDWrong;

    /// <summary>
    /// InitPassword reads the password from here when the request is sent.
    /// </summary>
    public string passwrodInputed
    {
        get
        {
            return m_Password.text;
        }
    }

    public void SetData()
    {
        m_UID.text = GameData.GetInstance().pid16;
    }

    void Awake()
    {
        m_UID.onEndEdit.AddListener((string text) =>
        {
            // The warning text is only written on a mismatch and is not cleared when the UID
            // matches.
            if(text != GameData.GetInstance().pid16)
            {
                m_TxtUIDWrong.text = "UID WRONG";
            }
        });
    }

    void Update()
    {
    }
}
