/*
 * Holds one demo store entry: iap id, display text, type, price text, enabled flag and pay type,
 * each readable and writable through a property. The store scene builds these entries, then
 * overwrites Price and Enabled from the IAP utility's lookups before drawing any buttons.
 */
using UnityEngine;
using GaldaTia;

public class DemoIapProduct {
	private string mIapId;
	private string mDisplayName;
	private EDemoIapType mType;
	private string mPrice = string.Empty;
	private bool mEnabled;
	private FrPayType mPayType;
	
	/// <summary>
	/// Leaves mPayType at default(FrPayType), so these entries pass that zero value to DoPurchase.
	/// </summary>
	public DemoIapProduct(string iapId, string displayName, EDemoIapType type, string price, bool enabled) {
		mIapId = iapId;
		mDisplayName = displayName;
		mType = type;
		mPrice = price;
		mEnabled = enabled;
	}

	/// <summary>
	/// Used where a pay type is named; two store entries share one iap id and differ only here.
	/// </summary>
	public DemoIapProduct(string iapId, string displayName, EDemoIapType type, FrPayType payType, string price, bool enabled) {
		mIapId = iapId;
        mDisplayName = displayName;
		mType = type;
		mPayType = payType;
		mPrice = price;
        mEnabled = enabled;
    }
	
	public string IapId{
		set{ mIapId = value; }
		get{ return mIapId; }
	}
	
	public string DisplayName{
		set{ mDisplayName = value; }
		get{ return mDisplayName; }
	}
	
	public EDemoIapType Type{
		set{ mType = value; }
		get{ return mType; }
	}
	
	public string Price{
		set{ mPrice = value; }
		get{ return mPrice; }
	}

	public bool Enabled {
		set{ mEnabled = value; }
		get{ return mEnabled; }
	}

	public FrPayType PayType {
		set{ mPayType = value; }
		get{ return mPayType; }
	}
}
