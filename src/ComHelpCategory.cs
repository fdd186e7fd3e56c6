/*
 * Shows one help category: its title, then one layout item per content entry, each filled by its
 * ComHelpContent component.
 */
using Libra.Unity.UI;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ComHelpCategory : MonoBehaviour
{
    [SerializeField]
    private Text m_TxtTitle;

    [SerializeField]
    private ComIconLayoutGroup m_ContentLayoutGroup;

    public void Refresh(HelpCategoryData data)
    {
        m_TxtTitle.text = data.title;
        List<HelpContentData> contentList = data.contentList;
        foreach (HelpContentData item in contentList)
        {
            // Each item created by the layout group must carry a ComHelpContent component.
            ComHelpContent component = m_ContentLayoutGroup.CreateItem().GetComponent<ComHelpContent>();
            component.Refresh(item);
        }
    }
}
