/*
 * Loads the Level_Infinity level from an asset bundle and then shows an infinity UI controller.
 * Its battle callback copies the player's characters into the attacker list before switching to
 * battle.
 */
using UnityEngine;

public class LogicInfinityScene : ComLevelObj
{
    protected override void OnCreate()
    {
        base.OnCreate();
        LoadLevelByAssetbundle("Level_Infinity");
    }

    protected override void OnLevelLoadFinish()
    {
        base.OnLevelLoadFinish();
        UIInfinityController controller = new UIInfinityController();
        controller.OnInfinityBattle = this.SelectBattleLevel;
        LegendRoot.GetInstance().ActiveObj(controller);
    }

    #region 处理选中战斗关卡
    private void SelectBattleLevel()
    {
        BattleOriginalInfo.GetInstance().AttackerCharacterList = GameData.GetInstance().Player.character;
        LegendRoot.GetInstance().GotoBattle();
    }
    #endregion

}
