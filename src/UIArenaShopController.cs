/*
 * Backs the arena shop window. OnCreate loads the eight market rows, table ids 1 to 8, before the
 * view gets the controller, because the view's Start reads them. A buy-item response replaces the
 * stored player data, which carries the arena score that the view shows.
 */
using UnityEngine;
using Libra.Unity.UI;
using g.txt;
using legend.battle.logic;
using Libra.Unity;
using com.tellaren.legend.net.protocol;
using legend.ConstantEnum;
using static g.txt.TXTFactory;

public class UIArenaShopController : LIBUnityUIObj<UIArenaShop>
{
    /// <summary>
    /// Slot i holds market table id i + 1.
    /// </summary>
    public TXTarenamarket[] arenaMarketTable = new TXTarenamarket[8];
    public UIArenaShopController()
    {

    }
	protected override void OnCreate()
    {
        base.OnCreate();
        init();
        SetPrefab("UI/Arena/UIArenaShop");
        UIScript.SetController(this);
        //消息监听

        NetworkManager.GetHandler().RegisterResponseReceiver((int)ProtocolConstant.PROTOCOL_ARENA_SHOP_BUY_ITEM, BuyItemResponseListener);
        

    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        NetworkManager.GetHandler().CancelResponseReceiver((int)ProtocolConstant.PROTOCOL_ARENA_SHOP_BUY_ITEM, BuyItemResponseListener);

    }

    private void init()
    {
        for (int i = 0; i < 8; i++)
        {
            arenaMarketTable[i] = ArenaMarketReader.GetInstance().GetTable(i+1);
        }
        
    }

    public void Esc()
    {
        Finish();
    }


    public void BuyItem(int index)
    {
        int item_id = arenaMarketTable[index].id;
    }


    #region 协议监听

    /// <summary>
    /// The response is cast with as, and its player data replaces the game's current player record.
    /// </summary>
    private void BuyItemResponseListener(LResponse response)
    {
        ArenaShopBuyItemResponse response1 = response as ArenaShopBuyItemResponse ;
        GameData.GetInstance().PlayerReplace2(response1.Player);
        //更新玩家数据

    }
    #endregion
}
