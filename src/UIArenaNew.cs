/*
 * Drives the arena main screen: player tier and record, remaining battle tickets, a season
 * countdown, a portrait, and two ranking lists switched by toggles. Every button forwards to
 * mController, which must be assigned through SetController before any click or any call to
 * ShowTournamentRank. RefreshUI reads the controller's pTournament and selfRank and writes
 * arenaBattleTimes back to it. Update redraws the countdown and arena points every frame, while
 * the rest refreshes only when ShowTournamentRank or ShowFriendTournamentRank brings new list
 * data. Buying extra tickets passes a price check and a confirmation dialog here before the
 * purchase goes through mController.
 */
using UnityEngine;
using System.Collections;
using Libra.Unity.UI;
using static g.txt.TXTFactory;
using g.formula;
using legend.battle.logic;
using com.tellaren.legend.net.protocol;
using System.Collections.Generic;
using UnityEngine.UI;

public class UIArenaNew : BaseUGUI {

    [SerializeField]
    private GameObject m_glow;
    [SerializeField]
    private GameObject m_glow_max;
    [SerializeField]
    private GameObject m_2DSprite;
    
    [SerializeField]
    private UnityEngine.UI.Button escBtn;
    [SerializeField]
    private UnityEngine.UI.Button rewardBtn;
    [SerializeField]
    private UnityEngine.UI.Button shopBtn;
    [SerializeField]
    private UnityEngine.UI.Button repBtn;
    [SerializeField]
    private UnityEngine.UI.Button ruleBtn;
    [SerializeField]
    private UnityEngine.UI.Button startBattleBtn;
    [SerializeField]
    private GameObject[] formationItem;
    [SerializeField]
    private UnityEngine.UI.Text gemTxt;
    [SerializeField]
    private UnityEngine.UI.Text pointTxt;
    [SerializeField]
    private UnityEngine.UI.Text arenaTimes;
    [SerializeField]
    private UnityEngine.UI.Button buyBtn;
    [SerializeField]
    private UnityEngine.UI.Text AneraCDMin;
    [SerializeField]
    private UnityEngine.UI.Text AneraCDSec;
    [SerializeField]
    private UnityEngine.UI.Text playerName;
    [SerializeField]
    private GameObject panelUI;
    [SerializeField]
    private UnityEngine.UI.Image seasonProgressImg;
    [SerializeField]
    private UnityEngine.UI.Text seasonProgressTxt;
    [SerializeField]
    private ComCharacter3D comCharacter3D;
    [SerializeField]
    private UnityEngine.UI.Text winningStreakTxt;
    [SerializeField]
    private UnityEngine.UI.Text seasonBattleRecordTxt;
    [SerializeField]
    private UnityEngine.UI.Text totalBattleRecordTxt;
    [SerializeField]
    private ComIconLayoutGroup m_Layout;
    [SerializeField]
    private ComIconLayoutGroup m_LayoutFriend;
    [SerializeField]
    private UnityEngine.UI.Text surplusTxt;

    public UnityEngine.UI.Toggle rankToggle;
    public UnityEngine.UI.Toggle friendToggle;

    [SerializeField]
    private UnityEngine.UI.Text rankScoreText;
    [SerializeField]
    private UnityEngine.UI.Text rankNameText;

    public UIArenaNewController mController;

    private bool isFirstSetInfo = true;
    private bool isModify;
    private int oldSiblingIndex;
    private int dragIndex;
    private Vector2 oldAnchorPostion;
    private float scaleValue;
    private int renderSort;
    private int clickRivalIndex = -1;

    public int selfRank;

    public delegate void NoParamFunc();
    public delegate bool IsGridIsNull(int i);
    public delegate void OneParamFunc(int i);
    public NoParamFunc showLeaderSelectTips = null;
    public IsGridIsNull isGridIsNull;

    public void SetController(UIArenaNewController controller)
    {
        mController = controller;
    }
    void Start()
    {
        ToggleInit();

        AddBtnDelegateEvent(ruleBtn.gameObject, OnHandleBtnRule);
        AddBtnDelegateEvent(buyBtn.gameObject, OnBuyAnreraTimes);
        AddBtnDelegateEvent(escBtn.gameObject, OnHandleBtnEsc);
        AddBtnDelegateEvent(shopBtn.gameObject, OnHandleShopBtn);
        AddBtnDelegateEvent(repBtn.gameObject, onHandleBtnRep);
        AddBtnDelegateEvent(startBattleBtn.gameObject, OnStartBattleBtn);
        AddBtnDelegateEvent(rewardBtn.gameObject, OnHandleBtnReward);

        isFirstSetInfo = true;
        isModify = false;

        float scaleX;
        float scaleY;
        // The smaller of the screen's width and height ratios to the root CanvasScaler's reference
        // resolution, the same scale the defence formation panel uses for drags.
        scaleX = Screen.width / transform.root.GetComponent<CanvasScaler>().referenceResolution.x;
        scaleY = Screen.height / transform.root.GetComponent<CanvasScaler>().referenceResolution.y;
        scaleValue = scaleX < scaleY ? scaleX : scaleY;
        // Setting isOn in ToggleInit only fires onValueChanged when the value actually changes, so
        // the rank layout is also shown directly here.
        HandleTglRank(true);

    }
    // Update is called once per frame
    void Update()
    {
        // The countdown is redrawn every frame. On the last day GetSurplusDay returns 0, and
        // GetSeason then shows the remaining hours and minutes.
        if (GetSurplusDay() >= 0)
        {
            GetSeason();
        }
        pointTxt.text = string.Empty + GameData.GetInstance().Player.arenaScore;

    }

    private void GetSeason()
    {
        // 赛季总时间
        int MaxSeasonDay = 28;

        // 获取当前网络时间
        System.DateTime ntime = GameData.GetInstance().GetFirstSeasonTime();
        // Whole days since the first season start, taken modulo the 28-day season, give the days
        // left. For example, 10 days elapsed leaves 27 - 10 = 17 days and a bar fill of 1 - 17/28,
        // about 0.39.
        long td = TimeUtil.GetNetworkTime().Ticks - ntime.Ticks;
        System.TimeSpan t = new System.TimeSpan(td);

        // 赛季剩余天数
        int a = MaxSeasonDay - 1 - t.Days % MaxSeasonDay;
        int hour;
        int minutes;

        if (a > 0)
        {
            seasonProgressTxt.text = LocalizationManager.GetInstance().GetString("${UI_ARE_28}", a);

            // 当前赛季进度
            seasonProgressImg.fillAmount = 1 - (a / (float)MaxSeasonDay);
        }
        else
        {
            // On the last day the bar is held at 27/28, the fill it had with one day left, and the
            // text switches to the hours and minutes left.
            seasonProgressImg.fillAmount = 0.96428573f;
            // Time already spent in the day becomes time left. At 13:20 elapsed this gives 23 - 13
            // = 10 hours and 60 - 20 = 40 minutes; exactly at midnight it shows 24 hours and 1
            // minute.
            if (t.Minutes == 0)
            {
                hour = 24 - t.Hours;
            }
            else
            {
                hour = 23 - t.Hours;
            }

            if (t.Hours == 0 && t.Minutes == 0)
            {
                minutes = 1;
            }
            else
            {
                minutes = 60 - t.Minutes;
            }
            seasonProgressTxt.text = LocalizationManager.GetInstance().GetString("${UI_ARE_29}", hour, minutes);
        }
    }

    private int GetSurplusDay()
    {
        //赛季时间
        int MaxSeasonDay = 28;

        //读取的时间
        System.DateTime ntime = TimeUtil.GetNetworkTime();

        // Same day count as GetSeason, returned so Update can test it. For a start time in the
        // past it runs from 27 on a season's first day down to 0 on its last.
        long td = ntime.Ticks - GameData.GetInstance().GetFirstSeasonTime().Ticks;
        System.TimeSpan t = new System.TimeSpan(td);

        //剩余时间
        return MaxSeasonDay - 1 - t.Days % MaxSeasonDay;
    }

    public void ShowTournamentRank(int _selfRank, List<PTournamentRank> ptrList)
    {
        selfRank = _selfRank;
        // The list is built first, and RefreshUI then reads the tournament data mController
        // already holds.
        SetTournamentRank(ptrList);
        RefreshUI(mController.pTournament);
    }

    public void ShowFriendTournamentRank(List<PTournamentRank> ptrList)
    {
        SetFriendTournamentRank(ptrList);
    }

    public void RefreshUI(PTournament tournament)
    {
        gemTxt.text = string.Empty+GameData.GetInstance().gem;
        pointTxt.text = string.Empty + GameData.GetInstance().Player.arenaScore;

        rankScoreText.text = string.Empty + tournament.score;
        // The tier row is chosen from both the score and the controller's rank. Its group and id
        // pick the colours below: the score text's colour comes through GameData, and the tier
        // name's colour through this class's GetTournamentColor.
        TXTtournament tx = TournamentReader.GetInstance().GetTable(GameData.GetInstance().GetTournamentTableId(tournament.score, mController.selfRank));

        rankScoreText.color = GameData.GetInstance().GetTournamentColor(tx);

        rankNameText.text = LocalizationManager.GetInstance().GetString(tx.name);
        
        rankNameText.color = GetTournamentColor(tx);

        playerName.text = "  <color=#ffffff>" + GameData.GetInstance().Player.name + "</color>";

        winningStreakTxt.text = tournament.weeklyWinStreak + string.Empty;
        totalBattleRecordTxt.text = LocalizationManager.GetInstance().GetString("${UI_ARE_30}", tournament.totalVictoryNum, tournament.totalDefeatNum);
        seasonBattleRecordTxt.text = LocalizationManager.GetInstance().GetString("${UI_ARE_30}", tournament.seasonVictoryNum, tournament.seasonDefeatNum);

        // With fight data, the ticket count comes from TicketsRecover; without it, from the
        // max-times formula run with no inputs. Either way the value is also handed to the
        // controller.
        if (null != GameData.GetInstance().Player.playerFight)
        {
            int num = TicketsRecover.GetTournamentTimes();
            arenaTimes.text = string.Empty + num;
            mController.arenaBattleTimes = num;
            
        }
        else
        {
            arenaTimes.text = string.Empty +GFormula.runFormula(ConstantData.Frm_ArenaMaxTimes, new double[] { });
             mController.arenaBattleTimes  =(int)GFormula.runFormula(ConstantData.Frm_ArenaMaxTimes, new double[] { });
        }

        PCharacter charac = new PCharacter();
        charac.characterId = GameData.GetInstance().Player.arenaPortrait;
        Debug.Log(charac.characterId);
        // An unset portrait id of 0 falls back to character id 4.
        if (charac.characterId == 0)
        {
            charac.characterId = 4;
        }
        charac.lv = GameData.GetInstance().Player.lv;
        CharacterData tempCharData = new CharacterData(charac, CharacterOwnership.Self, null);
        StartCoroutine(SetCharacter3D(tempCharData));
    }

    IEnumerator SetCharacter3D(CharacterData tempCharData)
    {
        // Resumes on the next frame, sets the portrait under m_2DSprite, then unloads unused
        // assets and forces a full garbage collection.
        yield return null;
        comCharacter3D.Set2D(tempCharData, m_2DSprite.transform);
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    public void SetLeaderSelectTipsActive(int[] formationID)
    {
        // Marks the first six formation items, showing leaderSelectFrame only for nonzero ids;
        // frames already on are never switched off here, and formationID needs at least six
        // entries.
        for (int i = 0; i < 6; i++)
        {
            Debug.LogError("i:" + i + " formationID:" + formationID[i]);
            if (formationID[i] != 0)
            {
                formationItem[i].transform.FindChild("leaderSelectFrame").gameObject.SetActive(true);
            }
        }
    }

    private PCharacter GetRivalCharacterById(int id, List<PCharacter> chars)
    {
        // Linear search that returns the first character whose id matches, or null when none does.
        PCharacter rivalCharacter = null;
        for (int i = 0; i < chars.Count; i++)
        {
            if (chars[i].id == id)
            {
                rivalCharacter = chars[i];
                break;
            }
        }

        return rivalCharacter;
    }

    public void OnHandleBtnRule(GameObject btn)
    {
        mController.ShowRule();
    }
    //太阳锦标赛奖励
    public void OnHandleBtnReward(GameObject btn)
    {
        mController.ShowReward();
    }

    public void OnHandleBtnFormation(GameObject btn)
    {
        mController.ShowDefenceFormation();
    }

    public void OnHandleBtnEsc(GameObject btn)
    {
        mController.EscArena();
    }

    public void OnHandleBtnRank(GameObject btn)
    {
        mController.OpenArenaRankPanel();
    }
    public void OnHandleShopBtn(GameObject btn)
    {
        mController.OpenArenaShop();
    }

    public void onHandleBtnRep(GameObject btn)
    {
        mController.OpenArenaReportPanel();
    }

    private void ToggleInit()
    {
        rankToggle.onValueChanged.AddListener(HandleTglRank);
        friendToggle.onValueChanged.AddListener(HandleTglFriend);
        rankToggle.isOn = true;
    }

    private void HandleTglRank(bool isOn)
    {
        // Only the on event switches layouts; the off event of the toggle being left is ignored.
        if (isOn)
        {
            m_Layout.gameObject.SetActive(true);
            m_LayoutFriend.gameObject.SetActive(false);
        }
    }

    private void HandleTglFriend(bool isOn)
    {
        if (isOn)
        {
            m_Layout.gameObject.SetActive(false);
            m_LayoutFriend.gameObject.SetActive(true);
        }
    }

    private void OnBuyAnreraTimes(GameObject btn)
    {
        if (null == GameData.GetInstance().Player.playerFight)
        {
            return;
        }
        // The buy count must be below the max-buy formula result, and the price formula receives
        // the number of the next purchase, so after two buys it runs with 3. The price is cast to
        // int only for the dialog text; the gem comparison uses the raw result.
        if (GameData.GetInstance().Player.playerFight.tournamentBuyCount < GFormula.runFormula(ConstantData.Frm_TournamentMaxBuyTimes, new double[] { }))
        { 
                if (GameData.GetInstance().gem >= GFormula.runFormula(ConstantData.Frm_TournamentBuyPrice, new double[] { GameData.GetInstance().Player.playerFight.tournamentBuyCount + 1 }))
                {
                    string str = LocalizationManager.GetInstance().GetString("${UI_ARE_17}", (int)GFormula.runFormula(ConstantData.Frm_TournamentBuyPrice, new double[] { GameData.GetInstance().Player.playerFight.tournamentBuyCount + 1 }));
                    LegendRoot.GetInstance().PopUserDefinedDialog(new LogicRefreshArenaRivalDialog(str), OnBuyArenaTimesDialogClick, -1);
                }
                else
                {
                    LegendRoot.GetInstance().PopConfirmDialog(LocalizationManager.GetInstance().GetString("${UI_WARNING_5}"), null, -1, string.Empty);
                }
        }
        else
        {
                LegendRoot.GetInstance().PopConfirmDialog(LocalizationManager.GetInstance().GetString("${UI_WARNING_15}"), null, -1, string.Empty);
        }
    }

    private void OnBuyArenaTimesDialogClick(Libra.AlertDialog alertDialog, byte whichButton, int dialogId)
    {
        // The dialog closes on every button, and only button 1 asks the controller to buy.
        alertDialog.Cancel();
        if (whichButton == 1)
        {
            Debug.Log("bingo");
            mController.BuyArenaBattleTimes();
        }
    }
    private void OnStartBattleBtn(GameObject btn)
    {
        mController.ShowChooseArmyUI();
    }

    public void SetCharacter(CharacterData charData)
    {
        comCharacter3D.Set3D(charData);
    }

    private void SetTournamentRank(List<PTournamentRank> ptrList)
    {
        // A select handler and icon list are created on every call, then set on m_Layout and
        // rebuilt.
        ComSelectTournamentRank select = ComSelect.Build<ComSelectTournamentRank>(m_Layout.gameObject);
        m_Layout.SetSelectHandler(select);
        List<IconView> itemIconDatas = new List<IconView>();
        itemIconDatas = LegendTournamentRankIcon.Create(ptrList);

        m_Layout.SetIconData(itemIconDatas);
        m_Layout.Build();
    }
    private void SetFriendTournamentRank(List<PTournamentRank> ptrList)
    {
        ComSelectTournamentRank select = ComSelect.Build<ComSelectTournamentRank>(m_Layout.gameObject);
        m_LayoutFriend.SetSelectHandler(select);
        List<IconView> itemIconDatas = new List<IconView>();
        // Fills m_LayoutFriend with friend rank icons in the same way as SetTournamentRank.
        itemIconDatas = LegendTournamentRankFriendIcon.Create(ptrList);

        m_LayoutFriend.SetIconData(itemIconDatas);
        m_LayoutFriend.Build();
    }

    public Color GetTournamentColor(TXTtournament table)
    {
        // Colours are written as 0-255 channel values divided by 255. Groups 1 and 2 share one
        // colour, and groups 3 to 8 each have their own. Any other group is coloured by table id,
        // with ids 26 and 27 special-cased and every other id falling to light purple.
        switch (table.group)
        {
            case 1:
            case 2:
                return new Color(192/255f,211/255f,167/255f);
            case 3:
                return new Color(144/255f,226/255f,163/255f);
            case 4:
                return new Color(161/255f, 241/255f, 90/255f);
            case 5:
                    return new Color(201/255f, 255/255f, 71/255f);
            case 6:
                return new Color(28/255f, 227/255f, 210/255f);
            case 7:
                return new Color(51/255f, 219/255f, 1f);
            case 8:
                return new Color(107/255f, 177/255f, 1f);
            default:
                if (table.id == 26)
                {
                    return new Color(1,120/255f,120/255f);
                }
                if (table.id == 27)
                {
                    return new Color(254/255f, 183/255f, 54/255f);
                }
                return new Color(195/255f, 163/255f, 1f);
        }
    }

    public void Hide3DCharacter ()
    {
    }
    public void Show3DCharacter ()
    {
    }
}
