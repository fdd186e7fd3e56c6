/*
 * Runs the name-entry screen. Tapping enter sends a SetPlayerNameCommandRequest with the typed
 * name, unless the name is empty. The reply on response code 1002 closes the screen and calls
 * OnEnterGame.
 */
using UnityEngine;
using UnityEngine.Events;
using Libra.Unity;
using Libra.Unity.UI;

public class LogicCreatName : LIBUnityUIObj<UICreatName>
{
	/// <summary>
	/// Must be assigned before the reply arrives, because the handler invokes it without a null
	/// check.
	/// </summary>
	public UnityAction OnEnterGame;

	/// <summary>
	/// 初始化资源
	/// </summary>
	protected override void OnCreate ()
	{
		base.OnCreate ();

        SetPrefab("UI/SelectMainCharacter/UICreatName");

        UIScript.onTapEnterGame = () =>{
            if(!string.IsNullOrEmpty(UIScript.nameInputed))
            {
                string name = UIScript.nameInputed;
                NetworkManager.GetHandler().SendRequest(new SetPlayerNameCommandRequest(name));
            }

        };

        NetworkManager.GetHandler().RegisterResponseReceiver(1002,OnMsgSetPlayerName);
	}

	protected override void OnDestroy ()
	{
		base.OnDestroy ();
        // Undoes the registration made in OnCreate.
        NetworkManager.GetHandler().CancelResponseReceiver(1002,OnMsgSetPlayerName);
    }

    private void OnMsgSetPlayerName(LResponse response)
    {
        Finish();
        OnEnterGame();
    }
}
