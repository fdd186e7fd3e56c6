/*
 * Fills one arena tournament reward row from a TXTtournament entry: the localized rank name, a
 * badge and background chosen by the entry's group, gem and arena-score reward icons, optional
 * season item icons, and either a score range or the player's own score. RefreshData draws a plain
 * reward row and ends in SetTxtRankRange, which hides selfFrame. SetSelf and RefreshSelf mark the
 * row as the player's own by showing selfFrame. For first-reach rewards the receive button takes
 * one of three states from mHighestRewardId and a per-table bit in the player's
 * tournamentRewardInfo. A click on a claimable row reports the table id through OnReceiveBtn.
 */
using UnityEngine;
using UnityEngine.UI;
using static g.txt.TXTFactory;
using com.tellaren.legend.net.protocol;
using Libra.Unity.UI;


/// <summary>
/// Extends ComIcon; the four icon fields are nested ComIcon instances, each filled through
/// SetupIcon plus a "Num" sub view carrying the amount.
/// </summary>
public class ComArenaReward : ComIcon
{
	/// <summary>
	/// Marker for the player's own row: SetSelf and RefreshSelf switch it on, and SetTxtRankRange,
	/// reached from both RefreshData overloads, switches it off.
	/// </summary>
	[SerializeField]
	GameObject selfFrame;
	[SerializeField]
	Image m_RankImg;
	[SerializeField]
	Image m_BGImg;
	[SerializeField]
	Text m_TxtRankName;
	[SerializeField]
	Text m_TxtRankRange;
	[SerializeField]
	ComIcon gemIcon;
	[SerializeField]
	ComIcon scoreIcon;
	[SerializeField]
	ComIcon itemIcon1;
	[SerializeField]
	ComIcon itemIcon2;

	/// <summary>
	/// Shown only for rewardType 1. RefreshData rewrites its Image colour, sprite, label and click
	/// listeners there.
	/// </summary>
	public Button receiveBtn;
    /// <summary>
    /// Set by both RefreshData overloads and left alone by SetSelf and RefreshSelf, so an existing
    /// listener keeps reporting the table from the last RefreshData.
    /// </summary>
    private TXTtournament _table;

    /// <summary>
    /// Receives the id of the table whose first-reach reward button was clicked.
    /// </summary>
    public delegate void onReceiveBtn(int tableId);

    /// <summary>
    /// May stay null; the click handler checks before invoking, so a click with no subscriber does
    /// nothing.
    /// </summary>
    public onReceiveBtn OnReceiveBtn;

    /// <summary>
    /// Highest table id whose first-reach reward is unlocked. Only the three-argument RefreshData
    /// sets it, so the two-argument overload compares against the last stored value. On a new
    /// instance that value is 0, and every table with a positive id then shows as locked.
    /// </summary>
    private int mHighestRewardId;

	/// <summary>
	/// Full refresh: styles the rank by table.group, then fills rewards and the button for
	/// rewardType 1 (first_* fields), 2 (weekly_*) or 3 (season_*). Any other rewardType leaves gem
	/// and score at 0, leaves the button and positions as they were, and hides both item icons.
	/// </summary>
	public void RefreshData (TXTtournament table, int highestRewardId, int rewardType = 1)
    {
        mHighestRewardId = highestRewardId;
		_table = table;
        m_TxtRankName.fontSize = 22;
        m_TxtRankName.gameObject.SetActive(true);
        m_TxtRankName.text = LocalizationManager.GetInstance().GetString(table.name);
        // Groups outside 1 to 9 match no case, so the name colour and both images keep what the
        // previous call set. Colour components are divided by 255 to map 0–255 values into Unity's
        // 0–1 range, with 1.0f standing for 255.
        switch (table.group)
        {
            case 1:
                m_TxtRankName.color = new Color(211.0f / 255.0f, 198.0f / 255.0f, 167.0f / 255.0f);
                Libra.Unity.UI.PNGs.SetImage(m_RankImg, "anera_beginning");
                Libra.Unity.UI.PNGs.SetImage(m_BGImg, "arena_friendchushi");
                break;
            case 2:
                m_TxtRankName.color = new Color(192.0f / 255.0f, 211.0f / 255.0f, 167.0f / 255.0f);
                Libra.Unity.UI.PNGs.SetImage(m_RankImg, "arena_frqingtong");
                Libra.Unity.UI.PNGs.SetImage(m_BGImg, "arena_friendqingtong");
                break;
            case 3:
                m_TxtRankName.color = new Color(144.0f / 255.0f, 226.0f / 255.0f, 163.0f / 255.0f);
                Libra.Unity.UI.PNGs.SetImage(m_RankImg, "arena_frbaiyin");
                Libra.Unity.UI.PNGs.SetImage(m_BGImg, "arena_friendyin");
                break;
            case 4:
                m_TxtRankName.color = new Color(161.0f / 255.0f, 241.0f / 255.0f, 90.0f / 255.0f);
                Libra.Unity.UI.PNGs.SetImage(m_RankImg, "arena_frhuangjin");
                Libra.Unity.UI.PNGs.SetImage(m_BGImg, "arena_friendhuangjin");
                break;
            case 5:
                m_TxtRankName.color = new Color(201.0f / 255.0f, 1.0f, 71.0f / 255.0f);
                Libra.Unity.UI.PNGs.SetImage(m_RankImg, "arena_frbaijin");
                Libra.Unity.UI.PNGs.SetImage(m_BGImg, "arena_friendbaijin");
                break;
            case 6:
                m_TxtRankName.color = new Color(28.0f / 255.0f, 227.0f / 255.0f, 210.0f / 255.0f);
                Libra.Unity.UI.PNGs.SetImage(m_RankImg, "arena_frzuanshi");
                Libra.Unity.UI.PNGs.SetImage(m_BGImg, "arena_friendzuanshi");
                break;
            case 7:
                m_TxtRankName.color = new Color(51.0f / 255.0f, 219.0f / 255.0f, 1.0f);
                Libra.Unity.UI.PNGs.SetImage(m_RankImg, "arena_frdashi");
                Libra.Unity.UI.PNGs.SetImage(m_BGImg, "arena_frienddashi");
                break;
            case 8:
                m_TxtRankName.color = new Color(107.0f / 255.0f, 177.0f / 255.0f, 1.0f);
                Libra.Unity.UI.PNGs.SetImage(m_RankImg, "arena_fzongshi");
                Libra.Unity.UI.PNGs.SetImage(m_BGImg, "arena_friendzongshi");
                break;
            case 9:
                // Group 9 is split further by table id: ids 26 and 27 get their own colour and
                // images, and every other id in the group falls to the last branch.
                if (table.id == 26)
                {
                    m_TxtRankName.color = new Color(255.0f / 255.0f, 120.0f / 255.0f, 120.0f / 255.0f);
                    Libra.Unity.UI.PNGs.SetImage(m_RankImg, "arena_frguanjun");
                    Libra.Unity.UI.PNGs.SetImage(m_BGImg, "arena_friendguanjun");
                }
                else if (table.id == 27)
                {
                    m_TxtRankName.color = new Color(254.0f / 255.0f, 183.0f / 255.0f, 54.0f / 255.0f);
                    Libra.Unity.UI.PNGs.SetImage(m_RankImg, "arena_fchuanqi");
                    Libra.Unity.UI.PNGs.SetImage(m_BGImg, "arena_friendchuanqi");
                }
                else
                {
                    m_TxtRankName.color = new Color(195.0f / 255.0f, 163.0f / 255.0f, 1.0f);
                    Libra.Unity.UI.PNGs.SetImage(m_RankImg, "arena_frwangzhe");
                    Libra.Unity.UI.PNGs.SetImage(m_BGImg, "arena_friendwangzhe");
                }
                break;
        }
        // Scale is reset before SetNativeSize so the badge shows at the new sprite's pixel size at
        // scale one, whichever badge the row held before.
        m_RankImg.gameObject.transform.localScale = Vector3.one;
		m_RankImg.SetNativeSize();

        int gem = 0;
        int score = 0;
        switch (rewardType)
        {
            // Only first-reach rows get the receive button. Weekly and season rows move the gem
            // icon's grandparent to x 150, so this case must put it back at x 0; the name block
            // goes to x -125.
            case 1:
                gem = table.first_gem;
                score = table.first_arena_score;
                receiveBtn.gameObject.SetActive(true);
                gemIcon.transform.parent.parent.GetComponent<RectTransform>().anchoredPosition = new Vector2(0,0);
                m_TxtRankName.transform.parent.GetComponent<RectTransform>().anchoredPosition = new Vector2(-125, 1.5f);
                Debug.LogError(mHighestRewardId);
                // The claimed branch hides the background and relabels the button; a reused row is set back first.
                receiveBtn.GetComponent<Image>().color = Color.white;
                receiveBtn.GetComponentInChildren<Text>().text = LocalizationManager.GetInstance().GetString("${UI_ACH_12}");
                // Three states are checked in order. A table id above mHighestRewardId is locked:
                // grey, with no listener. Otherwise a set reward bit marks the reward as claimed.
                // Otherwise it is claimable and gets a listener. Example: with mHighestRewardId 5,
                // table 6 is locked whatever its bit says.
                if (mHighestRewardId < table.id)
                {
                    Libra.Unity.UI.PNGs.SetImage(receiveBtn.GetComponent<Image>(), "button_greys");
                    // Clearing listeners keeps a locked row from firing a handler added while it
                    // was claimable.
                    receiveBtn.onClick.RemoveAllListeners();
                }
                else if ((GameData.GetInstance().Player.tournamentRewardInfo >> (table.id - 1) & 1) == 1)
                {
                    Debug.LogError(table.id + "sadasdasdadasd");
                    receiveBtn.GetComponent<Image>().color=new Color(1,1,1,0);
                    receiveBtn.GetComponentInChildren<Text>().text = LocalizationManager.GetInstance().GetString("${UI_ACH_15}");
                    receiveBtn.onClick.RemoveAllListeners();
                }
                else
                {
                    Libra.Unity.UI.PNGs.SetImage(receiveBtn.GetComponent<Image>(), "button_orangee");
                    // The lambda reads _table when clicked, so it reports the row's current table.
                    // Listeners are removed before this add, so a row refreshed twice still fires once a click.
                    receiveBtn.onClick.RemoveAllListeners();
                    receiveBtn.onClick.AddListener(() => {
                        if (OnReceiveBtn != null)
                        {
                            OnReceiveBtn(_table.id);
                        }
                    });
                }
                break;
            case 2:
                // Weekly rows have no button; the gem group sits at x 150 and the name block at x
                // -60.
                gem = table.weekly_gem;
                score = table.weekly_arena_score;
                receiveBtn.gameObject.SetActive(false);
                gemIcon.transform.parent.parent.GetComponent<RectTransform>().anchoredPosition = new Vector2(150, 0);
                m_TxtRankName.transform.parent.GetComponent<RectTransform>().anchoredPosition = new Vector2(-60, 1.5f);
                break;
            case 3:
                // Season rows leave the name position to the item block below, where it depends on
                // how many item rewards the table lists.
                gem = table.season_gem;
                score = table.season_arena_score;
                receiveBtn.gameObject.SetActive(false);
                gemIcon.transform.parent.parent.GetComponent<RectTransform>().anchoredPosition = new Vector2(150, 0);
                break;
        }
        // Each icon gets a new item view. The old "Num" sub view is removed before the new one is
        // added, so the count shown comes from this call's amount.
        gemIcon.SetupIcon(LegendItemIcon.Create(new GemData(gem), false));
        gemIcon.GetComponent<ComIcon>().RemoveSubView("Num");
        gemIcon.GetComponent<ComIcon>().AddSubView("Num", new LegendSubNumIcon(gem, "FFFFFFFF"));

		scoreIcon.SetupIcon(LegendItemIcon.Create(new ArenaScoreData(score),false));
        scoreIcon.GetComponent<ComIcon>().RemoveSubView("Num");
        scoreIcon.GetComponent<ComIcon>().AddSubView("Num", new LegendSubNumIcon(score, "FFFFFFFF"));
		// Item rewards exist only on season rows. Item 2 is checked only when item 1 is set, so a
		// table with item 2 but no item 1 shows neither. The name block x depends on the item
		// count: two items give -124, one gives -95, none gives -60.
		if (rewardType == 3) {
            if (table.season_reward_item_1 != 0)
            {
                itemIcon1.transform.parent.gameObject.SetActive(true);
                // The item count is cast to short, so it must lie within -32768 to 32767 to show
                // unchanged.
                itemIcon1.SetupIcon(LegendItemIcon.Create(BaseTxtItemData.Create(table.season_reward_item_1, (short)table.season_reward_item_1_num, false)));
                if (table.season_reward_item_2 != 0)
                {
                    itemIcon2.transform.parent.gameObject.SetActive(true);
                    itemIcon2.SetupIcon(LegendItemIcon.Create(BaseTxtItemData.Create(table.season_reward_item_2, (short)table.season_reward_item_2_num, false)));
                    m_TxtRankName.transform.parent.GetComponent<RectTransform>().anchoredPosition = new Vector2(-124, 1.5f);
                }
                else
                {
                    itemIcon2.transform.parent.gameObject.SetActive(false);
                    m_TxtRankName.transform.parent.GetComponent<RectTransform>().anchoredPosition = new Vector2(-95, 1.5f);
                }
            }
            else
            {
                itemIcon1.transform.parent.gameObject.SetActive(false);
                itemIcon2.transform.parent.gameObject.SetActive(false);
                m_TxtRankName.transform.parent.GetComponent<RectTransform>().anchoredPosition = new Vector2(-60, 1.5f);
            }
		} else {
            // Non-season rows hide both item slots, which clears a reused row that earlier showed
            // season items.
            itemIcon1.transform.parent.gameObject.SetActive(false);
            itemIcon2.transform.parent.gameObject.SetActive(false);
		}
		// Writes the score range and hides selfFrame, so every RefreshData leaves the row marked
		// as not the player's own.
		SetTxtRankRange (table);

	}

	/// <summary>
	/// Same reward and button logic as the overload above. It does not restyle the rank, so colour,
	/// badge and background keep their earlier values. It also leaves mHighestRewardId unchanged,
	/// so the lock check uses the last stored value.
	/// </summary>
	public void RefreshData (TXTtournament table, int rewardType = 1)
	{
        _table = table;
        int gem = 0;
        int score = 0;
        m_TxtRankName.fontSize = 22;
        m_TxtRankName.gameObject.SetActive(true);
        m_TxtRankName.text = LocalizationManager.GetInstance().GetString(table.name);
		switch (rewardType)
		{
        case 1:
            gem = table.first_gem;
            score = table.first_arena_score;
            receiveBtn.gameObject.SetActive(true);
            gemIcon.transform.parent.parent.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
            m_TxtRankName.transform.parent.GetComponent<RectTransform>().anchoredPosition = new Vector2(-125, 1.5f);
            Debug.LogError(mHighestRewardId);
            receiveBtn.GetComponent<Image>().color = Color.white;
            receiveBtn.GetComponentInChildren<Text>().text = LocalizationManager.GetInstance().GetString("${UI_ACH_12}");
            if (mHighestRewardId < table.id)
            {
                Libra.Unity.UI.PNGs.SetImage(receiveBtn.GetComponent<Image>(), "button_greys");
                receiveBtn.onClick.RemoveAllListeners();
            }
            else if ((GameData.GetInstance().Player.tournamentRewardInfo >> (table.id - 1) & 1) == 1)
            {
                Debug.LogError(table.id + "sadasdasdadasd");
                receiveBtn.GetComponent<Image>().color = new Color(1, 1, 1, 0);
                receiveBtn.GetComponentInChildren<Text>().text = LocalizationManager.GetInstance().GetString("${UI_ACH_15}");
                receiveBtn.onClick.RemoveAllListeners();
            }
            else
            {
                Libra.Unity.UI.PNGs.SetImage(receiveBtn.GetComponent<Image>(), "button_orangee");
                receiveBtn.onClick.RemoveAllListeners();
                receiveBtn.onClick.AddListener(() => {
                    if (OnReceiveBtn != null)
                    {
						OnReceiveBtn(_table.id);
                    }
                });
            }
            break;
        case 2:
            gem = table.weekly_gem;
            score = table.weekly_arena_score;
            receiveBtn.gameObject.SetActive(false);
            gemIcon.transform.parent.parent.GetComponent<RectTransform>().anchoredPosition = new Vector2(150, 0);
            m_TxtRankName.transform.parent.GetComponent<RectTransform>().anchoredPosition = new Vector2(-60, 1.5f);
            break;
        case 3:
            gem = table.season_gem;
            score = table.season_arena_score;
            receiveBtn.gameObject.SetActive(false);
            gemIcon.transform.parent.parent.GetComponent<RectTransform>().anchoredPosition = new Vector2(150, 0);
            break;
		}
		gemIcon.SetupIcon(LegendItemIcon.Create(new GemData(gem), false));
        gemIcon.GetComponent<ComIcon>().RemoveSubView("Num");
        gemIcon.GetComponent<ComIcon>().AddSubView("Num", new LegendSubNumIcon(gem, "FFFFFFFF"));

		scoreIcon.SetupIcon(LegendItemIcon.Create(new ArenaScoreData(score),false));
        scoreIcon.GetComponent<ComIcon>().RemoveSubView("Num");
        scoreIcon.GetComponent<ComIcon>().AddSubView("Num", new LegendSubNumIcon(score, "FFFFFFFF"));
        if (rewardType == 3)
        {
            if (table.season_reward_item_1 != 0)
            {
				itemIcon1.transform.parent.gameObject.SetActive(true);
				itemIcon1.SetupIcon(LegendItemIcon.Create(BaseTxtItemData.Create(table.season_reward_item_1, (short)table.season_reward_item_1_num, false)));
                if (table.season_reward_item_2 != 0)
                {
					itemIcon2.transform.parent.gameObject.SetActive(true);
					itemIcon2.SetupIcon(LegendItemIcon.Create(BaseTxtItemData.Create(table.season_reward_item_2, (short)table.season_reward_item_2_num, false)));
                    m_TxtRankName.transform.parent.GetComponent<RectTransform>().anchoredPosition = new Vector2(-124, 1.5f);
                }
                else
                {
                    itemIcon2.transform.parent.gameObject.SetActive(false);
                    m_TxtRankName.transform.parent.GetComponent<RectTransform>().anchoredPosition = new Vector2(-95, 1.5f);
                }
            }
            else
            {
                itemIcon1.transform.parent.gameObject.SetActive(false);
                itemIcon2.transform.parent.gameObject.SetActive(false);
                m_TxtRankName.transform.parent.GetComponent<RectTransform>().anchoredPosition = new Vector2(-60, 1.5f);
            }
        }
        else
        {
			itemIcon1.transform.parent.gameObject.SetActive(false);
			itemIcon2.transform.parent.gameObject.SetActive(false);
        }
		SetTxtRankRange (table);

	}

	/// <summary>
	/// A score_max of 0 means no upper bound. Example: min 1200 with max 0 gives "1200+"; min 800
	/// with max 1199 gives "800~1199".
	/// </summary>
	void SetTxtRankRange (TXTtournament table)
	{
        if (table.score_max == 0)
        {
            m_TxtRankRange.text = table.score_min + "+";
        }
        else
        {
		    m_TxtRankRange.text = table.score_min + "~" + table.score_max;
        }
		selfFrame.SetActive(false);
	}


	/// <summary>
	/// Styles the row as the player's own. Rank styling and reward amounts work as in RefreshData,
	/// but the range text becomes the player's score from ptr and selfFrame is shown. The receive
	/// button, item icons, positions and _table are not touched, so they keep what an earlier call
	/// set.
	/// </summary>
	public void SetSelf(TXTtournament table,PTournamentRank ptr, int rewardType = 1)
	{
        
        m_TxtRankName.fontSize = 22;
        m_TxtRankName.gameObject.SetActive(true);
        m_TxtRankName.text = LocalizationManager.GetInstance().GetString(table.name);
        switch (table.group)
        {
            case 1:
                m_TxtRankName.color = new Color(211.0f / 255.0f, 198.0f / 255.0f, 167.0f / 255.0f);
                Libra.Unity.UI.PNGs.SetImage(m_RankImg, "anera_beginning");
                Libra.Unity.UI.PNGs.SetImage(m_BGImg, "arena_friendchushi");
                break;
            case 2:
                m_TxtRankName.color = new Color(192.0f / 255.0f, 211.0f / 255.0f, 167.0f / 255.0f);
                Libra.Unity.UI.PNGs.SetImage(m_RankImg, "arena_frqingtong");
                Libra.Unity.UI.PNGs.SetImage(m_BGImg, "arena_friendqingtong");
                break;
            case 3:
                m_TxtRankName.color = new Color(144.0f / 255.0f, 226.0f / 255.0f, 163.0f / 255.0f);
                Libra.Unity.UI.PNGs.SetImage(m_RankImg, "arena_frbaiyin");
                Libra.Unity.UI.PNGs.SetImage(m_BGImg, "arena_friendyin");
                break;
            case 4:
                m_TxtRankName.color = new Color(161.0f / 255.0f, 241.0f / 255.0f, 90.0f / 255.0f);
                Libra.Unity.UI.PNGs.SetImage(m_RankImg, "arena_frhuangjin");
                Libra.Unity.UI.PNGs.SetImage(m_BGImg, "arena_friendhuangjin");
                break;
            case 5:
                m_TxtRankName.color = new Color(201.0f / 255.0f, 1.0f, 71.0f / 255.0f);
                Libra.Unity.UI.PNGs.SetImage(m_RankImg, "arena_frbaijin");
                Libra.Unity.UI.PNGs.SetImage(m_BGImg, "arena_friendbaijin");
                break;
            case 6:
                m_TxtRankName.color = new Color(28.0f / 255.0f, 227.0f / 255.0f, 210.0f / 255.0f);
                Libra.Unity.UI.PNGs.SetImage(m_RankImg, "arena_frzuanshi");
                Libra.Unity.UI.PNGs.SetImage(m_BGImg, "arena_friendzuanshi");
                break;
            case 7:
                m_TxtRankName.color = new Color(51.0f / 255.0f, 219.0f / 255.0f, 1.0f);
                Libra.Unity.UI.PNGs.SetImage(m_RankImg, "arena_frdashi");
                Libra.Unity.UI.PNGs.SetImage(m_BGImg, "arena_frienddashi");
                break;
            case 8:
                m_TxtRankName.color = new Color(107.0f / 255.0f, 177.0f / 255.0f, 1.0f);
                Libra.Unity.UI.PNGs.SetImage(m_RankImg, "arena_fzongshi");
                Libra.Unity.UI.PNGs.SetImage(m_BGImg, "arena_friendzongshi");
                break;
            case 9:
                if (table.id == 26)
                {
                    m_TxtRankName.color = new Color(255.0f / 255.0f, 120.0f / 255.0f, 120.0f / 255.0f);
                    Libra.Unity.UI.PNGs.SetImage(m_RankImg, "arena_frguanjun");
                    Libra.Unity.UI.PNGs.SetImage(m_BGImg, "arena_friendguanjun");
                }
                else if (table.id == 27)
                {
                    m_TxtRankName.color = new Color(254.0f / 255.0f, 183.0f / 255.0f, 54.0f / 255.0f);
                    Libra.Unity.UI.PNGs.SetImage(m_RankImg, "arena_fchuanqi");
                    Libra.Unity.UI.PNGs.SetImage(m_BGImg, "arena_friendchuanqi");
                }
                else
                {
                    m_TxtRankName.color = new Color(195.0f / 255.0f, 163.0f / 255.0f, 1.0f);
                    Libra.Unity.UI.PNGs.SetImage(m_RankImg, "arena_frwangzhe");
                    Libra.Unity.UI.PNGs.SetImage(m_BGImg, "arena_friendwangzhe");
                }
                break;
        }
        m_RankImg.gameObject.transform.localScale = Vector3.one;
        m_RankImg.SetNativeSize();
        int gem = 0;
        int score = 0;
        switch (rewardType)
        {
            case 1:
                gem = table.first_gem;
                score = table.first_arena_score;
                break;
            case 2:
                gem = table.weekly_gem;
                score = table.weekly_arena_score;
                break;
            case 3:
                gem = table.season_gem;
                score = table.season_arena_score;
                break;
        }
		gemIcon.SetupIcon(LegendItemIcon.Create(new GemData(gem), false));
		gemIcon.GetComponent<ComIcon>().AddSubView("Num", new LegendSubNumIcon(gem, "FFFFFFFF"));
		scoreIcon.SetupIcon(LegendItemIcon.Create(new ArenaScoreData(score),false));
		scoreIcon.GetComponent<ComIcon>().AddSubView("Num", new LegendSubNumIcon(score, "FFFFFFFF"));
        // Replaces the score range with the player's score; a later RefreshData restores the range
        // through SetTxtRankRange.
        m_TxtRankRange.text = ptr.score + "";
		selfFrame.SetActive(true);
	}
	/// <summary>
	/// Lighter update for the player's row: it only swaps the gem and score amounts for rewardType
	/// and shows selfFrame. Name, badge, range text and button stay as SetSelf left them. An
	/// unmatched rewardType shows 0 for both amounts.
	/// </summary>
	public void RefreshSelf(TXTtournament table, int rewardType = 1)
    {
        int gem = 0;
        int score = 0;
        switch (rewardType)
        {
            case 1:
                gem = table.first_gem;
                score = table.first_arena_score;
                break;
            case 2:
                gem = table.weekly_gem;
                score = table.weekly_arena_score;
                break;
            case 3:
                gem = table.season_gem;
                score = table.season_arena_score;
                break;
        }
        gemIcon.SetupIcon(LegendItemIcon.Create(new GemData(gem), false));
        gemIcon.GetComponent<ComIcon>().RemoveSubView("Num");
        gemIcon.GetComponent<ComIcon>().AddSubView("Num", new LegendSubNumIcon(gem, "FFFFFFFF"));

		scoreIcon.SetupIcon(LegendItemIcon.Create(new ArenaScoreData(score),false));
        scoreIcon.GetComponent<ComIcon>().RemoveSubView("Num");
        scoreIcon.GetComponent<ComIcon>().AddSubView("Num", new LegendSubNumIcon(score, "FFFFFFFF"));

        selfFrame.SetActive(true);
    }
}
