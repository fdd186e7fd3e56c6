/*
 * Rule panel: Refresh adds one help-content item to the layout for each entry in the game data's
 * rule list, and onTapEsc attaches close handlers.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Libra.Unity.UI;

public class UIRule : MonoBehaviour
{
    [SerializeField] private Button m_BtnEsc;
    [SerializeField] private ComIconLayoutGroup m_ContentLayout;

    /// <summary>
    /// Each assignment adds another listener to the Esc button; earlier ones stay attached.
    /// </summary>
    public UnityAction onTapEsc{
        set{
            m_BtnEsc.onClick.AddListener(value);
        }
    }

    public void Refresh() {
        List<HelpContentData> helpContentDataList = GameData.GetInstance().GetRuleContentList();

        foreach (HelpContentData helpContentData in helpContentDataList) {
            ComHelpContent comHelpContent = m_ContentLayout.CreateItem().GetComponent<ComHelpContent>();
            comHelpContent.Refresh(helpContentData);
        }
    }
}
