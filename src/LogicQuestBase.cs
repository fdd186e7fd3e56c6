/*
 * Shared base for quest screens that turns a task link into navigation. QuestLink switches on
 * TaskLink. For level-gated destinations it computes the unlock level from a formula and, when the
 * player is below it, shows a localized warning carrying that level instead of navigating. The
 * callers in this document call Finish before QuestLink.
 */
using UnityEngine;
using UnityEngine.UI;
using Libra.Unity;
using Libra.Unity.UI;
using legend.battle.logic;

/// <summary>
/// T is the MonoBehaviour view type that LIBUnityUIObj exposes to subclasses.
/// </summary>
public class LogicQuestBase<T> : LIBUnityUIObj<T> where T : MonoBehaviour
{
    protected void QuestLink(TaskLink linkType)
    {
        // The initial 1 is never read: every gated case overwrites it from its formula before
        // comparing.
        int levelRequest = 1;
        switch (linkType)
        {
        // 地图
        case TaskLink.Map:
            // The map opens at the chapter index currently stored in GameData.
            LegendRoot.GetInstance().GotoMap(true, GameData.GetInstance().GetCurrentChapterIndex());
            break;
        
        // 地下城
        case TaskLink.Dungon:
            // For example, if the formula yields 15 and playerLv is 12, then 12 < 15 and the
            // warning shows 15. At level 15 or higher the player goes to the dungeon, so reaching
            // the exact unlock level is enough.
            levelRequest = g.formula.GFormula.runIntFormula(ConstantData.Frm_Dungeon_Unlock_Level);
            if (GameData.GetInstance().playerLv < levelRequest)
            {
                LegendRoot.GetInstance().PopConfirmDialog(
                    LocalizationManager.GetInstance().GetString("${UI_WARNING_44}", levelRequest), null);
            }
            else
            {
                LegendRoot.GetInstance().GotoDungeon();
            }
            break;

        // 竞技场
        case TaskLink.Arena:
            // Same gate as the dungeon, using the tournament unlock formula; a passing player gets
            // a new UIArenaNewController.
            levelRequest = g.formula.GFormula.runIntFormula(ConstantData.Frm_Tournament_Unlock_Level);
            if (GameData.GetInstance().playerLv < levelRequest)
            {
                LegendRoot.GetInstance().PopConfirmDialog(
                    LocalizationManager.GetInstance().GetString("${UI_WARNING_44}", levelRequest), null);
            }
            else
            {
                LegendRoot.GetInstance().ActiveObj(new UIArenaNewController());
            }
            break;

        // 每日关卡
        case TaskLink.Daily:
            // The daily level has no level check here and opens for any player.
            LegendRoot.GetInstance().ActiveObj(new LogicDailyLevel());
            break;

        // 装备打造
        case TaskLink.Smithy:
            // Same gate, using the forge unlock formula, before going to the smithy.
            levelRequest = g.formula.GFormula.runIntFormula(ConstantData.Frm_Forge_Unlock_Level);
            if (GameData.GetInstance().playerLv < levelRequest)
            {
                LegendRoot.GetInstance().PopConfirmDialog(
                    LocalizationManager.GetInstance().GetString("${UI_WARNING_44}", levelRequest), null);
            }
            else
            {
                LegendRoot.GetInstance().GotoSmithy();
            }
            break;

        // 英雄升级
        case TaskLink.Character:
            LegendRoot.GetInstance().ActiveObj(new LogicCharacterEDUList());
            break;

        // 商城购买
        case TaskLink.IAP:
            LegendRoot.GetInstance().PopGoldShop();
            break;

        // 图腾召唤
        case TaskLink.DrawCard:
            LegendRoot.GetInstance().GotoGacha();
            break;

        // 无限塔
        case TaskLink.Infinity:
            // Same gate, using the infinity-level unlock formula.
            levelRequest = g.formula.GFormula.runIntFormula(ConstantData.Frm_Infinitylevel_Unlock_Level);
            if (GameData.GetInstance().playerLv < levelRequest)
            {
                LegendRoot.GetInstance().PopConfirmDialog(
                    LocalizationManager.GetInstance().GetString("${UI_WARNING_44}", levelRequest), null);
            }
            else
            {
                LegendRoot.GetInstance().GotoInfinity();
            }
            break;

        // 装备升阶
        case TaskLink.Equipment:
            LegendRoot.GetInstance().ActiveObj(new LogicEquipmentBag());
            break;

        // Any link value not listed above does nothing. Because callers have already finished
        // their window, the player is just returned to the previous screen.
        default:
            break;
        }
    }
}
