using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Libra.Unity.UI;

/// <summary>
/// Main screen of the collection event: the points gathered by all players and the player's rank,
/// with buttons to the rule, reward, rank and shop screens and to the event levels.
/// </summary>
public class UICollectionActivity : BaseUGUI
{
    [SerializeField]
    private Button m_BtnEsc;
    [SerializeField]
    private Button m_BtnRule;
    [SerializeField]
    private Button m_BtnReward;
    [SerializeField]
    private Button m_BtnRank;
    [SerializeField]
    private Button m_BtnShop;
    [SerializeField]
    private Button m_BtnGoTo;
    [SerializeField]
    private Text m_TxtAllPoint;
    [SerializeField]
    private Text m_TxtRank;

    public UnityAction onTapEsc { set { m_BtnEsc.onClick.AddListener(value); } }
    public UnityAction onTapColletionRule { set { m_BtnRule.onClick.AddListener(value); } }
    public UnityAction onTapColletionReward { set { m_BtnReward.onClick.AddListener(value); } }
    public UnityAction onTapColletionRank { set { m_BtnRank.onClick.AddListener(value); } }
    public UnityAction onTapColletionShop { set { m_BtnShop.onClick.AddListener(value); } }
    public UnityAction onTapGoTo { set { m_BtnGoTo.onClick.AddListener(value); } }

    /// <summary>
    /// A rank of 0 or less means the player is not ranked yet.
    /// </summary>
    public void InitAllHavePoint(int allPoint, int rank)
    {
        m_TxtAllPoint.text = allPoint.ToString();
        m_TxtRank.text = rank > 0 ? rank.ToString() : "-";
    }
}
