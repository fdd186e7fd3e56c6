/*
 * Opens the fiend shop screen and wires its close and purchase callbacks. Each purchase sends a
 * FiendMarketRequest, and the response with id 1098 replaces the player data and refreshes the
 * shop.
 */
using g;
using Libra;
using Libra.Unity;
using Libra.Unity.UI;
using UnityEngine;
using System.Runtime.CompilerServices;
using UnityEngine.Events;
using legend.util;
using legend.battle.logic;

public class LogicFiendShop : Libra.Unity.UI.LIBUnityUIObj<UIFiendShop> {

	public LogicFiendShop(){

	}

	protected override void OnCreate(){
		base.OnCreate();
		SetPrefab("UI/Fiend/UIFiendShop", string.Empty);
		this.UIScript.onEsc = delegate {
			Finish();
		};
		this.UIScript.onPurchaseGoods = delegate(int id) {
			NetworkManager.GetHandler().SendRequest(new FiendMarketRequest(id));
		};

		this.UIScript.Init();

		// The receiver registered here is cancelled in OnDestroy, so responses stop reaching this
		// screen once it is gone.
		NetworkManager.GetHandler().RegisterResponseReceiver(1098, new UnityAction<LResponse>(this.OnUpdateFunction));
	}

	protected override void OnDestroy ()
	{
		base.OnDestroy();
		NetworkManager.GetHandler().CancelResponseReceiver(1098, new UnityAction<LResponse>(this.OnUpdateFunction));
	}

	private void OnUpdateFunction(LResponse response)
	{
		FiendMarketResponse fiendMarketResponse = response as FiendMarketResponse;
		GameData.GetInstance().PlayerReplace2(fiendMarketResponse.Player);
		this.UIScript.Refresh();
	}
}
