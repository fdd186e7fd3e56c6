/*
 * Fills one tournament leaderboard row with the player's name, level, score and head portrait, and
 * shows a highlight frame when the row's pid matches the local player's. SetPlayer comes in two
 * styles. The overload that takes an index styles the row by place: places 1, 2 and 3 get their
 * own art and name color, later places get a numbered flag icon, and first place gets a delayed
 * effect. The single-argument overload instead looks up a tournament table row from score and rank
 * and styles the row by that row's group. Each overload leaves some widgets untouched (the index
 * overload never sets m_TxtRankName, for example), so a reused row keeps whatever an earlier call
 * left there.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Libra.Unity.UI;

using Protocol=com.tellaren.legend.net.protocol;

public class ComTournamentRankIcon : ComIcon 
{
	[SerializeField] private Text m_TxtNickName;
	[SerializeField] private Text m_TxtLevel;
    [SerializeField] private Text m_TxtRank;
	[SerializeField] private Text m_TxtRankName;
	[SerializeField] private ComIcon m_Head;
    [SerializeField] private Image m_RankImg;
    [SerializeField] private Image m_BGImg;
    [SerializeField] private Image m_RankIconImg;
    [SerializeField] private Image m_txtRankBackGround;
    [SerializeField] private GameObject rankEffectObj;
    [SerializeField] private Text scoreNum;
    [SerializeField] private GameObject selfFrame;

    /// <summary>
    /// Place shown in m_TxtRank and used to pick the style; it is public, so a caller may set it
    /// before calling SetPlayer(ptr, -1), which keeps the current value.
    /// </summary>
    public int rank;

    /// <summary>
    /// Compares two player ids element by element: a length mismatch or any differing entry returns
    /// false, and two empty arrays count as equal.
    /// </summary>
    private bool IsSamePid(sbyte[] pid1, sbyte[] pid2)
    {
        if (pid1.Length != pid2.Length)
        {
            return false;
        }
        for (int i = 0; i < pid1.Length; i++)
        {
            if (pid1[i] != pid2[i])
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Styles the row by place; an index of -1 leaves rank unchanged, and any other value,
    /// including 0 or a negative, becomes the rank.
    /// </summary>
    public void SetPlayer(Protocol.PTournamentRank ptr, int index)
    {	
        // Set on every call rather than only switched on, so a row reused for another player drops
        // a stale self highlight.
        if (IsSamePid(ptr.pid, GameData.GetInstance().Player.pid))
        {
            selfFrame.SetActive(true);
        }
        else
        {
            selfFrame.SetActive(false);
        }


        if (index != -1)
            rank = index;

        m_TxtRank.text = rank.ToString();


        // Shown here because the single-argument overload hides it.
        m_txtRankBackGround.gameObject.SetActive(true);

        // Level label is a localized prefix with the raw level number appended.
        m_TxtLevel.text =  LocalizationManager.GetInstance().GetString("${UI_CHA_26}") + ptr.lv;
        // When the first two pid entries are both zero, the name is treated as a localization key
        // instead of being shown as received; this reads pid[0] and pid[1], so pid needs at least
        // two entries.
        if(ptr.pid[0] == 0 && ptr.pid[1] == 0)
        {
            m_TxtNickName.text = LocalizationManager.GetInstance().GetString(ptr.name);
        }
        else
        {
            m_TxtNickName.text = ptr.name;
        }
        

        if (m_Head != null)
        {
			// A portrait of 0 is overwritten with 4 on ptr itself before the CharacterData is
			// built from it.
			if (ptr.arenaPortrait == 0) {
				ptr.arenaPortrait = 4;
			}
            CharacterData cd = new CharacterData(ptr.arenaPortrait, (short)ptr.lv, legend.battle.logic.CharacterOwnership.Self);
            this.m_Head.SetupIcon(LegendCharIcon.Create(cd, true));
        }

        // Appending string.Empty turns the score into its decimal text.
        this.scoreNum.text = ptr.score + string.Empty;
        // Places 1 to 3 hide the numbered flag icon and rely on the m_RankImg art set below. A
        // rank of 0 or below is hidden too, yet still takes the default styling in the switch.
        // Example: rank 7 shows the icon with the 4th flag, and rank 12 shows it with the 11th
        // flag.
        if (rank > 3)
        {
            m_RankIconImg.gameObject.SetActive(true);
        }
        else
        {
            m_RankIconImg.gameObject.SetActive(false);
        }

        if (rank >= 11)
        {
            PNGs.SetImage(m_RankIconImg, "arena_rankflag11th", true);
        }
        else
        {
            PNGs.SetImage(m_RankIconImg, "arena_rankflag4th", true);
        }

        // Switched off on every call; only rank 1 turns it back on, through ShowEffect one frame
        // later.
        this.rankEffectObj.SetActive(false);

        // Cases 1, 2 and 3 each get their own pattern, flag, background and name color; every
        // other rank, including values below 1, takes the default branch.
        switch (rank)
        {
            case 1:
                StartCoroutine(ShowEffect());
                if (m_txtRankBackGround != null)
                {
                    PNGs.SetImage(m_txtRankBackGround, "arena_rankpattern1st", true);
                }
                if (m_RankImg != null)
                {
                    PNGs.SetImage(m_RankImg, "arena_rankflag1st", true);
                }
                if (m_BGImg != null)
                {
                    PNGs.SetImage(m_BGImg, "arena_r1sts", true);
                }
                if (m_TxtNickName != null)
                {
                    // Channels are written as 0 to 255 values divided by 255f to fit Unity's 0 to
                    // 1 Color range.
                    m_TxtNickName.color = new Color(151 / 255f, 110 / 255f, 40 / 255f);
                }

                break;
            case 2:
                if (m_txtRankBackGround != null)
                {
                    PNGs.SetImage(m_txtRankBackGround, "arena_rankpattern2nd", true);
                }
                if (m_RankImg != null)
                {
                    PNGs.SetImage(m_RankImg, "arena_rankflag2nd", true);
                }
                if (m_BGImg != null)
                {
                    PNGs.SetImage(m_BGImg, "arena_r2nds", true);
                }
                if (m_TxtNickName != null)
                {
                    m_TxtNickName.color = new Color(48 / 255f, 100 / 255f, 163 / 255f);
                }
                break;
            case 3:
                if (m_txtRankBackGround != null)
                {
                    PNGs.SetImage(m_txtRankBackGround, "arena_rankpatter32rd", true);
                }
                if (m_RankImg != null)
                {
                    PNGs.SetImage(m_RankImg, "arena_rankflag3rd", true);
                }
                if (m_BGImg != null)
                {
                    PNGs.SetImage(m_BGImg, "arena_r3rds", true);
                }
                if (m_TxtNickName != null)
                {
                    m_TxtNickName.color = new Color(64 / 255f, 123 / 255f, 36 / 255f);
                }
                break;
            default:
                if (m_txtRankBackGround != null)
                {
                    PNGs.SetImage(m_txtRankBackGround, "arena_rankpattern4th", true);
                }
                if (m_RankImg != null)
                {
                    PNGs.SetImage(m_RankImg, "arena_rankflag", true);
                }
                if (m_BGImg != null)
                {
                    PNGs.SetImage(m_BGImg, "arena_r4s", true);
                }
                if (m_TxtNickName != null)
                {
                    m_TxtNickName.color = new Color(150 / 255f, 86 / 255f, 51 / 255f);
                }
                break;

        }

    }

    /// <summary>
    /// Styles the row by tier instead of by place. The name is shown as received, without
    /// localization, and rank, m_TxtRank, m_RankIconImg and the effect object are left as they
    /// were.
    /// </summary>
    public void SetPlayer(Protocol.PTournamentRank ptr)
    {
		if (IsSamePid(ptr.pid, GameData.GetInstance().Player.pid))
		{
			selfFrame.SetActive(true);
		}
		else
		{
			selfFrame.SetActive(false);
		}


        m_TxtLevel.text = LocalizationManager.GetInstance().GetString("${UI_CHA_26}")+ptr.lv;
        m_TxtNickName.text = ptr.name;
        if (m_Head != null)
        {
			if (ptr.arenaPortrait == 0) {
				ptr.arenaPortrait = 4;
			}
            CharacterData cd = new CharacterData(ptr.arenaPortrait, (short)ptr.lv, legend.battle.logic.CharacterOwnership.Self);
            this.m_Head.SetupIcon(LegendCharIcon.Create(cd, true));
        }
        this.scoreNum.text = ptr.score + string.Empty;
        // Hidden here; the index overload turns it back on.
        m_txtRankBackGround.gameObject.SetActive(false);

        // GameData maps the score and the entry's rank to a tournament table id, and that table
        // row supplies the localized tier name and its group.
        int id = GameData.GetInstance().GetTournamentTableId(ptr.score, ptr.rank);

        g.txt.TXTFactory.TXTtournament table = legend.battle.logic.TournamentReader.GetInstance().GetTable(id);
        m_TxtRankName.fontSize = 22;
        m_TxtRankName.gameObject.SetActive(true);
        m_TxtRankName.text = LocalizationManager.GetInstance().GetString(table.name);
        // Groups 1 to 8 each set the tier-name color, the m_RankImg sprite, the background sprite,
        // the nickname color and an anchored position for m_RankImg. Any group outside 1 to 9
        // matches no case, so all of these stay as an earlier call left them.
        switch (table.group)
        {
            case 1:
                m_TxtRankName.color = new Color(211 / 255f, 198 / 255f, 167 / 255f);
                PNGs.SetImage(m_RankImg, "anera_beginning", true);
                PNGs.SetImage(m_BGImg, "arena_friendchushi", true);
                m_TxtNickName.color = new Color(116 / 255f, 103 / 255f, 74 / 255f);
                // (-219, -0.5)
                m_RankImg.GetComponent<RectTransform>().anchoredPosition = new Vector2(-219, -0.5f);
                break;
            case 2:
                m_TxtRankName.color = new Color(192 / 255f, 211 / 255f, 167 / 255f);
                PNGs.SetImage(m_RankImg, "arena_frqingtong", true);
                PNGs.SetImage(m_BGImg, "arena_friendqingtong", true);
                m_TxtNickName.color = new Color(88 / 255f, 107 / 255f, 73 / 255f);
                // (-217, 0.5)
                m_RankImg.GetComponent<RectTransform>().anchoredPosition = new Vector2(-217, 0.5f);
                break;
            case 3:
                m_TxtRankName.color = new Color(144 / 255f, 226 / 255f, 163 / 255f);
                PNGs.SetImage(m_RankImg, "arena_frbaiyin", true);
                PNGs.SetImage(m_BGImg, "arena_friendyin", true);
                m_TxtNickName.color = new Color(34 / 255f, 120 / 255f, 67 / 255f);
                // (-214.5, -0.5)
                m_RankImg.GetComponent<RectTransform>().anchoredPosition = new Vector2(-214.5f, -0.5f);
                break;
            case 4:
                m_TxtRankName.color = new Color(161 / 255f, 241 / 255f, 90 / 255f);
                PNGs.SetImage(m_RankImg, "arena_frhuangjin", true);
                PNGs.SetImage(m_BGImg, "arena_friendhuangjin", true);
                m_TxtNickName.color = new Color(69 / 255f, 108 / 255f, 45 / 255f);
                m_RankImg.GetComponent<RectTransform>().anchoredPosition = new Vector2(-212, 5.5f);
                break;
            case 5:
                m_TxtRankName.color = new Color(201 / 255f, 255 / 255f, 71 / 255f);
                PNGs.SetImage(m_RankImg, "arena_frbaijin", true);
                PNGs.SetImage(m_BGImg, "arena_friendbaijin", true);
                m_TxtNickName.color = new Color(70 / 255f, 120 / 255f, 34 / 255f);
                // (-214, 1)
                m_RankImg.GetComponent<RectTransform>().anchoredPosition = new Vector2(-214, 1);
                break;
            case 6:
                m_TxtRankName.color = new Color(28 / 255f, 227 / 255f, 210 / 255f);
                PNGs.SetImage(m_RankImg, "arena_frzuanshi", true);
                PNGs.SetImage(m_BGImg, "arena_friendzuanshi", true);
                m_TxtNickName.color = new Color(33 / 255f, 129 / 255f, 117 / 255f);
                // (-212.5, 2)
                m_RankImg.GetComponent<RectTransform>().anchoredPosition = new Vector2(-212.5f, 2);
                break;
            case 7:
                m_TxtRankName.color = new Color(51 / 255f, 219 / 255f, 1f);
                PNGs.SetImage(m_RankImg, "arena_frdashi", true);
                PNGs.SetImage(m_BGImg, "arena_frienddashi", true);
                m_TxtNickName.color = new Color(34 / 255f, 83 / 255f, 120 / 255f);
                // (-212, 2)
                m_RankImg.GetComponent<RectTransform>().anchoredPosition = new Vector2(-212, 2);
                break;
            case 8:
                m_TxtRankName.color = new Color(107 / 255f, 173 / 255f, 1);
                PNGs.SetImage(m_RankImg, "arena_fzongshi", true);
                PNGs.SetImage(m_BGImg, "arena_friendzongshi", true);
                m_TxtNickName.color = new Color(49 / 255f, 87 / 255f, 165 / 255f);
                // (-213.5, 4.5)
                m_RankImg.GetComponent<RectTransform>().anchoredPosition = new Vector2(-213.5f, 4.5f);
                break;
            case 9:
                // Group 9 is split by table id: ids 26 and 27 get their own art and colors, and
                // any other id in the group falls to the last branch.
                if (table.id == 26)
                {
                    m_TxtRankName.color = new Color(1, 120 / 255f, 120 / 255f);
                    PNGs.SetImage(m_RankImg, "arena_frguanjun", true);
                    PNGs.SetImage(m_BGImg, "arena_friendguanjun", true);
                    m_TxtNickName.color = new Color(186 / 255f, 57 / 255f, 40 / 255f);
                    // (-213.5, 6.5)
                    m_RankImg.GetComponent<RectTransform>().anchoredPosition = new Vector2(-213.5f, 6.5f);
                }
                else if (table.id == 27)
                {
                    m_TxtRankName.color = new Color(254 / 255f, 183 / 255f, 54 / 255f);
                    PNGs.SetImage(m_RankImg, "arena_fchuanqi", true);
                    PNGs.SetImage(m_BGImg, "arena_friendchuanqi", true);
                    m_TxtNickName.color = new Color(151 / 255f, 110 / 255f, 40 / 255f);
                    // (-213.5, 8)
                    m_RankImg.GetComponent<RectTransform>().anchoredPosition = new Vector2(-213.5f, 8);
                }
                else
                {
                    m_TxtRankName.color = new Color(195 / 255f, 163 / 255f, 1);
                    PNGs.SetImage(m_RankImg, "arena_frwangzhe", true);
                    PNGs.SetImage(m_BGImg, "arena_friendwangzhe", true);
                    m_TxtNickName.color = new Color(104 / 255f, 49 / 255f, 165 / 255f);
                    // (-212.5, 8)
                    m_RankImg.GetComponent<RectTransform>().anchoredPosition = new Vector2(-212.5f, 8);
                }
                break;
        }
		// Runs after the sprite swap, so SetNativeSize sizes m_RankImg to the newly chosen
		// sprite's pixel dimensions, with scale reset to one.
		m_RankImg.gameObject.transform.localScale = Vector3.one;
        m_RankImg.SetNativeSize ();
    }
    /// <summary>
    /// Waits one frame (yield return 0) and then activates rankEffectObj; it is started only for
    /// rank 1. As a Unity coroutine, it keeps running only while this component's GameObject stays
    /// active.
    /// </summary>
    private IEnumerator ShowEffect()
    {
        yield return 0;

        this.rankEffectObj.SetActive(true);
    }
}
