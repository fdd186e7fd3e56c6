/*
 * Sets up the dungeon activity main panel: after loading its prefab it wires the close, shop,
 * go-to-activity and help buttons, each opening another object through LegendRoot, then draws the
 * panel once.
 */
using UnityEngine;

using Libra.Unity.UI;
using Libra.Unity;
using UnityEngine.Events;
using g.utils;
public class LogicDungeonActivityMainPanel: LIBUnityUIObj<UIDungeonActivityMainPanel>
{
	private StoreData activityStoreData = new StoreData();

    protected override void OnCreate()
    {
        base.OnCreate();
        SetPrefab("UI/Dungeon/UIDungeonActivityMainPanel");
        UIScript.onEscBtn = Finish;

        UIScript.onShopBtn = () =>
        {
			LogicDungeonEventShop logic = new LogicDungeonEventShop();
			LegendRoot.GetInstance().ActiveObj(logic);
        };

        UIScript.onGotoDungeonActivityBtn = () =>
        {
            LegendRoot.GetInstance().GotoDungeonActivity();
        };

        UIScript.onActivityInfoBtn = () =>
        {
            LogicUIHelpPage logic = new LogicUIHelpPage();
            // The help page text comes from the localized help key for the dungeon event.
            logic.SetText(LocalizationManager.GetInstance().GetString("${HELP_BUTTON_DUNGEON_EVENT}"));
            LegendRoot.GetInstance().ActiveObj(logic);
        };
        // The first refresh runs after every button handler is assigned.
        UIScript.RefreshUI();
    }
}
