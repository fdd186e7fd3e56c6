/*
 * Ranking view with three toggles. InitRankList stores the ranking, sets the player's own icon and
 * builds one icon per entry through LegendCollectionRankIcon into m_Layout. The all-rank toggle
 * switches built icons to their score panels, or builds them if there are none. The self-mid and
 * reward toggles switch them to reward panels. GetRankColor picks a colour from a table row's
 * rank_min.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Libra.Unity.UI;
using g.txt;
using Libra.Unity;
using g;
using com.tellaren.legend.net.protocol;

public class UICollectionRank : BaseUGUI
{
    [SerializeField]
    private Button escBtn;
    public Toggle allRankToggle;
    public Toggle selfMidToggle;
    public Toggle rewardToggle;
    public Image selfRankImg;
    [SerializeField]
    private ComIconLayoutGroup m_Layout;
    [SerializeField]
    private ComIconLayoutGroup m_Layout_SelfMid;
    [SerializeField]
    private ComCollectionRankIcon m_SelfIcon;


    /// <summary>
    /// Latest list from InitRankList, empty until then.
    /// </summary>
    private List<PRank> pRankTopList = new List<PRank>();
    /// <summary>
    /// Views from the last RefreshUI call; the toggles reach the built icons through these.
    /// </summary>
    private List<IconView> rankIconView = new List<IconView>();

    /// <summary>
    /// Each assignment adds another listener rather than replacing the last one, so assigning twice
    /// runs both actions on a click.
    /// </summary>
    public UnityEngine.Events.UnityAction onEsc
    {
        set
        {
            escBtn.onClick.AddListener(value);
        }
    }
    public OnGetRewardRequest GetRewardRequest;
    void Start()
    {
        ToggleInit();
    }

    public void SetSelfPointAndAllPoint(int battlePoint)
    {

    }

    public void SetType(bool isRule)
    {

    }

    /// <summary>
    /// Listeners are attached before isOn is set, so a change to true runs HandleTglAllRank. Before
    /// InitRankList that builds from the empty list.
    /// </summary>
    void ToggleInit()
    {
        allRankToggle.onValueChanged.AddListener(HandleTglAllRank);
        selfMidToggle.onValueChanged.AddListener(HandleTglSelfMidRank);
        rewardToggle.onValueChanged.AddListener(HandleTglReward);
        allRankToggle.isOn = true;
    }

    void Update()
    {

    }

    /// <summary>
    /// Once icons exist, only their panel is switched, so the layout is not rebuilt on every
    /// toggle.
    /// </summary>
    void HandleTglAllRank(bool isOn)
    {
        if (isOn)
        {
            if (rankIconView.Count != 0)
            {
                RefreshScore();
            }
            else
            {
                RefreshUI(pRankTopList);
            }
        }
    }

    /// <summary>
    /// Does the same as the reward toggle: it opens reward panels.
    /// </summary>
    void HandleTglSelfMidRank(bool isOn)
    {
        if (isOn)
        {
            RefreshReward();
        }
    }
    void HandleTglReward(bool isOn)
    {
        if (isOn)
        {
            RefreshReward();
        }
    }

    /// <summary>
    /// Keeps the list so the all-rank toggle can rebuild from it later.
    /// </summary>
    public void InitRankList(List<PRank> ptrList, int selfrank, int selfItemNum)
    {
        pRankTopList = ptrList;
        m_SelfIcon.SetSelf(selfrank, selfItemNum);
        RefreshUI(ptrList);
    }

    public void RefreshUI(List<PRank> rankList)
    {
        // The new views replace rankIconView, so later toggles act on this build.
        var iconViews = LegendCollectionRankIcon.Create(rankList);
        rankIconView = iconViews;
        m_Layout.SetIconData(iconViews);
        m_Layout.Build(true);
    }

    public void RefreshReward()
    {
        // Views whose comIcon is null are skipped.
        for (int i = 0; i < rankIconView.Count; i++)
        {
            if (rankIconView[i].comIcon != null)
            {
                rankIconView[i].comIcon.GetComponent<ComCollectionRankIcon>().OpenRewardPanel();
            }
        }
    }

    public void RefreshScore()
    {
        for (int i = 0; i < rankIconView.Count; i++)
        {
            if (rankIconView[i].comIcon != null)
            {
                rankIconView[i].comIcon.GetComponent<ComCollectionRankIcon>().OpenScorePanel();
            }
        }
    }

    /// <summary>
    /// Matches on rank_min alone. The 1001 and 5001 rows share a colour, and any value not listed
    /// gets the colour after the switch.
    /// </summary>
    public Color GetRankColor(TXTFactory.TXTcollectionrank table)
    {
        switch (table.rank_min)
        {
            case 11:
                return new Color(0.10980392f, 0.8901961f, 0.8235294f);
            case 4:
                return new Color(0.2f, 0.85882354f, 1);
            case 3:
                return new Color(0.41960785f, 0.69411767f, 1);
            case 2:
                return new Color(1, 0.47058824f, 0.47058824f);
            case 1:
                return new Color(0.99607843f, 0.7176471f, 0.21176471f);
            case 1001:
            case 5001:
                return new Color(0.7529412f, 0.827451f, 0.654902f);

            case 501:
                return new Color(0.5647059f, 0.8862745f, 0.6392157f);
            case 201:
                return new Color(0.6313726f, 0.94509804f, 0.3529412f);
            case 101:
                return new Color(0.7882353f, 1, 0.2784314f);
        }
        return new Color(0.7647059f, 0.6392157f, 1);
    }

    /// <summary>
    /// Signature of a reward request: a reward type and a table id.
    /// </summary>
    public delegate void OnGetRewardRequest(int rewardType, int tableID);

}
