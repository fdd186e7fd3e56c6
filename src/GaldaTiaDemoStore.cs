/*
 * Store scene that lists products as buttons and reports purchase outcomes in alert dialogs. Awake
 * subscribes to the IAP utility's events, builds a fixed catalog and overrides each entry's price
 * and enabled flag from the utility. While a purchase runs, OnGUI draws a waiting animation;
 * otherwise it draws a Close button and the product buttons.
 */
using UnityEngine;
using System.Collections.Generic;
using GaldaTia;

public class GaldaTiaDemoStore : MonoBehaviour {
    private List<DemoIapProduct> mProductList = new List<DemoIapProduct>();
	/// <summary>
	/// Dot count, 0 to 5, shown after the purchasing label.
	/// </summary>
	private int mLoadingCounter = 0;
	private float mLastUpdateTime = 0;
	
	private void Awake() {
		// Removed again in OnDestroy, so the singleton's events stop referencing this destroyed
		// component.
		FrIapUtils.GetInstance().PurchaseCallback += OnPurchaseComplete;
		FrIapUtils.GetInstance().PurchaseAlreadyOwned += OnPurchaseAlreadyOwned;

        mProductList.Add(new DemoIapProduct("com.ifreyr.iapdemo.test0099usd", "6 IAP", EDemoIapType.NORMAL, "D6.00", true));
        mProductList.Add(new DemoIapProduct("com.ifreyr.iapdemo.test0499usd", "30 IAP", EDemoIapType.NORMAL, "D30.00", true));
		mProductList.Add(new DemoIapProduct("com.ifreyr.iapdemo.test0999usd", "68 IAP", EDemoIapType.NORMAL, "D68.00", true));
		mProductList.Add(new DemoIapProduct("com.ifreyr.iapdemo.test2999usd", "198 IAP", EDemoIapType.NORMAL, "D198.00", true));
		mProductList.Add(new DemoIapProduct("com.ifreyr.iapdemo.test4999usd", "328 IAP", EDemoIapType.NORMAL, "D328.00", true));
		mProductList.Add(new DemoIapProduct("com.ifreyr.iapdemo.test9999usd", "648 IAP", EDemoIapType.NORMAL, "D648.00", true));
		mProductList.Add(new DemoIapProduct("com.ifreyr.SanAction.0099mithril60GP", "AliPay", EDemoIapType.NORMAL, FrPayType.ALIPAY, "D6.00", true));
		mProductList.Add(new DemoIapProduct("com.ifreyr.SanAction.0099mithril60GP", "WXPay", EDemoIapType.NORMAL, FrPayType.WXPAY, "D6.00", true));

		foreach (var item in mProductList) {
			// Overrides apply only when a lookup returns non-null; otherwise the hardcoded values
			// stay.
			FrProductPrice price = FrIapUtils.GetInstance().GetProductPrice(item.IapId);
			if (price != null) {
				item.Price = price.Price;
			}

			FrProductEnable enable = FrIapUtils.GetInstance().GetProductEnable(item.IapId);
			if (enable != null) {
				item.Enabled = enable.Enabled;
			}
		}
    } 
	
	private void OnGUI() {
		if (FrIapUtils.GetInstance().IsPurchasing()) {
			string str = "Now Purchasing";
			// Adds a dot at most once per 0.2 s and wraps after 5, so one cycle takes at least 1.2
			// s.
			if (Time.time - mLastUpdateTime > 0.2f) {
	            mLastUpdateTime = Time.time;
	            mLoadingCounter = (mLoadingCounter + 1)%6;
	        }
			for (int i = 0; i < mLoadingCounter; i++) {
				str += ".";
			}
			GUI.Label(new Rect(Screen.width / 2f, Screen.height / 2f, 300f, 100f), str);
			return;
		}
		
		Rect closeSize = new Rect(Screen.width - 100f, 0f, 100f, 100f);
		if (GUI.Button(closeSize, "Close")) {
			Application.LoadLevel("GaldaTiaDemoMain");
			return;
		}
		
		// Counts only enabled entries, so hidden products leave no gaps between buttons.
		int id = 0;
		foreach(var item in mProductList) {
			if (!item.Enabled) {
				continue;
			}

			// Slot height uses the full list count: 8 entries on an 850 px screen give 100 px
			// slots and 90 px buttons at y 25, 125, ...; disabled entries leave space at the
			// bottom.
			Rect btnSize = new Rect(Screen.width / 2f - 150f, 25f + id * (Screen.height - 50f) / mProductList.Count, 300f, 
            	(Screen.height - 50f) / mProductList.Count - 10f);
			if (GUI.Button(btnSize, item.DisplayName + "\n" + item.Price)) {
				// The alert doesn't block the purchase; DoPurchase runs in both cases.
				if (FrIapUtils.GetInstance().IsPurchaseUncompleted(item.IapId)) {
					TellarenPlugin.CallAlertDialog("You can get " + item.IapId + " by free");
				}
				FrIapUtils.GetInstance().DoPurchase(item.IapId, item.PayType);
			}
            id++;
        }
	}

	private void OnDestroy() {
		if (FrIapUtils.GetInstance() != null) {
			FrIapUtils.GetInstance().PurchaseCallback -= OnPurchaseComplete;
			FrIapUtils.GetInstance().PurchaseAlreadyOwned -= OnPurchaseAlreadyOwned;
		}
	}
   
	private void OnPurchaseComplete(FrPurchaseResult result) {
		if (result == null) {
			TellarenPlugin.CallAlertDialog("Purchase Fail! No result!");
			return;
		}

		if (result.Status == FrIapStatus.SUCCESS) {
			TellarenPlugin.CallAlertDialog("Purchase Success!");
		} else {
			// Shows the status as a number, e.g. "Purchase Fail! Error: 1", and appends the
			// message only when it is non-empty.
			string str = "Purchase Fail! Error: " + ((int)result.Status);
			if (!string.IsNullOrEmpty(result.ErrorMessage)) {
				str += "\nError info: " + result.ErrorMessage;
			}
			TellarenPlugin.CallAlertDialog(str);
		}
	}

	private void OnPurchaseAlreadyOwned() {
		TellarenPlugin.CallAlertDialog("Product is already owned and you can get it by free");
		FrIapUtils.GetInstance().RestorePurchaseForAndroid();
	}
}
