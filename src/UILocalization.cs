/*
 * Localizes a UI Text. Awake turns the authored text into a ${id} token and OnEnable renders it.
 * When enableUpdate is on, Update re-renders on a language change or when new token text has been
 * assigned.
 */
using UnityEngine;
using UnityEngine.UI;
using legend.battle.logic;

[RequireComponent (typeof(Text))]
public class UILocalization : MonoBehaviour
{    
    public bool enableUpdate;
    string m_Language = "initLanguage";
    Text m_Txt;
    string m_LocStr = string.Empty;


    public void UpdateLanguage()
    {
        m_Language = LocalizationManager.GetInstance().currentLanguage;
        m_Txt.text = LocalizationManager.GetInstance().GetString(m_LocStr);
    }
    void Awake()
    {
        m_Txt = GetComponent<Text>();
        string strTxt = m_Txt.text;
        int keyIndex = strTxt.IndexOf('$');
        int idIndex = strTxt.IndexOf('{');
        // Plain text is wrapped as an id, while text where '{' directly follows '$' is kept as a
        // token.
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
            if( IsTextLoc() )
            {
                // When the lookup fails, GetString returns the token, so the text stays a token
                // and is looked up again every frame.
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
        // This is also true for text that starts with '{' and has no '$', since -1 + 1 equals 0.
        return (keyIndex + 1 == idIndex);
    }
}
