/*
 * Shows help categories: Esc is forwarded to a caller handler, and Refresh creates one layout item
 * per category and passes that category's data to its ComHelpCategory component.
 */
using System.Collections.Generic;
using Libra.Unity.UI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UIBaseHelp : MonoBehaviour
{
    [SerializeField]
    private Button m_BtnEsc;
    public UnityAction onTapEsc
    {
        set { m_BtnEsc.onClick.AddListener(value); }
    }

    [SerializeField]
    private ComIconLayoutGroup m_CategoryLayoutGroup;

    /// <summary>
    /// Items are created without clearing earlier ones here, so each call adds one item per entry
    /// in categoryList.
    /// </summary>
    public void Refresh(List<HelpCategoryData> categoryList)
    {
        foreach(HelpCategoryData item in categoryList)
        {
            GameObject cc = m_CategoryLayoutGroup.CreateItem();
            ComHelpCategory tt = cc.GetComponent<ComHelpCategory>();
            tt.Refresh(item);
        }
    }
}
