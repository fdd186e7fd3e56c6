/*
 * Opens the image help for one category. SetHelpId must be called before creation, because
 * OnCreate refreshes the page for m_HelpId and binds the never-show toggle to doNotShowHelp at
 * that ID.
 */
using Libra.Unity;
using Libra.Unity.UI;
using UnityEngine;
using UnityEngine.UI;

public class LogicUIHelpWithImage : LIBUnityUIObj<UIHelpWithImage>
{
    private string m_Text;
    private int m_HelpId;
    public void SetText(string text)
    {
        m_Text = text;
    }
    public void SetHelpId(int id)
    {
        m_HelpId = id;
    }
    protected override void OnCreate()
    {
        base.OnCreate();
        SetPrefab("UI/Help/UIHelpWithImage", string.Empty);
        UIScript.ESC.onClick.AddListener(() =>
        {
            Finish();
        });
        UIScript.Refresh(m_HelpId);
        // This listener is added after Refresh has set the toggle, so that first value is not
        // written back to UserData.
        UIScript.onSwitchNeverShow = (bool isOn)=>
        {
            UserData.GetInstance().doNotShowHelp[m_HelpId] = isOn;
        };
    }
    protected override bool GetPop()
    {
        return true;
    }
}
