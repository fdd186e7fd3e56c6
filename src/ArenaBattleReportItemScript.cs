/*
 * Fills one row of the arena battle-report list from a PArenaBattleReport. SetReport stores the
 * report and styles the row for a loss. It then fills the opponent's name, level, head icon and
 * battle point, either from the NPC and enemy tables or from the report's own player fields. Last
 * it fills the row number, elapsed time, attacker mark and rank change. Every UI reference is
 * null-checked, so a prefab may leave any of them unassigned, and SetCheck toggles a selection
 * mark that Start hides.
 */
using UnityEngine;
using Libra.Unity.UI;
using UnityEngine.UI;
using com.tellaren.legend.net.protocol;
using g.txt;
using legend;
using legend.battle.logic;

public class ArenaBattleReportItemScript : MonoBehaviour
{
    [SerializeField]
    Text m_TxtNickName;

    [SerializeField]
    Text m_TxtLevel;

    [SerializeField]
    Text m_TxtSerialNumber;

    [SerializeField]
    Text m_TxtDeltaRank;

    [SerializeField]
    Text m_TxtIsAttacker;

    [SerializeField]
    Text m_TxtTime;

    [SerializeField]
    Image m_ImgIsVictory;

    [SerializeField]
    ComIcon m_ImgHead;

    [SerializeField]
    Image m_ImgCheck;

    [SerializeField]
    Image battleBGImg;

    [SerializeField]
    Text battlePointTxt;

    //战报回放底图
    [SerializeField]
    Image repItemBGImg;

    public Button repBtn;

    // 战报数据
    PArenaBattleReport mDataReport = null;
    /// <summary>
    /// Exposes the same report SetReport stores; setting it only swaps the stored reference and
    /// does not refresh the row.
    /// </summary>
    public PArenaBattleReport dataReport
    {
        get { return mDataReport; }
        set { mDataReport = value; }
    }

    void Start()
    {
        SetCheck(false);
    }

    /// <summary>
    /// All shown data comes from report; index is zero-based and is used only for the serial
    /// number.
    /// </summary>
    public void SetReport(PArenaBattleReport report, int index)
    {
        mDataReport = report;
        Debug.Log(dataReport.result);
        // Only a loss changes the flag image, both backgrounds and the name and level colours;
        // nothing here sets a won-state look, so a win keeps whatever the prefab already holds.
        if (!dataReport.result)
        {
            //失败
            if (m_ImgIsVictory != null)
            {
                PNGs.SetImage(m_ImgIsVictory, "arena_loseflag", true);
            }
            if (battleBGImg != null)
            {
                PNGs.SetImage(battleBGImg, "message_numbg_b", true);
            }
            if (repItemBGImg != null)
            {
                PNGs.SetImage(repItemBGImg, "arena_reportframe2", true);
            }
            if (m_TxtNickName != null)
            {
                m_TxtNickName.color = new Color(150 / 256f, 86 / 256f, 51 / 256f);
            }
            if (m_TxtLevel != null)
            {
                m_TxtLevel.color = new Color(150 / 256f, 86 / 256f, 51 / 256f);
            }
           
        }

        // A target id whose first two bytes are both zero is treated as an NPC, and its NPC table
        // id is then read from the first four bytes.
        if (dataReport.targetId[0] == 0 && dataReport.targetId[1] == 0) //目标是NPC
        {
            int npcId = GetNpcIdByPid(dataReport.targetId);
            // The six slots match the enemy_1 to enemy_6 columns; a column holding zero leaves its
            // slot unset.
            TXTFactory.TXTenemy[] enemyTbl = new TXTFactory.TXTenemy[6];
            TXTFactory.TXTarena arenaNPCTbl = ArenaNPCReader.GetInstance().GetTable(npcId);
            if (arenaNPCTbl.enemy_1 != 0)
            {
                enemyTbl[0] = EnemyReader.GetInstance().GetTable(arenaNPCTbl.enemy_1);
            }
            if (arenaNPCTbl.enemy_2 != 0)
            {
                enemyTbl[1] = EnemyReader.GetInstance().GetTable(arenaNPCTbl.enemy_2);
            }
            if (arenaNPCTbl.enemy_3 != 0)
            {
                enemyTbl[2] = EnemyReader.GetInstance().GetTable(arenaNPCTbl.enemy_3);
            }
            if (arenaNPCTbl.enemy_4 != 0)
            {
                enemyTbl[3] = EnemyReader.GetInstance().GetTable(arenaNPCTbl.enemy_4);
            }
            if (arenaNPCTbl.enemy_5 != 0)
            {
                enemyTbl[4] = EnemyReader.GetInstance().GetTable(arenaNPCTbl.enemy_5);
            }
            if (arenaNPCTbl.enemy_6 != 0)
            {
                enemyTbl[5] = EnemyReader.GetInstance().GetTable(arenaNPCTbl.enemy_6);
            }

            // The shown battle point is the sum over all six slots, each scored with factor 1.
            int enemyBp = 0;
            for (int enemyIndex = 0; enemyIndex < enemyTbl.Length; ++enemyIndex)
            {
                enemyBp += BattlePointUtil.GetEnemyBattlePoint(enemyTbl[enemyIndex].id, 1d);
            }
            if (battlePointTxt != null)
            {
                battlePointTxt.text = enemyBp + "";
            }

            if (m_TxtNickName != null)
            {
                m_TxtNickName.text = LocalizationManager.GetInstance().GetString(arenaNPCTbl.name);
            }
            if (m_ImgHead != null)
            {
                m_ImgHead.SetupIcon(LegendCharIcon.Create(new CharacterData((int)arenaNPCTbl.portrait, 1,
                                                                            CharacterOwnership.Self, 0),
                                                                            false));
            }
            if (m_TxtLevel != null)
            {
                m_TxtLevel.text = LocalizationManager.GetInstance().GetString("${UI_CHA_27}") + arenaNPCTbl.lv;
            }
        }
        else //目标是玩家
        {
            if (m_TxtLevel != null)
            {
                m_TxtLevel.text = LocalizationManager.GetInstance().GetString("${UI_CHA_27}") + dataReport.targetLv;
            }
            if(m_TxtNickName != null)
            {
                m_TxtNickName.text = dataReport.targetName;
            }
            if (battlePointTxt != null)
            {
                battlePointTxt.text = dataReport.targetBattlepoint + "";
            }
            if (m_ImgHead != null)
            {
                int cid;
                // A zero arenaPortrait falls back to character id 4.
                if (report.arenaPortrait != 0)
                {
                    cid = report.arenaPortrait;
                }
                else
                {
                    cid = 4;
                }
                Debug.LogError("cid"+cid);
                m_ImgHead.SetupIcon(LegendCharIcon.Create(new CharacterData(cid, 1,
                                                                           CharacterOwnership.Self, 0),
                                       false));
            }
        }
            
        if (m_TxtSerialNumber != null)
        {
            m_TxtSerialNumber.text = (index + 1) + "";
        }

        if (m_TxtTime != null)
        {
            Debug.Log(dataReport.time);
            // The gap is treated as milliseconds and the largest non-zero unit is shown:
            // 90,000,000 gives deltaDay 1, while 5,400,000 gives deltaDay 0 and deltaHour 1.
            long deltaTime = TimeUtil.GetDeltaWithNetWorkTime(dataReport.time);
            int deltaDay = (int)(deltaTime / 1000 / 60 / 60 / 24);
            int deltaHour = (int)(deltaTime / 1000 / 60 / 60);
            int deltaMin = (int)(deltaTime / 1000 / 60);
            int deltaSec = (int)(deltaTime / 1000);
            if (deltaDay > 0)
            {
                m_TxtTime.text = LocalizationManager.GetInstance().GetString("${UI_ARE_22}", deltaDay);
            }
            else if (deltaHour > 0)
            {
                m_TxtTime.text = LocalizationManager.GetInstance().GetString("${UI_ARE_23}", deltaHour);
            }
            else if (deltaMin > 0)
            {
                m_TxtTime.text = LocalizationManager.GetInstance().GetString("${UI_ARE_24}", deltaMin);
            }
            else
            {
                // Anything under one minute still shows the minute string with 1, so the row never
                // reads zero.
                m_TxtTime.text = LocalizationManager.GetInstance().GetString("${UI_ARE_24}", 1);
            }
        }
        if (m_TxtIsAttacker != null)
        {
            if (dataReport.attacker)
            {
                m_TxtIsAttacker.text = "攻";
            }
            else
            {
                m_TxtIsAttacker.text = "守";
            }
        }

        if (m_TxtDeltaRank != null)
        {
            // The number is the size of the change and the colour gives its direction: before 10
            // and after 7 shows 3 in green, before 7 and after 10 shows 3 in red, and no change
            // shows 0 in white.
            m_TxtDeltaRank.text = Mathf.Abs(report.rankingAfter - report.rankingBefore).ToString();
            if ((report.rankingAfter - report.rankingBefore) < 0)
            {
                m_TxtDeltaRank.color = Color.green;
            }
            else if ((report.rankingAfter - report.rankingBefore) > 0)
            {
                m_TxtDeltaRank.color = Color.red;
            }
            else
            {
                m_TxtDeltaRank.color = Color.white;
            }
        }
    }

    /// <summary>
    /// Builds a big-endian int from bytes 0 to 3, so b needs at least four entries; &amp; 0xff
    /// stops sbyte sign extension, so -1 adds 255. Example: {0, 0, 1, 44} gives 256 + 44 = 300.
    /// </summary>
    private int GetNpcIdByPid(sbyte[] b)
    {
        return (b[3] & 0xff) | ((b[2] & 0xff) << 8) | ((b[1] & 0xff) << 16) | ((b[0] & 0xff) << 24);
    }
    /// <summary>
    /// Does nothing when no check image is assigned.
    /// </summary>
    public void SetCheck(bool isCheck)
    {
        if (m_ImgCheck!=null)
        {
            if (isCheck)
            {
                m_ImgCheck.gameObject.SetActive(true);
            }
            else
            {
                m_ImgCheck.gameObject.SetActive(false);
            }
        } 
    }
}
