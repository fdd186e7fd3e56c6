/*
 * Works like a localized Text label, but every render also fills @_STR0 with the player name from
 * GameData. The text is rebuilt on enable, on a language change, and whenever a new ${id} is
 * assigned while enableUpdate is on.
 */
using UnityEngine;
using UnityEngine.UI;
using legend.battle.logic;

[RequireComponent(typeof(Text))]
public class UILocalizationChangeStr : MonoBehaviour
{
    public bool enableUpdate;
    string m_Language = "initLanguage";
    Text m_Txt;
    string m_LocStr = string.Empty;

    public void UpdateLanguage()
    {
        m_Language = LocalizationManager.GetInstance().currentLanguage;
        // The player name is read at render time, so a later name change shows only after the next
        // render.
        m_Txt.text = LocalizationManager.GetInstance().GetString(m_LocStr , GameData.GetInstance().playerName);
    }
    void Awake()
    {
        m_Txt = GetComponent<Text>();
        string strTxt = m_Txt.text;
        int keyIndex = strTxt.IndexOf('$');
        int idIndex = strTxt.IndexOf('{');
        // Text that already has '{' right after '$' stays a token, and any other text becomes the
        // id.
        m_LocStr = keyIndex + 1 != idIndex ? "${" + strTxt + "}" : strTxt;
    }

    void OnEnable()
    {
        UpdateLanguage();
    }

    void Update()
    {
        if (enableUpdate)
        {
            if (!m_Language.Equals(LocalizationManager.GetInstance().currentLanguage))
            {
                UpdateLanguage();
            }

            //中文特殊处理不要替换
            //如果lab的text属性被重新设置为带loc的文本 则需要等待update更新
            if (IsTextLoc())
            {
                m_LocStr = m_Txt.text;
                UpdateLanguage();
            }
        }
    }

    //主要用于检测界面是否动态改变了文本
    bool IsTextLoc()
    {
        string strTxt = m_Txt.text;
        int keyIndex = strTxt.IndexOf('$');
        int idIndex = strTxt.IndexOf('{');
        // A successfully rendered result normally no longer holds such a token, so this check does
        // not fire again after a good lookup.
        return (keyIndex + 1 == idIndex);
    }
}
