/*
 * Runs the item bag screen on the same bag prefab as the equipment bag. Browse and sell views are
 * added and wired to send use and sell requests, and the responses relaunch or refresh them. A
 * gift handler lives from OnCreate to OnDestroy and is passed to the reward dialog shown after an
 * item is used. Switching finishes this screen and then activates a new LogicEquipmentBag.
 */
using UnityEngine;
using System.Collections.Generic;
using Libra.Unity;
using Libra.Unity.UI;

public class LogicItemBag : LIBUnityUIObj<UIBaseBag>
{
    private UIBrowseItem m_UIBrowseItem;

    private UISellItem m_UISellItem;

    private LegendIconDialogView.NewCharacterGetHandler m_GetHandler;

    protected override void OnCreate()
    {
        base.OnCreate();
        this.SetPrefab("UI/Bag/UIBag", string.Empty);
        this.m_UIBrowseItem = this.UIScript.gameObject.AddComponent<UIBrowseItem>();
        this.m_UIBrowseItem.onTapEsc = new UnityEngine.Events.UnityAction(this.Finish);
        this.m_UIBrowseItem.onTapSellInBulk = new UnityEngine.Events.UnityAction(this.OpenSellUI);
        this.m_UIBrowseItem.onUseItem = delegate(NormalItemData itemData)
        {
            // Sends the item with a second argument of 0. The browse view is refreshed only when
            // the response reaches OnMsg_UseItem.
            NetworkManager.GetHandler().SendRequest(new UseItemRequest(itemData, 0));
        };
        this.m_UIBrowseItem.onTapSwitch = delegate
        {
            this.Finish();
            LegendRoot.GetInstance().ActiveObj(new LogicEquipmentBag());
        };
        this.m_UISellItem = this.UIScript.gameObject.AddComponent<UISellItem>();
        this.m_UISellItem.onTapCancel = new UnityEngine.Events.UnityAction(this.OpenBrowseUI);
        this.m_UISellItem.onSellItem = new UISellItem.ItemDelegate(this.SellItem);
        // Started here and destroyed in OnDestroy, so it stays alive for every reward dialog this
        // screen opens.
        this.m_GetHandler = new LegendIconDialogView.NewCharacterGetHandler();
        this.m_GetHandler.Start();
        // Same sell response id as the equipment bag. Each screen registers its own handler and
        // cancels it on destroy.
        NetworkManager.GetHandler().RegisterResponseReceiver(1040, new UnityEngine.Events.UnityAction<LResponse>(this.OnMsg_ItemSell));
        NetworkManager.GetHandler().RegisterResponseReceiver(1058, new UnityEngine.Events.UnityAction<LResponse>(this.OnMsg_UseItem));
        this.OpenBrowseUI();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        NetworkManager.GetHandler().CancelResponseReceiver(1040, new UnityEngine.Events.UnityAction<LResponse>(this.OnMsg_ItemSell));
        NetworkManager.GetHandler().CancelResponseReceiver(1058, new UnityEngine.Events.UnityAction<LResponse>(this.OnMsg_UseItem));
        this.m_GetHandler.Destroy();
    }

    private void SellItem(List<BaseTxtItemData> datalist)
    {
        Debug.Log("SellItem " + datalist.Count);
        NetworkManager.GetHandler().SendRequest(new SellItemRequest(datalist));
    }

    private void OpenBrowseUI()
    {
        this.m_UIBrowseItem.Launch();
    }

    private void OpenSellUI()
    {
        this.m_UISellItem.Launch();
    }

    private void OnMsg_ItemSell(LResponse response)
    {
        AudioManager.GetInstance().PlaySound("Audio/UISFX/ME18");
        this.OpenSellUI();
    }

    private void OnMsg_UseItem(LResponse response)
    {
        // The 'as' cast gives null for any other response type. The browse view is refreshed
        // before the gifts are read.
        UseItemResponse useItemResponse = response as UseItemResponse;
        this.m_UIBrowseItem.Refresh();
        if (useItemResponse.Gifts != null)
        {
            GiftData giftData = new GiftData(useItemResponse.Gifts);
            // The dialog appears only when the gifts yield at least one item or character; gifts
            // with neither show nothing.
            if (giftData.itemDataList.Count != 0 || giftData.charDataList.Count != 0)
            {
                LegendRoot.GetInstance().PopConfirmIconDialog(LocalizationManager.GetInstance().GetString("${UI_EQU_36}"), LocalizationManager.GetInstance().GetString("${UI_EQU_35}"), giftData.BuildDataIconList(), this.m_GetHandler, null, string.Empty, 18);
            }
        }
    }
}
