/*
 * Drives the energy-key popup: it loads the UIBuyEnergy prefab, wires its buttons and refreshes
 * the view. Each key button either uses the first owned item of its template by sending
 * UseItemRequest, or, when none is owned, opens LogicEnergyShop and refreshes the counts once that
 * shop is destroyed. Responses with id 1058 also refresh the counts; the receiver registered in
 * OnCreate is cancelled in OnDestroy.
 */
using Libra;
using Libra.Unity;
using UnityEngine.Events;
using System.Collections.Generic;
using legend.battle.logic;

public class LogicBuyEnergy : Libra.Unity.UI.LIBUnityUIObj<UIBuyEnergy> {
    protected override void OnCreate() {
        base.OnCreate();

        SetPrefab("UI/UIBuyEnergy");
        UIScript.onTapEsc = new UnityAction(Finish);

        // use small key
        UIScript.onTapUseSmall = new UnityAction(delegate {
            // An empty list means none of this template is held, so the else branch opens the shop
            // instead of sending a request to the server.
            List<BaseTxtItemData> list = GameData.GetInstance().GetItemDataByTemplateId(22001);
            if (list.Count > 0) {
                NormalItemData itemData = (NormalItemData)BaseTxtItemData.Create(list[0].itemid, 1, false, list[0].id);
                NetworkManager.GetHandler().SendRequest(new UseItemRequest(itemData, 0));
            } else {
                LogicEnergyShop logicEnergyShop = new LogicEnergyShop();
                logicEnergyShop.onObjDestroy = delegate {
                    UIScript.RefreshNum();
                };
                LegendRoot.GetInstance().ActiveObj(logicEnergyShop);
            }
        });

        // use big key
        UIScript.onTapUseBig = new UnityAction(delegate {
            List<BaseTxtItemData> list = GameData.GetInstance().GetItemDataByTemplateId(22002);
            if (list.Count > 0) {
                NormalItemData itemData = (NormalItemData)BaseTxtItemData.Create(list[0].itemid, 1, false, list[0].id);
                NetworkManager.GetHandler().SendRequest(new UseItemRequest(itemData, 0));
            } else {
                LogicEnergyShop logicEnergyShop = new LogicEnergyShop();
                logicEnergyShop.onObjDestroy = delegate {
                    UIScript.RefreshNum();
                };
                LegendRoot.GetInstance().ActiveObj(logicEnergyShop);
            }
        });
        
        // Refresh runs after the handlers are attached; it sets both icons and then the counts and
        // button labels.
        UIScript.Refresh();
        
        NetworkManager.GetHandler().RegisterResponseReceiver(1058, OnMsg_UseItem);
    }

    protected override void OnDestroy() {
        NetworkManager.GetHandler().CancelResponseReceiver(1058, OnMsg_UseItem);
        base.OnDestroy();
    }

    private void OnMsg_UseItem(LResponse response) {
        UIScript.RefreshNum();
    }
}
