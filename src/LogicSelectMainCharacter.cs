/*
 * Drives the first-character choice screen. Tapping enter sends a FirstCharacterRequest for the
 * selected index, records an initial character ID and updates the role info. The reply on response
 * code 1038 moves on to the gacha screen.
 */
using UnityEngine;
using UnityEngine.Events;
using System;
using Libra.Unity;
using Libra.Unity.UI;

/// <summary>
/// 新角色选择逻辑
/// </summary>
public class LogicSelectMainCharacter : LIBUnityUIObj<UISelectMainCharacter>
{

    /// <summary>
    /// 初始化资源
    /// </summary>
    protected override void OnCreate()
    {
        base.OnCreate();

        SetPrefab("UI/SelectMainCharacter/UISelectMainCharacter");

        UIScript.onTapEnterGame = () => {
            int index = UIScript.mainCharacterIndex;
            Debug.Log("pos " + index);
            NetworkManager.GetHandler().SendRequest(new FirstCharacterRequest(index, String.Empty));
            // The ID is index * 4 + 2, stored as a short; for example, index 2 gives 10.
            GameData.GetInstance().Player.initCharacterId = (short)(index * 4 + 2);
            FrConstantAction.UpdateRoleInfo(ConstantData.GameID, ConstantData.UID, ConstantData.ServerId, 1.ToString());
        };

        NetworkManager.GetHandler().RegisterResponseReceiver(1038, OnMsgGetFirstCharacter);

        // Shows the large character image for index 0 as the screen opens.
        UIScript.Refresh();
    }

    /// <summary>
    /// 释放资源
    /// </summary>
    protected override void OnDestroy()
    {
        base.OnDestroy();
        // Paired with the registration in OnCreate.
        NetworkManager.GetHandler().CancelResponseReceiver(1038, OnMsgGetFirstCharacter);
    }

    private void OnMsgGetFirstCharacter(LResponse response)
    {
        LegendRoot.GetInstance().GotoGacha();
    }

}
