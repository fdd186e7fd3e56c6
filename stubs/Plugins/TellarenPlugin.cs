// Stand-in for the maker's native Android/iOS bridges (TellarenPlugin, FreyrPlugin): Google Play set-up, in-app billing
// and alert dialogs. Billing is never initialised here and no purchase is ever paid: a purchase is answered with the
// failure the native side reports when billing is unavailable. Only a test may set IapInited.
using System.Reflection;
using UnityEngine;

public static class TellarenPlugin
{
	// Whether the store's billing answered its set-up; nothing but a test's own code sets this.
	public static bool IapInited;

	public static void InitGooglePlay()
	{
	}

	public static void CallAlertDialog(string text)
	{
		Debug.Log(text);
	}

	public static bool CallIsIapInited()
	{
		return IapInited;
	}

	public static void CallCheckLostOrder()
	{
	}

	public static void CallRestoreLostOrder(string iapId)
	{
		PurchaseUnavailable();
	}

	public static void CallPurchaseProduct(string iapId, string payload)
	{
		PurchaseUnavailable();
	}

	public static void CallFinishProduct(string token)
	{
	}

	// What the native side sends back (as UnitySendMessage to the "FrIapUtils" object) when billing is unavailable:
	// status 50 (purchase failed) and a message.
	static void PurchaseUnavailable()
	{
		GameObject go = GameObject.Find("FrIapUtils");
		if (go == null)
		{
			return;
		}
		foreach (MonoBehaviour behaviour in go.GetComponents<MonoBehaviour>())
		{
			MethodInfo method = behaviour.GetType().GetMethod("PurchaseFailFromEclipse", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null)
			{
				method.Invoke(behaviour, new object[] { "50&billing is not available" });
			}
		}
	}
}

public static class FreyrPlugin
{
	// Whether the store's billing answered its set-up; nothing but a test's own code sets this.
	public static bool IapInited;

	public static bool CallIsIapInited()
	{
		return IapInited;
	}
}
