/*
 * Opens the item tip panel for either a text item or a gift. Each constructor sets only its own
 * field and leaves the other null.
 */
using UnityEngine;
using Libra.Unity.UI;

public class LogicTipsItem : LIBUnityUIObj<UITipsItem>
{
    private BaseTxtItemData m_ItemData;
    private GiftData m_GiftData;

    public LogicTipsItem(BaseTxtItemData itemData) {
        m_ItemData = itemData;
    }
    public LogicTipsItem(GiftData giftData) {
        m_GiftData = giftData;
    }

    protected override void OnCreate() {
        base.OnCreate();

        SetPrefab("UI/Tips/UITipsItem");
        UIScript.onTapEsc = Finish;

        // Item data wins if set. If both are null, the panel opens without a Refresh.
        if (m_ItemData != null) {
            UIScript.Refresh(m_ItemData);
        }
        else if (m_GiftData != null) {
            UIScript.Refresh(m_GiftData);
        }
    }

    protected override bool GetPop() {
        return true;
    }
}
