/*
 * A dialog for the arena, with a rule panel and a reward panel chosen by SetType, which also sets
 * the title. Start fills eleven localized rule lines and, when the reward panel is in use, hooks
 * the three reward toggles. Turning on the first toggle then leads to RefreshItem. RefreshItem
 * reads the tier list from SetArenaRankAndBattlePoint, the tournament from SetArenaReward and the
 * rank from SetSelfRank, so the owner must call all three, and SetType, before Start. Claim
 * buttons report a tier's table id through GetRewardRequest.
 */
using UnityEngine;
using Libra.Unity.UI;
using Libra.Unity;
using UnityEngine.Events;
using UnityEngine.UI;
using g.txt;
using System;
using legend;
using System.Collections.Generic;
using legend.ConstantEnum;
using com.tellaren.legend.net.protocol;
using legend.battle.logic;
using Libra;
using static g.txt.TXTFactory;

public class UIArenaRule : BaseUGUI
{
    //Client Fields
    [SerializeField]
    private Button escBtn;
    [SerializeField]
    private Button confirmBtn;

    public Transform ruleItemParents;

    public GameObject rulePanleObj;
    public GameObject ruleItemTempelate;

    public GameObject rewardParent;
    public Text rankText;
    public Text battlePointText;

    public GameObject rewardPanleObj;
    public Text titleText;

    public Toggle firstRewardToggle;
    public Toggle weekRewardToggle;
    public Toggle seasonRewardToggle;

    public GameObject selfRankObj;
    private PTournamentRank selfPTR;
    private PTournament selfPT;

    public Image frameBgImg;

    private bool _isRule = false;

    [SerializeField]
    private ComIconLayoutGroup m_Layout;

    public int ruleNum = 7;
    private List<GameObject> itemList = new List<GameObject>();
    /// <summary>
    /// Tournament tier rows used for the reward list, filled by SetArenaRankAndBattlePoint.
    /// </summary>
    private List<TXTtournament> tableList = new List<TXTtournament>();

    // Client Properties
    public UnityAction onEsc { set { escBtn.onClick.AddListener(value); } }
    public UnityAction onConfirm { set { confirmBtn.onClick.AddListener(value); } }

    // Client Functions
    void Start()
    {
        if (!_isRule)
            ToggleInit();
        SetRule();
    }

    public delegate void OnGetRewardRequest(int tableID);

    /// <summary>
    /// Set by the owner; reward rows call it with the table id to claim.
    /// </summary>
    public OnGetRewardRequest GetRewardRequest;

    /// <summary>
    /// Sets the area rank and battle point.
    /// </summary>
    /// <param name="rank">Rank.</param>
    /// <param name="battlePoint">Battle point.</param>
    public void SetArenaRankAndBattlePoint(int rank,int battlePoint)
    {
        rankText.text = rank + string.Empty;
        battlePointText.text = battlePoint + string.Empty;

        // tableList is not cleared here, so each call adds the tables again. The first collected
        // row is dropped and the order reversed before the rows are listed.
        Dictionary<int, TXTtournament> dic = TournamentReader.GetInstance().TableDic;
        foreach (TXTtournament table in dic.Values)
        {
            tableList.Add(table);
        }
        tableList.RemoveAt(0);
        tableList.Reverse();

    }

    /// <summary>
    /// Must run before Start, since _isRule then decides whether the reward toggles get hooked.
    /// </summary>
    public void SetType(bool isRule)
    {
        _isRule = isRule;
        if (isRule)
        {
            titleText.text = LocalizationManager.GetInstance().GetString("${UI_ARE_14}");
            rulePanleObj.SetActive(true);
            rewardPanleObj.SetActive(false);
        }
        else
        {
            titleText.text = LocalizationManager.GetInstance().GetString("${UI_ARE_16}");
            rewardPanleObj.SetActive(true);
            rulePanleObj.SetActive(false);
        }
    }

    private void ToggleInit()
    {
        firstRewardToggle.onValueChanged.AddListener(HandleTglFirstReward);
        weekRewardToggle.onValueChanged.AddListener(HandleTglWeekReward);
        seasonRewardToggle.onValueChanged.AddListener(HandleTglSeasonReward);
        // Setting isOn raises onValueChanged only if the toggle was off, which then builds the
        // first-reward list.
        firstRewardToggle.isOn = true;
    }

    void Update()
    {
    }

    /// <summary>
    /// Type 1 (first reward) hides the player's own rank row; types 2 (week) and 3 (season) show
    /// it.
    /// </summary>
    void HandleTglFirstReward(bool isOn)
    {
        if (isOn)
        {
            RefreshItem(1);
            HideSelfRankObj();
        }
    }

    void HandleTglWeekReward(bool isOn)
    {
        if (isOn)
        {
            RefreshItem(2);
            ShowSelfRankObj();
        }
    }

    void HandleTglSeasonReward(bool isOn)
    {
        if (isOn)
        {
            RefreshItem(3);
            ShowSelfRankObj();
        }
    }

    private void SetRule()
    {
        List<string[]> ruleList = new List<string[]>();
        // Keys run from LOC_ARENA_RULE_1 to LOC_ARENA_RULE_11, and each line goes in as a
        // one-element array for the layout.
        for (int i = 0; i < 11; i++)
        {
            string[] tempString = new string[1];
            tempString[0] = LocalizationManager.GetInstance().GetString("${LOC_ARENA_RULE_" + (i + 1) + "}");
            ruleList.Add(tempString);
        }

        ruleItemParents.GetComponent<ArenaRuleLayout>().SetChildren(ruleList);
    }

    /// <summary>
    /// Sets the arena reward.
    /// 
    /// Client use PTournament.HighestRewardId to generate reward list.
    /// </summary>
    /// <param name="pt">Pt.</param>
    public void SetArenaReward(PTournament pt)
    {
        // Kept for RefreshItem, which builds each later list from this tournament's
        // HighestRewardId.
        selfPT = pt;
        List<Libra.Unity.UI.IconView> list = LegendTournamentRewardIcon.Create(tableList, pt.HighestRewardId,1);
        m_Layout.SetIconData(list);
        m_Layout.Build(true, false);
    }

    public void RefreshItem(int rewardType)
    {
        // The tiers up to the highest reached can be claimed; a row's claim button asks for its tier's first reward.
        List<Libra.Unity.UI.IconView> list = LegendTournamentRewardIcon.Create(tableList, selfPT.HighestRewardId, rewardType);
        foreach (LegendTournamentRewardIcon icon in list)
        {
            // The lambda reads GetRewardRequest at click time, so a handler assigned after the
            // list is built still receives the click.
            icon.ReceiveBtnClickEvent = tableId => GetRewardRequest(tableId);
        }
        m_Layout.SetIconData(list);
        m_Layout.Build(true, false);
        // Refreshes the own-rank row for the tier found from the stored score and rank, shown
        // under the chosen reward type.
        selfRankObj.GetComponent<ComArenaReward>().RefreshSelf(TournamentReader.GetInstance().GetTable(GameData.GetInstance().GetTournamentTableId(selfPTR.score, selfPTR.rank)), rewardType);

    }


    /// <summary>
    /// Sets the self rank.
    /// </summary>
    /// <param name="ptr">Ptr.</param>
    public void SetSelfRank(PTournamentRank ptr)
    {
        // Fills the own-rank row as type 1 and keeps it hidden until the week or season toggle
        // shows it.
        selfPTR = ptr;

        
        TXTtournament table = TournamentReader.GetInstance().GetTable(GameData.GetInstance().GetTournamentTableId(ptr.score, ptr.rank));
        selfRankObj.GetComponent<ComArenaReward>().SetSelf(table, ptr, 1);
        selfRankObj.SetActive(false);
    }

    public void ShowSelfRankObj()
    {
        // Shrinks the frame from 502 to 385 in height and the list area from 486 to 370, leaving
        // room for the own-rank row; HideSelfRankObj restores these sizes.
        frameBgImg.GetComponent<RectTransform>().sizeDelta = new Vector2(725, 385);
        rewardParent.transform.parent.parent.GetComponent<RectTransform>().sizeDelta = new Vector2(722, 370);

        selfRankObj.SetActive(true);
    }

    public void HideSelfRankObj()
    {
        frameBgImg.GetComponent<RectTransform>().sizeDelta = new Vector2(725, 502);
        rewardParent.transform.parent.parent.GetComponent<RectTransform>().sizeDelta = new Vector2(722, 486);

        selfRankObj.SetActive(false);

    }

}
