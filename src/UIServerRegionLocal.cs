/*
 * Reformats a server region number shown in a Text. Whenever the text changes, the number is
 * zero-padded to two digits and inserted into the UI_LOGIN_22 entry as @_STR0.
 */
using UnityEngine;
using UnityEngine.UI;
using legend.battle.logic;

//服务器地区区服本地化
[RequireComponent(typeof (Text))] 
public class UIServerRegionLocal : MonoBehaviour {

    Text m_Txt;
    string m_LastLoc = "a";
    void Awake()
    {
        m_Txt = GetComponent<Text>();
    }

	void Update () {
        if (!string.IsNullOrEmpty(m_Txt.text) && !m_LastLoc.Equals(m_Txt.text) ) {
            // The text must be an integer string, so "5" becomes "05". m_LastLoc holds the
            // formatted output, so the next frame sees no change.
            string rst = int.Parse(m_Txt.text).ToString("00");
            m_Txt.text = LocalizationManager.GetInstance().GetString("${UI_LOGIN_22}", rst);
            m_LastLoc = m_Txt.text;
        }
	}
}
