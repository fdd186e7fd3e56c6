/*
 * Runs the game's socket session. OnStartToConnect fills a login packet from ConstantData and
 * device info and opens the connection, OnSendRequest pushes GRequest packets out, and PopResponse
 * turns one polled message at a time into an LResponse. Each sent request ID waits in
 * m_ProtocolList until a reply with the same protocol code arrives, and every change to that count
 * goes out through onProtocolCountChange. Replies whose first int is positive go to
 * onProtocolError instead of being returned. OnStartToConnect must run first; until then the other
 * methods return null or zero, or do nothing.
 */
using UnityEngine;
using System.Collections.Generic;
using Libra.Unity;
using g.net;
using com.tellaren.legend.net.protocol;

/// <summary>
/// One instance holds one connection at a time, and its whole state lives in m_SocketConnection and
/// m_ProtocolList, which every public method reads.
/// </summary>
public class GNetworkProcess : INetworkProcess
{
    /// <summary>
    /// Receives the number of requests still waiting for a reply, or 1 right after a connect
    /// starts; it fires after each send, each mapped reply and each completed connection.
    /// </summary>
    public delegate void ProtocolCountChange(int count);
    public ProtocolCountChange onProtocolCountChange;

    /// <summary>
    /// Receives a positive result code taken from a reply; that reply is then dropped and
    /// PopResponse yields null for it.
    /// </summary>
    public delegate void ProtocolError(int errorcode);
    public ProtocolError onProtocolError;

    /// <summary>
    /// Null until OnStartToConnect, and every other method tests it first; OnCloseConnection shuts
    /// it down but keeps the reference.
    /// </summary>
    private GSocketConnection m_SocketConnection = null;
    /// <summary>
    /// Protocol IDs of sent requests not yet answered, in send order; duplicates are kept, so
    /// sending one ID twice leaves two entries until two replies with that code arrive.
    /// </summary>
    private List<int> m_ProtocolList = new List<int>();

    /// <summary>
    /// Builds the login packet and creates the connection; it adds nothing to m_ProtocolList.
    /// </summary>
    public void OnStartToConnect()
    {
        // The packet is rebuilt on each call from ConstantData and the current device, so values
        // changed in ConstantData before a reconnect are picked up.
        PLogin pLogin = new PLogin();
        pLogin.uid = ConstantData.UID;
        pLogin.serverid = (short)ConstantData.ServerId;
        pLogin.deviceId = ConstantData.DeviceId;
        pLogin.deviceType = ConstantData.OSP;
        // float.Parse uses the invariant culture here, so a dotted version string parses the
        // same in every locale.
        pLogin.version = float.Parse(ConstantData.VERSION, System.Globalization.CultureInfo.InvariantCulture);
        pLogin.os = SystemInfo.operatingSystem;
        pLogin.device = SystemInfo.deviceModel;
        // Joined as width*height, so a 1920 by 1080 screen gives "1920*1080".
        pLogin.screenResolution = Screen.width + "*" + Screen.height;
        pLogin.regChannel = "KZ";

        /** 0=ZH-CN, 1=EN, 2=ZH-TW, 3=KO, 4=JA, 5=PT, 7=RU, 8=AR, 9=VI, A=TH, U=unknown **/
        string language = "4";
        switch (Application.systemLanguage)
        {
            // Chinese and ChineseSimplified share code "0"; any language not listed, such as
            // German, falls to default and sends "U".
            case SystemLanguage.Chinese:
            case SystemLanguage.ChineseSimplified:
                language = "0";
                break;
            case SystemLanguage.ChineseTraditional:
                language = "2";
                break;
            case SystemLanguage.English:
                language = "1";
                break;
            case SystemLanguage.Korean:
                language = "3";
                break;
            case SystemLanguage.Japanese:
                language = "4";
                break;
            case SystemLanguage.Portuguese:
                language = "5";
                break;
            case SystemLanguage.Russian:
                language = "7";
                break;
            case SystemLanguage.Arabic:
                language = "8";
                break;
            case SystemLanguage.Vietnamese:
                language = "9";
                break;
            case SystemLanguage.Thai:
                language = "A";
                break;
            default:
                language = "U";
                break;
        }

        pLogin.language = language;

        pLogin.versionMD5 = ConstantData.VERSIONMD5;

        // GameServerAddress must be host:port, so host:9000 gives ip "host" and port 9000. With no
        // colon, index 1 throws; a port that isn't a number makes int.Parse throw. Either way this
        // happens before the connection is created, so m_SocketConnection keeps its earlier value.
        string ip = ConstantData.GameServerAddress.Split(':')[0];
        int port = int.Parse(ConstantData.GameServerAddress.Split(':')[1]);

        UnityEngine.Debug.Log("start to connect server " + ip + " uid " + pLogin.uid + " port " + port);

        // The login packet and a protocol factory go to the connection at construction; this
        // method sends nothing else itself. From here on m_SocketConnection is non-null, which
        // enables the other methods.
        m_SocketConnection = new GSocketConnection(ip, port, int.MaxValue, 1000, pLogin, 1001, new GPFactory(GProtocolFactory.newInstance), "GameConnection");

        // Reports 1 without touching m_ProtocolList; once CONNECTION_COMPLETED arrives,
        // BuildResponseByEvent re-reports the list's real size, e.g. 0 if nothing was sent
        // meanwhile.
        ChangeProtocolCount(1);
    }

    /// <summary>
    /// Returns 0 before OnStartToConnect; otherwise it asks the connection, which stays reachable
    /// after OnCloseConnection because the reference is kept.
    /// </summary>
    public long OnGetServerTimeStamp()
    {
        return m_SocketConnection != null ? m_SocketConnection.getServerTimeStamp() : 0;
    }

    /// <summary>
    /// Follows the same null rule as OnGetServerTimeStamp: 0 until a connection object exists.
    /// </summary>
    public int OnGetOffsetMillisecond()
    {
        return m_SocketConnection != null ? m_SocketConnection.getOffsetMillisecond() : 0;
    }

    /// <summary>
    /// Before OnStartToConnect the request is dropped with no log, no list entry and no count
    /// change.
    /// </summary>
    public void OnSendRequest(LRequest request)
    {
        if (m_SocketConnection != null)
        {
            UnityEngine.Debug.Log("send request " + request.RequestID);
            // The ID is queued before sending so BuildResponse can match the reply by its protocol
            // code; matching works only when RequestID equals the code the reply carries.
            m_ProtocolList.Add(request.RequestID);
            // The request must be a GRequest. For any other LRequest the as-cast gives null and
            // reading SocketRequest throws, after the ID has already been queued.
            m_SocketConnection.Send((request as GRequest).SocketRequest);

            // With one request pending, sending another reports 2.
            ChangeProtocolCount(m_ProtocolList.Count);
        }
    }

    /// <summary>
    /// Clearing the list drops every pending ID, so replies that still arrive find no entry. No
    /// count is reported here, so a listener keeps the last value until the next send or reply.
    /// </summary>
    public void OnCloseConnection()
    {
        if (m_SocketConnection != null)
        {
            UnityEngine.Debug.Log("close connection");
            m_SocketConnection.Shutdown();
            m_ProtocolList.Clear();
        }
    }

    /// <summary>
    /// Returns at most one message per call. Null comes back when there is no connection, when the
    /// polled message is neither a GSocketEvent nor a GSocketResponse (a null message fails both
    /// is-tests), when the reply's code has no case, or when the reply carries an error code.
    /// Callers can't tell these cases apart from the return value.
    /// </summary>
    public LResponse PopResponse()
    {
        if (m_SocketConnection == null)
            return null;

        LResponse response = null;

        // PollMessage is called once per PopResponse, so draining several queued messages takes
        // several calls.
        GSocketMessage message = m_SocketConnection.PollMessage();

        if (message is GSocketEvent)
        {
            response = BuildResponseByEvent((GSocketEvent)message);
        }
        else if (message is GSocketResponse)
        {
            response = BuildResponse((GSocketResponse)message);
        }

        return response;
    }

    /// <summary>
    /// Every event, of any type, is wrapped and returned; only CONNECTION_COMPLETED also re-reports
    /// the pending count.
    /// </summary>
    private LResponse BuildResponseByEvent(GSocketEvent gEvent)
    {
        UnityEngine.Debug.Log("receive event " + gEvent.GetStype());

        // The response type is SocketEventResponse whatever the event, so callers read SocketEvent
        // to branch.
        SocketEventResponse response = new SocketEventResponse();
        response.SocketEvent = gEvent;

        // After connecting, this replaces the placeholder 1 sent by OnStartToConnect with the
        // actual number of pending requests.
        if (gEvent.GetStype() == GSocketEventType.CONNECTION_COMPLETED)
        {
            ChangeProtocolCount(m_ProtocolList.Count);
        }

        return response;
    }

    /// <summary>
    /// Maps the reply's protocol code to a response class, settles the pending list, checks the
    /// result code and attaches the raw reply. The response object is chosen before the result code
    /// is read, so an error reply still removes its pending entry and lowers the count.
    /// </summary>
    private LResponse BuildResponse(GSocketResponse gResponse)
    {
        // The code is a short while m_ProtocolList holds ints; it widens to int for Contains and
        // Remove, so a reply code 1012 matches a pending 1012.
        short pid = gResponse.GetProtocolCode();
        UnityEngine.Debug.Log("receive response " + pid);

        GResponse response = null;

        // Each case only picks the class; the class receives the raw reply at the end, after the
        // error check. A code with no case leaves response null, and the method returns null
        // without touching the list, so a pending entry for such a code stays and keeps the count
        // up.
        switch (pid)
        {
            // Codes 2 to 14 are mapped like any other reply; if nothing with that code was sent,
            // the list has no entry for it and only the count is re-sent.
            case ProtocolID.ROLLING_MESSAGE:
                response = new RollingMessageResponse();
                break;
            case ProtocolID.NEW_FRIEND:
                response = new NewFriendResponse();
                break;
            case ProtocolID.ADD_FRIEND_NOTIFY:
                response = new NotifyAddFriendResponse();
                break;
            case ProtocolID.DELETE_FRIEND_NOTIFY:
                response = new NotifyDeleteFriendResponse();
                break;
            case ProtocolID.NEW_ALBUM:
                response = new NewAlbumResponse();
                break;
            case ProtocolID.NEW_MAIL_NOTIFY:
                response = new NewMailNotifyResponse();
                break;

            case ProtocolID.BATTLE_RESULT:
                response = new BattleResultResponse();
                break;
            case ProtocolID.PLAYER_DATA_UPDATED:
                response = new UpdatePlayerDataResponse();
                break;
            case ProtocolID.ARENA_BATTLE_RESULT:
                response = new ArenaBattleResultResponse();
                break;
            case ProtocolID.GET_CHEAT_BUTTONS:
                response = new GetCheatBtnListResponse();
                break;
            case ProtocolID.RECOMMEND_FRIEND:
                response = new RecommendFriendResponse();
                break;
            case ProtocolID.BUY_IAP:
                response = new BuyIAPResponse();
                break;
            case ProtocolID.GET_GOLD_FINGER_TIMES:
                response = new GetGoldFingerTimesResponse();
                break;
            case ProtocolID.TOURNAMENT_INFO_UPDATE:
                response = new TournamentInfoUpdateResponse();
                break;
            case ProtocolID.TOURNAMENT_RESULT:
                response = new TournamentResultResponse();
                break;
            case ProtocolID.BUY_ENERGY:
                response = new BuyEnergyResponse();
                break;
            // CHARACTER_EVOLVE, CHARACTER_ENCHANT_UP and CHARACTER_SKILL_UP all build
            // CharacterUpdateResponse, so the response type alone doesn't tell them apart; the
            // protocol code on the attached reply still does.
            case ProtocolID.CHARACTER_EVOLVE:
                response = new CharacterUpdateResponse();
                break;
            case ProtocolID.CHARACTER_ENCHANT_UP:
                response = new CharacterUpdateResponse();
                break;
            // CHARACTER_PLUS_UP and CHARACTER_LV_UP share CharacterUpdateWithCharactersResponse
            // instead.
            case ProtocolID.CHARACTER_PLUS_UP:
                response = new CharacterUpdateWithCharactersResponse();
                break;
            case ProtocolID.CHARACTER_SKILL_UP:
                response = new CharacterUpdateResponse();
                break;
            case ProtocolID.CHARACTER_LV_UP:
                response = new CharacterUpdateWithCharactersResponse();
                break;
            // Both summon codes, friendship and gem, build the same SummonCharacterResponse.
            case ProtocolID.FRIENDSHIP_SUMMON_CHARACTER:
                response = new SummonCharacterResponse();
                break;
            case ProtocolID.GEM_SUMMON_CHARACTER:
                response = new SummonCharacterResponse();
                break;
            case ProtocolID.GET_PLAYER_DATA:
                response = new GetPlayerDataResponse();
                break;
            case ProtocolID.LOCK_CHARACTER:
                response = new LockCharacterResponse();
                break;
            case ProtocolID.RETIRE_CHARACTER:
                response = new RetireCharacterResponse();
                break;
            case ProtocolID.SAVE_FORMATION:
                response = new SaveFormationResponse();
                break;
            case ProtocolID.SEND_BATTLE_ORDERS:
                response = new SendOrdersResponse();
                break;
            case ProtocolID.SORT_ITEMS:
                response = new SortItemsResponse();
                break;
            case ProtocolID.START_BATTLE:
                response = new StartBattleResponse();
                break;
            case ProtocolID.WEAR_EQUIPMENT:
                response = new WearEquipmentResponse();
                break;
            case ProtocolID.GET_DAILY_SIGN_IN_INFO:
                response = new GetDailySignInInfoResponse();
                break;
            case ProtocolID.DAILY_SIGN_IN:
                response = new DailySignInResponse();
                break;
            case ProtocolID.GET_SIX_MAN:
                response = new GetSixManResponse();
                break;
            case ProtocolID.START_DAILY_LEVEL:
                response = new StartDailyLevelResponse();
                break;
            case ProtocolID.START_PROP_LEVEL:
                response = new StartPropLevelResponse();
                break;
            case ProtocolID.UNLOCK_PROP_LEVEL:
                response = new UnlockPropLevelResponse();
                break;
            case ProtocolID.START_ACTIVITY_LEVEL:
                response = new StartActivityLevelResponse();
                break;
            case ProtocolID.SELL_ITEM:
                response = new SellItemResponse();
                break;
            case ProtocolID.FORGE:
                response = new ForgeResponse();
                break;
            case ProtocolID.REFRESH_ARENA_ENEMY:
                response = new RefreshArenaEnemyResponse();
                break;
            case ProtocolID.ATTACK_ARENA_ENEMY:
                response = new AttackArenaEnemyResponse();
                break;
            case ProtocolID.BUY_ARENA_COOLING:
                response = new BuyArenaCoolingResponse();
                break;
            case ProtocolID.BUY_ARENA_BATTLE_TIMES:
                response = new BuyArenaBattleTimesResponse();
                break;
            case ProtocolID.GET_ARENA_RANK:
                response = new GetArenaRankResponse();
                break;
            case ProtocolID.ARENA_SHOP_BUY_ITEM:
                response = new ArenaShopBuyItemResponse();
                break;
            case ProtocolID.START_INFINITY_BATTLE:
                response = new StartInfinityBattleResponse();
                break;
            case ProtocolID.UPLOAD_DUNGEON_CHARACTERS:
                response = new UploadDungeonCharactersResponse();
                break;
            case ProtocolID.START_DUNGEON_BATTLE:
                response = new StartDungeonBattleResponse();
                break;
            case ProtocolID.OPEN_DUNGEON_CHEST:
                response = new OpenDungeonChestResponse();
                break;
            case ProtocolID.BUY_DUNGEON_CHEST:
                response = new BuyDungeonChestResponse();
                break;
            case ProtocolID.BUY_DUNGEON_TREVI_GOODS:
                response = new BuyDungeonTreviGoodsResponse();
                break;
            case ProtocolID.GET_DUNGEON_MARKET:
                response = new GetDungeonMarketResponse();
                break;
            case ProtocolID.GET_ARENA_BATTLE_REPORT:
                response = new GetArenaBattleReportResponse();
                break;
            case ProtocolID.ACHIEVEMENT_GET_AWARD:
                response = new AchievementGetAwardResponse();
                break;
            case ProtocolID.DAILY_TASK_GET_AWARD:
                response = new DailyTaskGetAwardResponse();
                break;
            case ProtocolID.EXIT_DUNGEON_CHEST:
                response = new ExitDungeonChestResponse();
                break;
            case ProtocolID.EXIT_DUNGEON_TREVI:
                response = new ExitDungeonTreviResponse();
                break;
            case ProtocolID.GOINTO_DUNGEON_TREVI:
                response = new GoIntoDungeonTreviResponse();
                break;
            case ProtocolID.TAKE_OFF_EQUIPMENT:
                response = new TakeOffEquipmentResponse();
                break;
            case ProtocolID.EQUIPMENT_UPGRADE:
                response = new EquipmentUpgradeResponse();
                break;
            case ProtocolID.GET_ARENA_FORMATION:
                response = new GetArenaEnemyFormationResponse();
                break;
            case ProtocolID.GET_MAILS:
                response = new GetMailsResponse();
                break;
            case ProtocolID.MAIL_AGREE:
                response = new MailAgreeResponse();
                break;
            case ProtocolID.MAIL_DELETE:
                response = new MailDeleteResponse();
                break;
            case ProtocolID.QUICK_GET_MAIL_GIFT:
                response = new QuickGetMailGiftResponse();
                break;
            case ProtocolID.SEND_FRIEND_REQUEST:
                response = new SendFriendResponse();
                break;
            case ProtocolID.FRIENDS_GET:
                response = new FriendsGetResponse();
                break;
            case ProtocolID.FRIEND_DELETE:
                response = new FriendDeleteResponse();
                break;
            case ProtocolID.FRIENDS_SEARCH:
                response = new FriendsSearchResponse();
                break;
            case ProtocolID.FRIENDS_AGREE:
                response = new FriendsAgreeResponse();
                break;
            case ProtocolID.FRIEND_QUICK_REJECT:
                response = new FriendQuickRejectResponse();
                break;
            case ProtocolID.SEND_MAIL:
                response = new SendMailResponse();
                break;
            case ProtocolID.SYSTEM_ANNOUNCEMENT:
                response = new SystemAnnouncementResponse();
                break;
            case ProtocolID.QUICK_CLEAR:
                response = new QuickClearResponse();
                break;
            case ProtocolID.GET_ITEM_MARKET:
                response = new GetItemMarketResponse();
                break;
            case ProtocolID.UPDATE_ITEM_MARKET:
                response = new UpdateItemMarketResponse();
                break;
            case ProtocolID.BUY_ITEM_MARKET:
                response = new BuyItemMarketResponse();
                break;
            case ProtocolID.CHECK_BATTLE_VALID:
                response = new CheckBattleValidResponse();
                break;
            case ProtocolID.BUY_INFINITY_KEY:
                response = new BuyInfinityKeyResponse();
                break;
            case ProtocolID.BUY_DUNGEON_MARKET_GOODS:
                response = new BuyDungeonMarketGoodsResponse();
                break;
            case ProtocolID.REFRESH_DUNGEON_MARKET:
                response = new RefreshDungeonMarketResponse();
                break;
            case ProtocolID.SET_TUTORIAL:
                response = new SetTutorialResponse();
                break;
            case ProtocolID.SET_PLAYER_NAME:
                response = new SetPlayerNameCommandResponse();
                break;
            case ProtocolID.FIRST_CHARACTER:
                response = new FirstCharacterResponse();
                break;
            // SEND_CHEAT_REQUEST is 1111, inside the 1100 range, although ProtocolID declares it
            // among the 2000-plus codes.
            case ProtocolID.SEND_CHEAT_REQUEST:
                response = new SendCheatResponse();
                break;
            case ProtocolID.REFRESH_ARENAMARKET:
                response = new RefreshArenaMarketResponse();
                break;
            case ProtocolID.GET_ARENAMARKET:
                response = new GetArenaMarketResponse();
                break;
            case ProtocolID.USE_ITEM:
                response = new UseItemResponse();
                break;
            case ProtocolID.GET_TARGET_CHARACTER:
                response = new GetTargetCharacterResponse();
                break;
            case ProtocolID.MAIL_ITEM_INFO:
                response = new MailItemInfoResponse();
                break;
            case ProtocolID.ARENA_REWARD:
                response = new ArenaRewardResponse();
                break;
            case ProtocolID.BUY_CHARACTER_GRID:
                response = new BuyCharacterGridResponse();
                break;
            case ProtocolID.BUY_ITEM_GRID:
                response = new BuyItemGridResponse();
                break;
            case ProtocolID.GOLD_EXCHANGE:
                response = new GoldExchangeResponse();
                break;
            case ProtocolID.GET_IAP_GIFTS_INFO:
                response = new GetIAPGiftsInfoResponse();
                break;
            case ProtocolID.START_MAINCHARACTER_BATTLE:
                response = new StartMainCharacterBattleResponse();
                break;
            case ProtocolID.BEGIN_CHALLENGE:
                response = new BeginChallengeResponse();
                break;
            case ProtocolID.END_CHALLENGE:
                response = new EndChallengeResponse();
                break;
            case ProtocolID.REFRESH_CHALLENGE_DATA:
                response = new RefreshChallengeDataResponse();
                break;
            // Class names don't always follow the constant: FIEND_LEVEL builds
            // StartInFiendBattleResponse and BUY_COLLECTION_MARKET builds
            // CollectionShopBuyItemResponse, so trace a reply by its constant, not by its class
            // name.
            case ProtocolID.FIEND_LEVEL:
                response = new StartInFiendBattleResponse ();
                break;
            case ProtocolID.FIEND_MARKET:
                response = new FiendMarketResponse ();
                break;
            case ProtocolID.SEVEN_DAY_GET_AWARD:
                response = new SevenDayGetAwardResponse();
                break;
            case ProtocolID.START_TASK_GET_AWARD:
                response = new StartTaskGetAwardResponse ();
                break;
            case ProtocolID.GET_TOURNAMENT_RANK:
                response = new GetTournamentRankResponse ();
                break;
            case ProtocolID.GET_TOURNAMENT_RIVAL:
                response = new GetTournamentRivalResponse ();
                break;
            case ProtocolID.GET_FRIEND_TOURNAMENT_RANK:
                response = new GetFriendTournamentRankResponse();
                break;
            case ProtocolID.BUY_TOURNAMENT_TIMES:
                response = new BuyTournamentBattleTimesResponse ();
                break;
            case ProtocolID.GET_TOURNAMENT_WEEK_REWARD:
                response = new TournamentWeekRewardResponse ();
                break;
            case ProtocolID.GET_TOURNAMENT_DATA:
                response = new GetTournamentDataResponse();
                break;
            case ProtocolID.GET_GACHA:
                response = new GetGachaResponse ();
                break;
            case ProtocolID.BUY_GACHA:
                response = new BuyGachaResponse ();
                break;
            case ProtocolID.BANNER:
                response = new BannerResponse ();
                break;
            case ProtocolID.RESET_DATA:
                response = new DataResetResponse ();
                break;
            case ProtocolID.WEEKLY_TASK_GET_AWARD:
                response = new WeeklyTaskGetAwardResponse ();
                break;
			case ProtocolID.TRY_REFRESH_DAILY_TASKS:
				response = new TryRefreshDailyTasksResponse ();
				break;
            case ProtocolID.SET_VOLUNTEER:
                response = new SetVolunteerResponse();
                break;
            case ProtocolID.PUSH_SETTING:
                response = new PushSettingResponse();
                break;
            case ProtocolID.ENERGY_SHOP_BUY_ITEM:
                response = new EnergyShopBuyItemResponse();
                break;
            case ProtocolID.EVENT_SHOP_BUY_ITEM:
                response = new EventShopBuyItemResponse();
                break;
            case ProtocolID.DUNGEON_EVENT_SHOP_BUY_ITEM:
                response = new DungeonEventShopBuyItemResponse();
                break;
            case ProtocolID.GET_EVENT_MARKET:
                response = new GetEventMarketResponse();
                break;
            case ProtocolID.GET_ENERGY_MARKET:
                response = new GetEnergyMarketResponse();
                break;
            case ProtocolID.UPLOAD_DUNGEON_ACTIVITY_CHARACTERS:
                response = new UploadDungeonActivityCharactersResponse();
                break;
            case ProtocolID.START_DUNGEON_ACTIVITY_BATTLE:
                response = new StartDungeonBattleActivityResponse();
                break;
            case ProtocolID.PROP_LOCK_DAILY_LEVEL:
                response = new PropLockDailyLevelResponse();
                break;
            case ProtocolID.EXIT_DUNGEON_EVENT_CHEST:
                response = new ExitDungeonActivityChestResponse();
                break;
            case ProtocolID.EXIT_DUNGEON_EVENT_TREVI:
                response = new ExitDungeonActivityTreviResponse();
                break;
            case ProtocolID.ENTER_DUNGEON_EVENT_TREVI:
                response = new EnterDungeonActivityTreviResponse();
                break;
            case ProtocolID.BUY_DUNGEON_EVENT_TREVI_ITEM:
                response = new BuyDungeonActivityTreviGoodsResponse();
                break;
            case ProtocolID.CLEAR_DUNGEON_FORMATION:
                response = new ClearDungeonFormationResponse();
                break;
            case ProtocolID.RESET_DUNGEON_ACTIVITY:
                response = new ResetDungeonActivityResponse();
                break;
            case ProtocolID.TOURNAMENT_FIRST_REWARD:
                response = new ReceiveTournamentFirstRewardResponse();
                break;
            case ProtocolID.GET_CUMULATIVE_COST_REWARD:
                response = new CumulativeCostRewardResponse();
                break;
            case ProtocolID.GET_CUMULATIVE_PURCHASE_REWARD:
                response = new CumulativePurchaseRewardResponse();
                break;
            case ProtocolID.GET_LEVEL_REWARD:
                response = new GetLevelRewardResponse();
                break;
            case ProtocolID.GET_COLLECTION_MARKET:
                response = new GetCollectionMarketResponse();
                break;
            case ProtocolID.BUY_COLLECTION_MARKET:
                response = new CollectionShopBuyItemResponse();
                break;
            case ProtocolID.GET_COLLECTION_ALLCOMMAND:
                response = new GetCollectionAllResponse();
                break;
            case ProtocolID.GET_COLLECTION_ALLREWARD_COMMAND:
                response = new GetCollectionAllRewardResponse();
                break;
            case ProtocolID.GET_COLLECTION_PERSONALREWARD_COMMAND:
                response = new GetCollectionPersonalRewardResponse();
                break;
            case ProtocolID.GET_COLLECTION_SELF_RANKLIST:
                response = new GetCollectionSelfRankResponse();
                break;
            // This is the last case. A new protocol needs a case here as well as a constant in
            // ProtocolID, or its replies come back as null and its pending entry is never removed.
            case ProtocolID.GET_COLLECTION_TOP_RANKLIST:
                response = new GetCollectionTopRankResponse();
                break;
        }


        // Only replies with a case reach the pending list and the count.
        if (response != null)
        {
            // Remove drops only the first matching entry, so one reply settles one of several
            // identical pending requests: two pending 1012 entries become one. A reply with no
            // pending entry, such as one never sent through OnSendRequest, leaves the list as it
            // is.
            if (m_ProtocolList.Contains(pid))
            {
                m_ProtocolList.Remove(pid);
            }

            // Reported even when nothing was removed, so listeners get a call for every mapped
            // reply.
            ChangeProtocolCount(m_ProtocolList.Count);

            // The first int of every mapped reply is read as the result code; 0 or below counts as
            // success.
            int responseCode = gResponse.GetInt(0);
            if (responseCode > 0)
            {
                // A code of 3, for example, goes to the handler as 3. With no handler set, the
                // error is dropped silently; either way the caller gets null and the response
                // never receives its SocketResponse.
                if (onProtocolError != null)
                    onProtocolError(responseCode);

                return null;
            }

            // Attached only after the code check, so any response this method returns carries its
            // raw reply.
            response.SocketResponse = gResponse;
            return response;
        }

        return null;
    }

    /// <summary>
    /// The one place that raises onProtocolCountChange, with a guard for no subscriber; an
    /// exception from a handler propagates into whichever method called this.
    /// </summary>
    private void ChangeProtocolCount(int count)
    {
        if (onProtocolCountChange != null)
            onProtocolCountChange(count);
    }
}
