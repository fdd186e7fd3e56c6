/*
 * Runs the store list, where tapping an entry opens the matching shop screen. Event, energy,
 * dungeon event, function and collection shops open at once. Arena and dungeon shops first check
 * whether the locally cached market is from the current refresh period, and use the cache if so.
 * Otherwise they ask the server, whose response replaces player data, saves the time and the
 * cache, then opens the shop. closeParentUI, set through SetPreOpen, makes each path close this
 * list after the shop opens.
 */
using System;
using static g.txt.TXTFactory;
using g.save;
using g.formula;
using Libra.Unity;

public class LogicUIStoreList :
           global::Libra.Unity.UI.LIBUnityUIObj<UIStoreList>
{
    /// <summary>
    /// Set only through SetPreOpen, and read after each shop is opened.
    /// </summary>
    protected bool closeParentUI = false;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Stays -1 unless SetPreOpen sets it, in which case OnCreate preselects that entry.
    /// </summary>
    protected int preOpenId = -1;
    protected override void OnCreate()
    {
        base.OnCreate();

        SetPrefab("UI/Shop/UIStoreList", string.Empty);

        UIScript.onItem = OnItemEvent;
        UIScript.onEscBtn = () => {Finish();UIScript.MoveBigImages();};
        // Both receivers stay registered for this screen's life and are cancelled in OnDestroy
        // with the same methods.
        NetworkManager.GetHandler().RegisterResponseReceiver(1086, OnGetArenaMarket);
        NetworkManager.GetHandler().RegisterResponseReceiver(1049, OnGetDungeonMarket);
        // SetPreOpen only takes effect if called before OnCreate, since this is the one place
        // preOpenId is read.
        if (preOpenId != -1)
        {
            UIScript.SetPreOpen(preOpenId);
        }
    }

    public void SetPreOpen(int index,bool _closeParentUI = false)
    {
        preOpenId = index;
        closeParentUI = _closeParentUI;
    }
    protected override void OnDestroy()
    {
        base.OnDestroy();
        NetworkManager.GetHandler().CancelResponseReceiver(1086, OnGetArenaMarket);
        NetworkManager.GetHandler().CancelResponseReceiver(1049, OnGetDungeonMarket);
    }

    private void OnItemEvent(StoreData storeData)
    {
        // Types outside this switch open nothing but still reach the closeParentUI check.
        switch (storeData.storeType)
        {
            case ShopData.ShopType.Event:
                LogicEventShop eventshop = new LogicEventShop();
                eventshop.eventID = storeData.mm.id;
                LegendRoot.GetInstance().ActiveObj(eventshop);
                break;
            case ShopData.ShopType.Energy:
                LegendRoot.GetInstance().ActiveObj(new LogicEnergyShop());
                break;
            case ShopData.ShopType.Dungeon:
                OnDungeonShopUI();
                return;
            case ShopData.ShopType.DungeonEvent:
                LegendRoot.GetInstance().ActiveObj(new LogicDungeonEventShop());
                break;
            case ShopData.ShopType.Arena:
                OpenArenaShop();
                return;
            case ShopData.ShopType.Function:
                LegendRoot.GetInstance().ActiveObj(new LogicFunctionShop());
                break;
            case ShopData.ShopType.Collection:
                LegendRoot.GetInstance().ActiveObj(new LogicCollectionShop());
                break;
        }
        // Runs after shop types that open at once; arena and dungeon shops close the list when they
        // open, which may be later from a response.
        if (closeParentUI)
        {
            Finish();
        }
    }

    //竞技场浏览 每日03请求
    private void ShowArenaShop()
    {
        // The cached path and OnGetArenaMarket both open the arena shop through here, so
        // closeParentUI is applied in one place.
        LegendRoot.GetInstance().ActiveObj(new LogicArenaShop());
        if (closeParentUI)
        {
            Finish();
        }
    }

    public void OpenArenaShop()
    {
        //竞技场服务器刷新时间间隔
        float hour =  (float)GFormula.runFormula(ConstantData.Frm_ArenaMarketRefreshTime);
        // The saved time and the next refresh time are both moved back by this same offset before
        // IsSameDay. With a 3 hour offset, 02:00 counts as the previous day and 04:00 as the same
        // day.
        long refreshHalfTime = TimeUtil.HourToMillisecond(hour);

        //竞技场商店保存时间
        string arenaShopTime = SaveDataByKeyValue.GetStringWithPid("ArenaShopTime");
        // Used when no time is saved for this player.
        DateTime localSaveTime = new DateTime(1970, 1, 2);
        if (arenaShopTime != string.Empty)
        {
            localSaveTime = DateTime.Parse(arenaShopTime);
        }
        //本地模拟服务器 竞技场每日03请求时间
        DateTime playerAutoRefreshTime = GameData.GetInstance().GetNextAutoRefreshArenaMarketTime();

        // True means the saved time and the next refresh time fall on the same shifted day, so the
        // cached market is used.
        if (TimeUtil.IsSameDay(localSaveTime.AddMilliseconds(-refreshHalfTime), playerAutoRefreshTime.AddMilliseconds(-refreshHalfTime)))
        {
            //读取本地
            string key = string.Empty;
            // The cache key is the name plus each pid element appended in order. OnGetArenaMarket
            // saves under the same key, so both loops must match.
            for(int i = 0; i <GameData.GetInstance().Player.pid.Length; i++)
            {
                key = key + GameData.GetInstance().Player.pid[i];
            }
            var pclasses = ProtocolDataLocalCacheUtil.Load("ArenaShop" + key);
            if (pclasses != null)
            {
                com.tellaren.legend.net.protocol.PPlayerShop arenaMarket = pclasses[0] as com.tellaren.legend.net.protocol.PPlayerShop;
                // Only the arena markets are copied from the cache into the current player shop.
                GameData.GetInstance().Player.playerShop.arenaMarkets = arenaMarket.arenaMarkets;
                ShowArenaShop();
            }
            else
            {
                UnityEngine.Debug.LogError("pclass is null");
                // With no cache the server is asked, and the shop opens from OnGetArenaMarket
                // instead.
                NetworkManager.GetHandler().SendRequest(new GetArenaMarketRequest());
            }
        }
        else
        {//请求服务器获取
            UnityEngine.Debug.LogError("本地地宫商店数据过旧,重新获取");
            NetworkManager.GetHandler().SendRequest(new GetArenaMarketRequest());
        }
    }

    private void OnGetArenaMarket(Libra.Unity.LResponse lResponse)
    {
        GetArenaMarketResponse resp = lResponse as GetArenaMarketResponse;

        // Player data is replaced first, so the saved time and the cached shop come from the
        // response.
        GameData.GetInstance().PlayerReplace2(resp.Player);

        // This saved time is what OpenArenaShop parses on the next visit.
        SaveDataByKeyValue.SetStringWithPid("ArenaShopTime", GameData.GetInstance().Player.daily.arenaMarketLastTime.ToString());

        //本地缓存
        string key = string.Empty;
        for (int i = 0; i < GameData.GetInstance().Player.pid.Length; i++)
        {
            key = key + GameData.GetInstance().Player.pid[i];
        }
        // The whole player shop is cached, but OpenArenaShop reads back only its arena markets.
        ProtocolDataLocalCacheUtil.Save("ArenaShop" + key, new g.net.GProtocolClass[] { GameData.GetInstance().Player.playerShop });
        ShowArenaShop();
    }

    /// <summary>
    /// 地宫商店请求
    /// </summary>
    private void OnDungeonShopUI()
    {
        //地宫商店服务器刷新时间间隔
        float hour = (float)GFormula.runFormula(ConstantData.Frm_DungeonMarketRefreshTime);
        long refreshHalfTime = TimeUtil.HourToMillisecond(hour);
        //地宫商店保存时间
        string dungeonShopTime = SaveDataByKeyValue.GetStringWithPid("DungeonShopTime");
        DateTime localSaveTime = new DateTime(1970, 1, 2);
        if (dungeonShopTime != string.Empty)
        {
            localSaveTime = DateTime.Parse(dungeonShopTime);
        }
        //本地模拟服务器 地宫每日03请求时间
        DateTime playerAutoRefreshTime = GameData.GetInstance().GetNextAutoRefreshDungeonMarketTime().AddDays(-1);
        if (TimeUtil.IsSameDay(localSaveTime.AddMilliseconds(-refreshHalfTime), playerAutoRefreshTime.AddMilliseconds(-refreshHalfTime)))
        {
            //读取本地
            string key = string.Empty;
            for (int i = 0; i < GameData.GetInstance().Player.pid.Length; i++)
            {
                key = key + GameData.GetInstance().Player.pid[i];
            }
            var pclasses = ProtocolDataLocalCacheUtil.Load("DungeonShop" + key);
            if (pclasses != null)
            {
                com.tellaren.legend.net.protocol.PPlayerShop dungeonMarket = pclasses[0] as com.tellaren.legend.net.protocol.PPlayerShop;
                // Only the dungeon markets are copied; the other shop lists keep their current
                // values.
                GameData.GetInstance().Player.playerShop.dungeonMarkets = dungeonMarket.dungeonMarkets;
                LegendRoot.GetInstance().ActiveObj(new LogicDungeonShopNew());
                if (closeParentUI)
                {
                    Finish();
                }
            }
            else
            {
                UnityEngine.Debug.LogError("pclass is null");
                // The shop then opens from OnGetDungeonMarket.
                NetworkManager.GetHandler().SendRequest(new GetDungeonMarketRequest());
            }
        }
        else
        {//请求服务器获取
            UnityEngine.Debug.LogError("本地地宫商店数据过旧,重新获取");
            NetworkManager.GetHandler().SendRequest(new GetDungeonMarketRequest());
        }
    }

    private void OnGetDungeonMarket(Libra.Unity.LResponse lResponse)
    {
        GetDungeonMarketResponse resp = lResponse as GetDungeonMarketResponse;


        UnityEngine.Debug.LogError(resp.Player.playerShop.dungeonMarkets.Count);
        GameData.GetInstance().PlayerReplace2(resp.Player);
        // Read back by OnDungeonShopUI on the next visit.
        SaveDataByKeyValue.SetStringWithPid("DungeonShopTime", GameData.GetInstance().Player.daily.dungeonMarketLastTime.ToString());
        //本地缓存
        string key = string.Empty;
        for (int i = 0; i < GameData.GetInstance().Player.pid.Length; i++)
        {
            key = key + GameData.GetInstance().Player.pid[i];
        }

        ProtocolDataLocalCacheUtil.Save("DungeonShop" + key, new g.net.GProtocolClass[] { GameData.GetInstance().Player.playerShop });
        // Opens the shop and applies closeParentUI the same way as the cached path.
        LegendRoot.GetInstance().ActiveObj(new LogicDungeonShopNew());
        if (closeParentUI)
        {
            Finish();
        }
    }
}
