/*
 * Item tip view with two Refresh overloads. A text item shows its icon, name, owned count and
 * description. A gift shows its icon, name and description, with the count panel hidden.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Libra.Unity.UI;

public class UITipsItem : MonoBehaviour
{
    [SerializeField] private Button m_BtnEsc;

    [SerializeField] private ComIcon m_IconItem;
    [SerializeField] private Text m_TxtItemName;
    [SerializeField] private Text m_TxtItemCount;
    [SerializeField] private Text m_TxtItemDesc;
    [SerializeField] private GameObject m_ObjPnlCount;

    public UnityAction onTapEsc{
        set{
            m_BtnEsc.onClick.AddListener(value);
        }
    }

    public void Refresh(BaseTxtItemData itemData) {
        // The icon is created with long touch for detail turned off before it is set into the
        // slot.
        LegendItemIcon icon = (LegendItemIcon)LegendItemIcon.Create(itemData, false);
        icon.enableLongTouchForDetail = false;
        
        m_IconItem.SetupIcon(icon);
        m_TxtItemName.text = "" + itemData.name;
        // The count is the total held for the item's template id, read from game data when Refresh
        // runs.
        m_TxtItemCount.text = "" + GameData.GetInstance().GetItemTotalByTemplateId(itemData.itemid);
        m_TxtItemDesc.text = itemData.desc;
        m_ObjPnlCount.SetActive(true);
    }

    public void Refresh(GiftData giftData) {
        LegendItemIcon icon = (LegendItemIcon)LegendItemIcon.Create(giftData, false);
        icon.enableLongTouchForDetail = false;
        
        m_IconItem.SetupIcon(icon);
        m_TxtItemName.text = "" + giftData.name;
        // The text is cleared as well as hidden, so a count left from an earlier item refresh does
        // not remain.
        m_TxtItemCount.text = "";
        m_TxtItemDesc.text = giftData.desc;
        m_ObjPnlCount.SetActive(false);
    }
}
