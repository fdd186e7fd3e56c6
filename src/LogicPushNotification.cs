/*
 * Loads the push settings prefab, shows the player's current push setting, and writes the energy
 * toggle straight into UserData.enableEnergyNotification.
 */
using Libra.Unity.UI;
using UnityEngine;

public class LogicPushNotification : LIBUnityUIObj<UIPushNotification>
{
    public LogicPushNotification() { }

    protected override void OnCreate()
    {
        base.OnCreate();
        SetPrefab("UI/System/UIPushNotification");

        UIScript.onToggleEnergyNotification = (isOn) =>
        {
            UserData.GetInstance().enableEnergyNotification = isOn;
        };

        UIScript.Refresh(GameData.GetInstance().Player.pushSetting);
    }
}
