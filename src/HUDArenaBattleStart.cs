/*
 * Drives the arena start banner. The coroutine fills in each side's name, score, portrait and
 * rank, where the rank's localized name and colour come from the tournament table chosen by that
 * side's score and rank. After a short pause it plays the animator at real-time speed whatever the
 * battle's time scale, then turns it off and restores the battle time scale. The caller must start
 * it as a coroutine, and the waits run on scaled time.
 */
using UnityEngine;
using System.Collections;
using legend;
using legend.battle.logic;
using UnityEngine.UI;
using g.txt;
using Libra.Unity.UI;

public class HUDArenaBattleStart : MonoBehaviour {
    /// <summary>
    /// 我方玩家名称
    /// </summary>
    public Text    selfNameTxt;
    /// <summary>
    /// 我方竞技场分数
    /// </summary>
    public Text    selfTournamentScoreTxt;
    /// <summary>
    /// 我方竞技场排名
    /// </summary>
    public Text    selfTournamentRankTxt;
    /// <summary>
    /// 我方竞技场头像
    /// </summary>
    public ComIcon selfTournamentPortrait;

    /// <summary>
    /// 敌方玩家名称
    /// </summary>
    public Text    rivalNameTxt;
    /// <summary>
    /// 敌方竞技场分数
    /// </summary>
    public Text    rivalTournamentScoreTxt;
    /// <summary>
    /// 敌方竞技场排名
    /// </summary>
    public Text    rivalTournamentRankTxt;
    /// <summary>
    /// 敌方竞技场头像
    /// </summary>
    public ComIcon rivalTournamentPortrait;

    /// <summary>
    /// 竞技场开始UI的动画
    /// </summary>
    public Animator uiAnimator;

    public HUDArenaBattleStart() {
    }

    // Use this for initialization
    void Start() {
    }

    // Update is called once per frame
    void Update() {
    }

    public IEnumerator PlayArenaBattleStartAnimation() {
        selfNameTxt.text = GameData.GetInstance().playerName;

        // The table row is selected from the player's score and rank at battle start as recorded
        // in BattleOriginalInfo. It supplies the rank text and its colour.
        TXTFactory.TXTtournament selfTable = TournamentReader.GetInstance().GetTable(
            GameData.GetInstance().GetTournamentTableId(BattleOriginalInfo.GetInstance().selfTournamentOriginalScore,
                BattleOriginalInfo.GetInstance().selfTournamentOriginalRank));

        selfTournamentRankTxt.text = LocalizationManager.GetInstance().GetString(selfTable.name);
        selfTournamentRankTxt.color = GameData.GetInstance().GetTournamentColor(selfTable);
        selfTournamentScoreTxt.text = BattleOriginalInfo.GetInstance().selfTournamentOriginalScore + "";
        selfTournamentPortrait.SetupIcon(LegendCharIcon.Create(new CharacterData(BattleOriginalInfo.GetInstance().selfTournamentPortrait,
            (short)1, CharacterOwnership.Self, 0, null, false), false));

        rivalNameTxt.text = BattleOriginalInfo.GetInstance().enemyTournamentName;

        TXTFactory.TXTtournament enemyTable = TournamentReader.GetInstance().GetTable(
            GameData.GetInstance().GetTournamentTableId(BattleOriginalInfo.GetInstance().enemyTournamentScore,
                BattleOriginalInfo.GetInstance().enemyTournamentRank));

        rivalTournamentRankTxt.text = LocalizationManager.GetInstance().GetString(enemyTable.name);
        rivalTournamentRankTxt.color = GameData.GetInstance().GetTournamentColor(enemyTable);
        rivalTournamentScoreTxt.text = BattleOriginalInfo.GetInstance().enemyTournamentScore + "";
        rivalTournamentPortrait.SetupIcon(LegendCharIcon.Create(new CharacterData(BattleOriginalInfo.GetInstance().enemyTournamentPortrait,
            (short)1, CharacterOwnership.Self, 0, null, false), false));

        yield return new WaitForSeconds(0.4f);

        uiAnimator.enabled = true;
        // Dividing the speed by the time scale cancels battle speed-up for the animation; for
        // example, at timeScale 2 the animator runs at half speed, which is normal speed in real
        // time.
        uiAnimator.GetComponent<Animator>().speed *= 1 / Time.timeScale;

        // WaitForSeconds counts scaled time, so multiplying by the time scale makes this about 1.5
        // real seconds; at timeScale 2 it waits 3 scaled seconds.
        yield return new WaitForSeconds(1.5f * Time.timeScale);

        uiAnimator.enabled = false;
        // The time scale is reapplied from the scene manager once the banner finishes.
        Time.timeScale = SceneManager3D.GetInstance().timeScale;

        yield return 0;
    }
}
