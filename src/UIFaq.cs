/*
 * Shows the FAQ: Esc and GM taps are forwarded to caller handlers, and Refresh creates one content
 * item per entry of the first FAQ category from GameData.
 */
using System.Collections.Generic;
using Libra.Unity.UI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UIFaq : MonoBehaviour
{
    [SerializeField]
    private Button m_BtnEsc;
    [SerializeField]
    private ComIconLayoutGroup m_ContentLayoutGroup;
    [SerializeField]
    private Button m_BtnGM;

    /// <summary>
    /// This adds a listener to the GM button rather than replacing earlier ones.
    /// </summary>
    public UnityAction onTapGM
    {
        set
        {
            m_BtnGM.onClick.AddListener(value);
        }
    }

    public UnityAction onTapEsc
    {
        set { m_BtnEsc.onClick.AddListener(value); }
    }

    public void Refresh()
    {
        List<HelpCategoryData> listHelpCategory = GameData.GetInstance().GetFaqCategoryList();
        // Only the first category's content is shown; an empty category list makes this index
        // throw ArgumentOutOfRangeException.
        List<HelpContentData> listHelpContent = listHelpCategory[0].contentList;

        foreach(HelpContentData item in listHelpContent)
        {
            // Each entry gets a new layout item whose ComHelpContent component renders it; nothing
            // is cleared before, so another Refresh adds more items.
            GameObject cc = m_ContentLayoutGroup.CreateItem();
            ComHelpContent tt = cc.GetComponent<ComHelpContent>();
            tt.Refresh(item);
        }
    }
}
