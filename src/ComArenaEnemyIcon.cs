/*
 * Fills in one arena opponent card and restyles it by placement. SetPlayer has two forms: one for
 * an arena enemy and one for a tournament rank entry. The arena form either builds the card from
 * local NPC tables or copies the server's player fields. SetOvermatchUI and SetRankOvermatchUI
 * only swap sprites and text colors for a given placement, so they can be called before or after
 * SetPlayer. Every optional UI reference is null-checked except where noted.
 */
#region

using static g.txt.TXTFactory;
using Libra.Unity.UI;
using legend.battle.logic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

#endregion

public class ComArenaEnemyIcon : MonoBehaviour
{
    #region

    [SerializeField] private Text m_TxtNickName;
    [SerializeField] private Text m_TxtLevel;
    [SerializeField] private Text m_TxtRank;
    [SerializeField] private Text m_TxtBattlePoint;
    [SerializeField] private ComIcon m_Head;
    [SerializeField]
    private Image m_RankImg;
    [SerializeField] private Image m_BGImg;
    [SerializeField]
    private Image m_NameImg;
    [SerializeField]
    private Image m_BattlePointImg;
    [SerializeField]
    private Image m_RankIconImg;
    [SerializeField]
    private Image m_txtRankBackGround;
    [SerializeField]
    private GameObject rankEffectObj;
   public Button queryForamtionBtn;

    
    #endregion

    /// <summary>
    /// Holds the last enemy passed to SetPlayer. The player branch and the rank text read from it.
    /// </summary>
    public com.tellaren.legend.net.protocol.PArenaEnemy dataArenaEnemy { get; set; }


    /// <summary>
    /// Each assignment adds another listener to the button and never replaces an earlier one, so
    /// assigning twice makes one click call both handlers.
    /// </summary>
    public UnityAction onQueryFormationBtn
    {
        set { queryForamtionBtn.onClick.AddListener(value); }
    }
   



    private void Start()
    {
    }

    public void SetPlayer(com.tellaren.legend.net.protocol.PArenaEnemy arenaEnemy)
    {
        dataArenaEnemy = arenaEnemy;
    // A pid whose first two bytes are zero marks a table-driven NPC opponent, and its id is held
    // in the remaining bytes. Any other pid is a real player, shown from the values the server
    // sent.
    if (arenaEnemy.pid[0] == 0 && arenaEnemy.pid[1] == 0)
        {
            var npcId = GetNpcIdByPid(arenaEnemy.pid);
            // There are six slots, one per enemy column of the NPC row. A column holding 0 leaves
            // its slot null, and the sum below skips null slots.
            TXTenemy[] enemyList = new TXTenemy[6];
            var ArenaNpC = ArenaNPCReader.GetInstance().GetTable(npcId);
            if (ArenaNpC.enemy_1 != 0)
            {
                enemyList[0] = EnemyReader.GetInstance().GetTable(ArenaNpC.enemy_1);
            }

            if (ArenaNpC.enemy_2 != 0)
            {
                enemyList[1] = EnemyReader.GetInstance().GetTable(ArenaNpC.enemy_2);
            }

            if (ArenaNpC.enemy_3 != 0)
            {
                enemyList[2] = EnemyReader.GetInstance().GetTable(ArenaNpC.enemy_3);
            }

            if (ArenaNpC.enemy_4 != 0)
            {
                enemyList[3] = EnemyReader.GetInstance().GetTable(ArenaNpC.enemy_4);
            }

            if (ArenaNpC.enemy_5 != 0)
            {
                enemyList[4] = EnemyReader.GetInstance().GetTable(ArenaNpC.enemy_5);
            }

            if (ArenaNpC.enemy_6 != 0)
            {
                enemyList[5] = EnemyReader.GetInstance().GetTable(ArenaNpC.enemy_6);
            }

            // The NPC's battle point is computed locally, as the sum of each present enemy's
            // battle point at level 1. With two filled slots worth 500 and 700, the card shows
            // 1200.
            int totalBattlePoint = 0;
            for (int i = 0; i < enemyList.Length; i++)
            {
                if (enemyList[i] != null)
                    totalBattlePoint += BattlePointUtil.GetEnemyBattlePoint(enemyList[i].id, 1);
            }

            if (m_TxtBattlePoint != null)
                m_TxtBattlePoint.text = totalBattlePoint + string.Empty;

            if (m_TxtNickName != null)
                m_TxtNickName.text = LocalizationManager.GetInstance().GetString(ArenaNpC.name);

            if (m_Head != null)
            {
                // The NPC portrait is built from the table's portrait and level.
                CharacterData charData = new CharacterData(ArenaNpC.portrait, ArenaNpC.lv, CharacterOwnership.Self, 0);
                m_Head.SetupIcon(LegendCharIcon.Create(charData, true));
            }

            if (m_TxtLevel != null)
                m_TxtLevel.text = LocalizationManager.GetInstance().GetString("${UI_CHA_26}") + ArenaNpC.lv;
        }
        else
        {
            if (m_TxtLevel != null)
                m_TxtLevel.text = LocalizationManager.GetInstance().GetString("${UI_CHA_26}") +
                                  dataArenaEnemy.lv;
            if (m_TxtBattlePoint != null)
                m_TxtBattlePoint.text = dataArenaEnemy.aranaBattlePoint + string.Empty;
            if (m_TxtNickName != null)
                m_TxtNickName.text = dataArenaEnemy.name;
            if (m_Head != null)
            {
                Debug.Log(arenaEnemy.portrait);
                // A portrait of 0 is replaced with 4 before the icon is built. The change is
                // written back into the passed object.
                if (arenaEnemy.portrait == 0)
                {
                    arenaEnemy.portrait = 4;
                }
                CharacterData charData = new CharacterData(arenaEnemy.portrait, dataArenaEnemy.lv, CharacterOwnership.Self, 0);
                m_Head.SetupIcon(LegendCharIcon.Create(charData, true));
            }
        }
        // Both branches set the rank text and force the card's own Image to opaque white. The card
        // therefore needs an Image component on the same GameObject.
        if (m_TxtRank != null)
            m_TxtRank.text = dataArenaEnemy.ranking.ToString();
        GetComponent<Image>().color = new Color(1, 1, 1, 1);
    }

    /// <summary>
    /// Tournament entries fill only level, name and portrait. The level and name Text references
    /// are used without null checks, so a card used this way must have both assigned.
    /// </summary>
    public void SetPlayer(com.tellaren.legend.net.protocol.PTournamentRank ptr)
    {
        m_TxtLevel.text = LocalizationManager.GetInstance().GetString("${UI_CHA_26}") +
                              ptr.lv;
        m_TxtNickName.text = ptr.name;
        if (m_Head != null)
        {
            // A portrait of 0 is replaced with 4, the same as for arena players.
            if (ptr.arenaPortrait == 0)
            {
                ptr.arenaPortrait = 4;
            }
            CharacterData charData = new CharacterData(ptr.arenaPortrait, (short)ptr.lv, CharacterOwnership.Self, 0);
            m_Head.SetupIcon(LegendCharIcon.Create(charData, true));
        }

    }

    /// <summary>
    /// Joins the first four bytes big-endian into an int. The mask keeps negative sbytes from
    /// sign-extending. For the pid {0, 0, 1, 44}, the result is (1 &lt;&lt; 8) | 44 = 300.
    /// </summary>
    private int GetNpcIdByPid(sbyte[] b)
    {
        return (b[3] & 0xff) | ((b[2] & 0xff) << 8) | ((b[1] & 0xff) << 16) |
               ((b[0] & 0xff) << 24);
    }


    /// <summary>
    /// Placements 1 to 3 swap the rank, name and background sprites and tint the battle point text.
    /// Any other value leaves the card as it is.
    /// </summary>
    public void SetOvermatchUI(int i)
    {
        switch (i)
        {
            case 1:
                if (m_RankImg != null)
                    PNGs.SetImage(m_RankImg, "arena_opnum_1st", true);
                if (m_NameImg != null)
                    PNGs.SetImage(m_NameImg, "arena_opname_1st", true);
                if (m_BGImg != null)
                    PNGs.SetImage(m_BGImg, "arena_1st", true);            
                if (m_TxtBattlePoint != null)
                    m_TxtBattlePoint.color = new Color(0.588f, 0.431f, 0.157f);
                break;
            case 2:
                if (m_RankImg != null)
                    PNGs.SetImage(m_RankImg, "arena_opnum_2nd", true);
                if (m_NameImg != null)
                    PNGs.SetImage(m_NameImg, "arena_opname_2nd", true);
                if (m_BGImg != null)
                    PNGs.SetImage(m_BGImg, "arena_2nd", true);
                if (m_TxtBattlePoint != null)
                    m_TxtBattlePoint.color = new Color(0.196f, 0.388f, 0.651f);
                break;
            case 3:
                if (m_RankImg != null)
                    PNGs.SetImage(m_RankImg, "arena_opnum_3rd", true);
                if (m_NameImg != null)
                    PNGs.SetImage(m_NameImg, "arena_opname_3rd", true);
                if (m_BGImg != null)
                    PNGs.SetImage(m_BGImg, "arena_3rd", true);
                if (m_TxtBattlePoint != null)
                    m_TxtBattlePoint.color = new Color(0.251f, 0.486f, 0.141f);
                break;
        }
    }
    /// <summary>
    /// Restyles a ranking-list row. Any rank above 3 shows the rank icon. From 11 up, the icon also
    /// gets a fixed sprite, while ranks 4 to 10 keep whatever sprite the icon already has. Ranks 1
    /// to 3 get per-place sprites and tints, and only rank 1 turns on the effect object. For
    /// example, rank 7 shows the icon, matches no case, and reaches the final resize.
    /// </summary>
    public void SetRankOvermatchUI(int i)
    {
        if (i > 3)
        {
            m_RankIconImg.gameObject.SetActive(true);              
        }
        if (i >= 11)
        {         
            PNGs.SetImage(m_RankIconImg, "arena_rankflag11th", true);
        }
        switch (i)
        {
            case 1:
                rankEffectObj.SetActive(true);
                if (m_txtRankBackGround != null)
                PNGs.SetImage(m_txtRankBackGround, "arena_rankpattern1st", true);
                if (m_RankImg != null)
                    PNGs.SetImage(m_RankImg, "arena_rankflag1st", true);
                if (m_BattlePointImg != null)
                    PNGs.SetImage(m_BattlePointImg, "arena_rank1st1", true);
                if (m_BGImg != null)
                    PNGs.SetImage(m_BGImg, "arena_rank1st", true);
                if (m_TxtLevel != null)
                    m_TxtLevel.color = new Color(0.5921569f, 0.43137255f, 0.15686275f);
                if (m_TxtNickName != null)
                    m_TxtNickName.color = new Color(0.5921569f, 0.43137255f, 0.15686275f);
                break;
            case 2:
                if (m_txtRankBackGround != null)
                    PNGs.SetImage(m_txtRankBackGround, "arena_rankpattern2nd", true);
                if (m_RankImg != null)
                    PNGs.SetImage(m_RankImg, "arena_rankflag2nd", true);
                if (m_BattlePointImg != null)
                    PNGs.SetImage(m_BattlePointImg, "arena_rank2nd1", true);
                if (m_BGImg != null)
                    PNGs.SetImage(m_BGImg, "arena_rank2nd", true);
                if (m_TxtLevel != null)
                    m_TxtLevel.color = new Color(0.1882353f, 0.39215687f, 0.6392157f);
                if (m_TxtNickName != null)
                    m_TxtNickName.color = new Color(0.1882353f, 0.39215687f, 0.6392157f);
                break;
            case 3:
                if (m_txtRankBackGround != null)
                    PNGs.SetImage(m_txtRankBackGround, "arena_rankpatter32rd", true);
                if (m_RankImg != null)
                    PNGs.SetImage(m_RankImg, "arena_rankflag3rd", true);
                if (m_BattlePointImg != null)
                    PNGs.SetImage(m_BattlePointImg, "arena_rank3rd1", true);
                if (m_BGImg != null)
                    PNGs.SetImage(m_BGImg, "arena_rank3rd", true);
                if (m_TxtLevel != null)
                    m_TxtLevel.color = new Color(0.2509804f, 0.48235294f, 0.14117648f);
                if (m_TxtNickName != null)
                    m_TxtNickName.color = new Color(0.2509804f, 0.48235294f, 0.14117648f);
                break;
        }

        // Runs for every rank, so m_txtRankBackGround must always be assigned. The other checks in
        // this method do not cover it.
        m_txtRankBackGround.SetNativeSize();
    }

}
