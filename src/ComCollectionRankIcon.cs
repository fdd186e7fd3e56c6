using UnityEngine;
using UnityEngine.UI;
using Libra.Unity.UI;
using com.tellaren.legend.net.protocol;

/// <summary>
/// One entry of the collection-event ranking: rank, name, level and score, with a reward panel
/// that replaces the score panel on the reward tab.
/// </summary>
public class ComCollectionRankIcon : ComIcon
{
    [SerializeField] private Text m_TxtRank;
    [SerializeField] private Text m_TxtNickName;
    [SerializeField] private Text m_TxtLevel;
    [SerializeField] private Text m_TxtScore;
    [SerializeField] private GameObject m_ScorePanel;
    [SerializeField] private GameObject m_RewardPanel;

    public int rank;

    public void SetPlayer(PRank pRank, int index)
    {
        // -1 keeps the rank already stored, as in ComTournamentRankIcon.
        if (index != -1)
            rank = index;
        m_TxtRank.text = rank.ToString();
        m_TxtNickName.text = pRank.name;
        m_TxtLevel.text = LocalizationManager.GetInstance().GetString("${UI_CHA_26}") + pRank.lv;
        m_TxtScore.text = pRank.score.ToString();
        OpenScorePanel();
    }

    /// <summary>
    /// The player's own line: a rank of 0 or less means not ranked yet.
    /// </summary>
    public void SetSelf(int selfRank, int selfItemNum)
    {
        rank = selfRank;
        m_TxtRank.text = selfRank > 0 ? selfRank.ToString() : "-";
        m_TxtNickName.text = GameData.GetInstance().Player.name;
        m_TxtLevel.text = LocalizationManager.GetInstance().GetString("${UI_CHA_26}") + GameData.GetInstance().Player.lv;
        m_TxtScore.text = selfItemNum.ToString();
        OpenScorePanel();
    }

    public void OpenRewardPanel()
    {
        m_ScorePanel.SetActive(false);
        m_RewardPanel.SetActive(true);
    }

    public void OpenScorePanel()
    {
        m_RewardPanel.SetActive(false);
        m_ScorePanel.SetActive(true);
    }
}
