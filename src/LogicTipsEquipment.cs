/*
 * Opens the equipment tip panel: loads its prefab, makes the close button call Finish, and passes
 * the equipment from the constructor to the panel.
 */
using UnityEngine;
using Libra.Unity.UI;

public class LogicTipsEquipment : LIBUnityUIObj<UITipsEquipment>
{
    private EquipmentData m_ItemData;

    public LogicTipsEquipment(EquipmentData itemData) {
        m_ItemData = itemData;
    }

    protected override void OnCreate() {
        base.OnCreate();

        SetPrefab("UI/Tips/UITipsEquipment");
        UIScript.onTapEsc = Finish;
        UIScript.Refresh(m_ItemData);
    }

    protected override bool GetPop() {
        return true;
    }
}
