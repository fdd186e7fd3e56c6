/*
 * Shows the special shop of real-money gifts, where a tap passes the goods' iap id to
 * LegendRoot.DoIap. While the screen is open, OnUpdate calls CheckRefresh every frame. A 1092
 * response redraws the view.
 */
using Libra;
using Libra.Unity;
using Libra.Unity.UI;
using UnityEngine;
using com.tellaren.legend;

public class LogicSpecialShop : LIBUnityUIObj<UISpecialShop>
{
    /// <summary>
    /// Clears the flag before sending, so a set flag produces exactly one GetIAPGiftsInfoRequest.
    /// Being static, it can also run when no shop screen exists.
    /// </summary>
    public static void CheckRefresh()
    {
        if (GameData.GetInstance().isHasSpecialShopRefresh)
        {
            GameData.GetInstance().isHasSpecialShopRefresh = false;
            NetworkManager.GetHandler().SendRequest(new GetIAPGiftsInfoRequest());
        }
    }

    protected override void OnCreate()
    {
        base.OnCreate();

        SetPrefab("UI/Shop/UISpecialShop");

        UIScript.onTapEsc = Finish;
        UIScript.onPurchaseGoods = goodsData =>
        {
            Debug.Log("purchase " + goodsData.iapid);
            LegendRoot.GetInstance().DoIap(goodsData.iapid);
        };

        UIScript.Refresh();

        NetworkManager.GetHandler().RegisterResponseReceiver(1092, OnMsg_GetIapGifsInfo);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        NetworkManager.GetHandler().CancelResponseReceiver(1092, OnMsg_GetIapGifsInfo);
    }

    protected override void OnUpdate()
    {
        base.OnUpdate();

        CheckRefresh();
    }

    private void OnMsg_GetIapGifsInfo(LResponse response)
    {
        UIScript.Refresh();
    }
}
