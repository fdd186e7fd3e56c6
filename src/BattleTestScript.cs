/*
 * Debug screen with two buttons: one starts a level battle using the player's first battle
 * formation and character list, and the other closes the topmost UI.
 */
using g.net;
using g.utils;
using com.tellaren.legend.net.protocol;
using com.battle.check;
using UnityEngine;

public class BattleTestScript : MonoBehaviour
{
    void OnGUI()
    {
        if (UnityEngine.GUI.Button(new Rect(100, 100, 200, 50), "战斗"))
        {
            BattleOriginalInfo.GetInstance().BattleType = (int)BattleTypeEnum.BATTLE_TYPE_LEVEL;
            #region sendbuf
            BattleOriginalInfo.GetInstance().AttackerFormationList = GameData.GetInstance().Player.playerFight.battleFormation[0];
            BattleOriginalInfo.GetInstance().AttackerCharacterList = GameData.GetInstance().Player.character;
            #endregion
            LegendRoot.GetInstance().GotoBattle();
        }
        if (UnityEngine.GUI.Button(new Rect(100, 200, 200, 50), "关闭最高层UI"))
        {
            LegendRoot.GetInstance().CancelTopUI();
        }
    }
}
