/*
 * Applies the same pattern to a range. Text such as "3-12" becomes "03" and "12", filling @_STR0
 * and @_STR1 of UI_LOGIN_23.
 */
using UnityEngine;
using UnityEngine.UI;
using legend.battle.logic;

//服务器地区区服本地化
[RequireComponent(typeof(Text))] 
public class UIServerRegionsLocal : MonoBehaviour {

    Text m_Txt;
    string m_LastLoc = "a";
    void Awake()
    {
        m_Txt = GetComponent<Text>();
    }

    void Update()
    {
        if (!string.IsNullOrEmpty(m_Txt.text) && !m_LastLoc.Equals(m_Txt.text))
        {
            // At least two integer parts separated by '-' are required, and any parts after the
            // second are ignored.
            string[] txt = m_Txt.text.Split('-');
			string numFont = int.Parse(txt[0]).ToString("00");
			string numEnd = int.Parse(txt[1]).ToString("00");
            m_Txt.text = LocalizationManager.GetInstance().GetString("${UI_LOGIN_23}", numFont, numEnd);
            m_LastLoc = m_Txt.text;
        }
    }
}
