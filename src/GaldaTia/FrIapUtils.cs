/*
 * Runs in-app purchases by coordinating a native store plugin with an HTTP charge server, using
 * one persistent MonoBehaviour. A purchase goes DoPurchase, then HttpPurchaseProduct, which asks
 * the server for an order and hands it to TellarenPlugin. The receipt then comes back through
 * ValidateReceipt or PurchaseCallbackWP, and HttpValidateReceipt checks it with the server before
 * PurchaseSuccess. Native-side message methods and the coroutines share the mCurrentIapId,
 * mPayType and mIsPurchasing state. InitUtils must run first, because Update does nothing until it
 * does. After that, Update keeps retrying the store check, the product-switch download and the
 * local-provide order polls on fixed intervals.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Prime31.WinPhoneStore;
using SimpleFramework;

namespace GaldaTia
{
	/// <summary>
	/// The constructor is private, so instances only come from AddComponent inside GetInstance.
	/// </summary>
	public class FrIapUtils : MonoBehaviour {
		
		/// <summary>
		/// Name of the GameObject that carries this component; GetInstance looks up and creates the
		/// object under this name.
		/// </summary>
		public const string IAP_UTILS_NAME = "FrIapUtils";

		private const float  ACCESS_STORE_MAX_TIME = 15;
		/// <summary>
		/// Seconds between CheckLostOrderForAndroid retries in Update while the plugin is not yet
		/// initialized.
		/// </summary>
		private const float  ACCESS_STORE_INTERVAL = 15;
		/// <summary>
		/// Seconds of game time a product-info request may run before it is disposed and counted as
		/// failed.
		/// </summary>
		private const float  ACCESS_SERVER_MAX_TIME = 30; 
		/// <summary>
		/// Seconds after the last product-info attempt finished before Update starts another,
		/// counted from mLastAccessServerTime.
		/// </summary>
		private const float  ACCESS_SERVER_INTERVAL = 15;
		/// <summary>
		/// Seconds before a single-get poll stops waiting. Unlike the other requests, it is not
		/// disposed when it times out.
		/// </summary>
		private const float  HTTP_SINGLE_GET_TIMEOUT = 10;
		/// <summary>
		/// Gap in seconds between the end of one single-get poll and the start of the next.
		/// </summary>
		private const float  HTTP_SINGLE_GET_INTERVAL = 20;
		/// <summary>
		/// Number of single-get polls armed by InitUtils.
		/// </summary>
		private const int  HTTP_SINGLE_GET_LAUNCH_COUNT = 1;
		/// <summary>
		/// Number of single-get polls armed after a success or a wait-for-confirmation result. Each
		/// poll decrements the count, and a server code of 0 zeroes it.
		/// </summary>
		private const int  HTTP_SINGLE_GET_INQUIRE_COUNT = 5;
		private const int	HTTP_GET_ORDER_TIMEOUT = 40; 
		private const int	HTTP_VALIDATE_TIMEOUT = 40; 
		private const int	HTTP_FAIL_SUBMIT_TIMEOUT = 40; 
		
		private float 	mAccessStoreStartTime = 0;
		private float 	mLastAccessStoreTime = 0;
	
	
		public PurchaseCallbackDelegate				PurchaseCallback = null;
		public PurchaseAlreadyOwnedDelegate			PurchaseAlreadyOwned = null;
		public PurchaseLocalProvideDelegate			PurchaseLocalProvide = null;
		
		private static FrIapUtils mInstance = null;
		/// <summary>
		/// Set on the first GetInstance call, so every later call returns mInstance without
		/// searching the scene again.
		/// </summary>
		private static bool IsCreateInstance = false;
		
		/// <summary>
		/// Gate for Update; the retry loops only run after InitUtils has stored the server address
		/// and ids.
		/// </summary>
		private bool mIsInited  = false;
		
		/// <summary>
		/// When true, orders are created with single set, and orders reported by single-get polls
		/// are passed to PurchaseLocalProvide.
		/// </summary>
		private bool 	mIsLocalProvide = false;
		
		private int		mGameId = 0;
		private string 	mVersion = null;
		private string 	mPlayerId = string.Empty;
		private int		mServerId = 0;
		private string	mIapServerAddress = null;
		private string  mIapCallbackIp = null;
		
		/// <summary>
		/// Prices from the store, keyed by iapId. The string overload of GetIapInfoSuccess fills it
		/// and keeps existing entries, while the ListingInformation overload rebuilds it.
		/// </summary>
		private Dictionary<string, FrProductPrice> mProductPriceDic = new Dictionary<string, FrProductPrice>();
		/// <summary>
		/// Per-product switches from the server, keyed by iapId; the first value stored for an id
		/// is kept.
		/// </summary>
		private Dictionary<string, FrProductEnable> mProductEnableDic = new Dictionary<string, FrProductEnable>();
		
		private bool 	mIsAccessStoreSuccess = false;
		private bool 	mIsAccessingStore = false;
		
		
		private bool	mIsSingleGetSuccess = false;
		private bool	mIsInSingleGetProgress = false;
		private float   mLastSingleGetTime = 0;
		
		private bool mIsAccessServerSuccess = false;
		private bool mIsAccessingServer = false;
		private float mLastAccessServerTime = 0;

		
		/// <summary>
		/// Product of the purchase in flight. It also serves as the PlayerPrefs key under which
		/// that purchase's order id is saved.
		/// </summary>
		private string mCurrentIapId = string.Empty;
		private string mCurrentPayId = string.Empty;
		/// <summary>
		/// Single-purchase lock. DoPurchase and RestorePurchaseForAndroid do nothing while it is
		/// set, and the success and failure paths clear it.
		/// </summary>
		private bool mIsPurchasing = false;
		/// <summary>
		/// Pay type chosen by the last DoPurchase. It decides the channel name and whether
		/// HttpValidateReceipt reads the order id from the receipt.
		/// </summary>
		private FrPayType mPayType;
		
		private int mSingleGetRemainCount;
		
		private FrIapUtils()
		{
		}
		
		/// <summary>
		/// On the first call, reuses a scene object named IAP_UTILS_NAME and adds the component if
		/// that object lacks it, or creates the object. DontDestroyOnLoad keeps it across scene
		/// loads.
		/// </summary>
		public static FrIapUtils GetInstance()
		{
			if (!IsCreateInstance) 
			{
				IsCreateInstance = true;
				if(mInstance == null)
				{
					 GameObject fIapUtilPart = GameObject.Find(IAP_UTILS_NAME);
					 if (fIapUtilPart != null)
					 {
						mInstance = fIapUtilPart.GetComponent<FrIapUtils>();
						if (mInstance == null)
						{
							mInstance = fIapUtilPart.AddComponent<FrIapUtils>();
						}

					}
					else 
					{
						fIapUtilPart = new GameObject(IAP_UTILS_NAME);
						mInstance = fIapUtilPart.AddComponent<FrIapUtils>();
							
					}
					// We never destroy the iap utils gameObject
					DontDestroyOnLoad(fIapUtilPart);
				}
			}
			return mInstance;
		}
		
		/// <summary>
		/// Stores the ids and server address that every request uses. It then starts the store
		/// check and the product-info download and only then sets mIsInited. Until that flag is
		/// set, Update runs no retries.
		/// </summary>
		public void InitUtils(int gameId, string playerId, string version, int serverId, string iapServerAddress, string iapCallbackIp, bool isLocalProvide = false)
		{
			Debug.Log("InitUtils...gameId: " + gameId + ", playerId: " + playerId + 
				", version: " + version + ", serverId: " + serverId + ", iapServerAddress: " + iapServerAddress + ", iapCallbackIp: " + iapCallbackIp);
			
			mGameId = gameId;
			mPlayerId = playerId;
			mVersion = version;
			mServerId = serverId;
			mIapServerAddress = iapServerAddress;
			mIapCallbackIp = iapCallbackIp;
			
			mIsLocalProvide = isLocalProvide;
			// Arms one single-get poll. Update starts it once Time.time passes
			// HTTP_SINGLE_GET_INTERVAL, which with mLastSingleGetTime at 0 means after 20 seconds.
			mSingleGetRemainCount = HTTP_SINGLE_GET_LAUNCH_COUNT;
			
			CheckLostOrderForAndroid();
			GetProductInfoFromServer();
			
			mIsInited = true;
		}
		
		/////////////////////////////////////////////
		/// Public API for FrIapUtils
		/////////////////////////////////////////////
		
		public FrProductPrice GetProductPrice(string iapId)
		{
			if (mProductPriceDic.ContainsKey(iapId)) 
			{
				return mProductPriceDic[iapId];
			}
			else 
			{
				return null;
			}
		}
		
		public FrProductEnable GetProductEnable(string iapId)
		{
			if (mProductEnableDic.ContainsKey(iapId)) 
			{
				return mProductEnableDic[iapId];
			}
			else 
			{
				return null;
			}
		}
		
		/// <summary>
		/// Always returns false for every iapId.
		/// </summary>
		public bool IsPurchaseUncompleted(string iapId)
		{	
			return false;
		}
		
		/// <summary>
		/// A call made while a purchase is in flight is dropped without any callback. mPayType is
		/// set before the coroutine starts so that GetChannelName and HttpValidateReceipt see this
		/// purchase's type.
		/// </summary>
		public void DoPurchase(string iapId, FrPayType type)
		{
			if (!mIsPurchasing)
			{
				mPayType = type;
				
				mIsPurchasing = true;
				Debug.Log ("DoPurchase···············PurchaseProduct");
				PurchaseProduct(iapId);
			}
		}
		
		/// <summary>
		/// Asks the plugin to restore the order of mCurrentIapId, the product of the last order
		/// created or set. It takes the purchase lock the same way DoPurchase does.
		/// </summary>
		public void RestorePurchaseForAndroid()
		{
			if (!mIsPurchasing)
			{
				mIsPurchasing = true;
				
				Debug.Log ("RestorePurchaseForAndroid···············" + mCurrentIapId);
				TellarenPlugin.CallRestoreLostOrder(mCurrentIapId);
	
			}	
		}
		
		public bool IsPurchasing() {
			return mIsPurchasing;
		}
		
		
		/// <summary>
		/// If the plugin reports it is initialized, this marks the store as reached and asks for
		/// lost orders. Otherwise mIsAccessStoreSuccess stays false and Update calls it again every
		/// ACCESS_STORE_INTERVAL seconds.
		/// </summary>
		private void CheckLostOrderForAndroid() 
		{
			mAccessStoreStartTime = Time.time;
			
			if (TellarenPlugin.CallIsIapInited())
			{
				mIsAccessStoreSuccess = true;
				TellarenPlugin.CallCheckLostOrder();
				return;
			}
		}
		
		private int GetDeviceType()
		{
			return FrDeviceType.GOOGLE;
		}
		
		/// <summary>
		/// Maps mPayType to the channel sent with a new order: WXPAY gives "wx", ALIPAY gives
		/// "ali", and any other type falls through to "kz_gp".
		/// </summary>
		private string GetChannelName()
		{
			if(mPayType == FrPayType.WXPAY)
			{
				return "wx";
			}
			else if(mPayType == FrPayType.ALIPAY)
			{
				return "ali";
			}
			else
			{
				return "kz_gp";
			}
		}

		/////////////////////////////////////////////
		/// Eclipse side message (android) 
		/////////////////////////////////////////////
		
		private void GetIapInfoSuccess(string str)
		{
			mIsAccessingStore = false;
			
			mIsAccessStoreSuccess = true;
			
			LitJson.JsonData json = LitJson.JsonMapper.ToObject(str);			
			
			//This "keys" property is what you are looking for
			foreach (string iapId in json.Keys)
			{
				if (!mProductPriceDic.ContainsKey(iapId)) 
				{
					FrProductPrice productPrice = new FrProductPrice();
					productPrice.IapId = iapId;
					productPrice.Price = json[iapId].ToString();
					mProductPriceDic.Add(productPrice.IapId, productPrice);
				}
			}
		}
		
		
		/// <summary>
		/// Unlike the string overload, this clears mProductPriceDic first, so products missing from
		/// the listing disappear.
		/// </summary>
		private void GetIapInfoSuccess(ListingInformation listingInformation)
		{
			Debug.Log ("GetIapInfoSuccess");
			mIsAccessingStore = false;		
			mIsAccessStoreSuccess = true;
			
			
			mProductPriceDic.Clear ();

			foreach (KeyValuePair<string, Prime31.WinPhoneStore.ProductListing> kv in listingInformation.productListings) 
			{
				FrProductPrice productPrice = new FrProductPrice();
				productPrice.IapId = kv.Value.productId;
                productPrice.Price = kv.Value.formattedPrice;

                
                mProductPriceDic.Add(productPrice.IapId, productPrice);
			}
			foreach(var iapId in  mProductPriceDic.Keys)
			{
				Debug.Log ("iapId: " + iapId + ",  price: " + mProductPriceDic[iapId].Price);
				
			}
		}

		
		/// <summary>
		/// Receipt entry point: starts server validation of the receipt passed in, using the
		/// current mCurrentIapId and mPayType.
		/// </summary>
		private void ValidateReceipt(string base64Receipt)
		{

			StartCoroutine(HttpValidateReceipt(base64Receipt));
		}
		
		/////////////////////////////////////////////
		/// iOS side message (iOS Only)
		/////////////////////////////////////////////
		
		private void SetCurrentPayId(string id) {
			mCurrentPayId = id;
			Debug.Log ("SetCurrentPayId: " + mCurrentPayId);
		}
		private void SetCurrentIapId(string id) {
			mCurrentIapId = id;
			Debug.Log ("SetCurrentIapId: " + mCurrentIapId);
		}
		/// <summary>
		/// Expects "code_text". For example "2_cancel" reports code 2 with "trans error:cancel".
		/// Only the second segment is kept, so "3_a_b" gives "trans error:a". Input with no '_'
		/// throws IndexOutOfRangeException, and a non-numeric code throws FormatException.
		/// </summary>
		private void PurchaseFailFromXcode(string status) {
			Debug.Log ("PurchaseFailFromXcode: " + status);
			string[] stArray = status.Split(new char[]{'_'});
			int erroeCode = int.Parse(stArray[0]);
			PurchaseFailFromSDK(erroeCode, "trans error:" + stArray[1]);
		}
		
		/////////////////////////////////////////////
		/// All sides message (Use this as much as possible)
		/////////////////////////////////////////////
		
		private void PurchaseFailFromSDK(int errorCode, string info)
		{
			mIsPurchasing = false;
			FrPurchaseResult purchaseResult = new FrPurchaseResult();
			purchaseResult.Status = (FrIapStatus)errorCode;
			purchaseResult.ErrorMessage = info;
			
			// Runs before the callback, so the coroutine reads mCurrentIapId before a callback
			// could start a new purchase.
			PurchaseFailSubmit(purchaseResult.Status, purchaseResult.ErrorMessage);
			                   
			if (PurchaseCallback != null) 
			{
				PurchaseCallback(purchaseResult);
			}
		}
		
		private void UnityLogFromXcode(string info)
		{
			Debug.Log("Xcode:"+ info);
		}

		/////////////////////////////
		/// Unity network request
		/////////////////////////////
		
		private void GetProductInfoFromServer()
		{
			// Set before the coroutine starts so that Update cannot launch a second download while
			// this one runs.
			mIsAccessingServer = true;
			StartCoroutine(HttpGetProductInfoFromServer());	
		}
		
		/// <summary>
		/// Server responses in this class are JSON arrays: element 0 holds "code", and element 1
		/// holds the payload when the code is 0. Polling uses Time.time in half-second steps, so
		/// the timeouts count scaled game time.
		/// </summary>
		private IEnumerator HttpGetProductInfoFromServer()
		{
			float startTime = Time.time;
			bool timeout = false;
			
			FrGetProductInfoRequest getProductInfoRequest = new FrGetProductInfoRequest();
			getProductInfoRequest.gameId = mGameId;
			
			string jsonRequest = LitJson.JsonMapper.ToJson(getProductInfoRequest);
			
			string jsonRequest_64 = FrTools.ConvertToBase64String(jsonRequest);
			
			
			Dictionary<string, string> headers = new Dictionary<string, string>();  
			headers["Pragma"] = "no-cache";  
			headers["CacheControl"] = "no-cache,no-store,must-revalidate";
			string iapUrl = "http://" + mIapServerAddress + "/TellarenCharge/FrGetIapInfo?param=" + jsonRequest_64;
			WWW iapWWW = new WWW(iapUrl, null, headers);
			while (!iapWWW.isDone)
	        {
	            if (Time.time - startTime > ACCESS_SERVER_MAX_TIME)
	            {
	                timeout = true;
	                iapWWW.Dispose();
	                break;
	            }
	            yield return new WaitForSeconds(0.5f);
	        }

	        // Timeouts, HTTP errors, non-zero codes and parse exceptions all leave
	        // mIsAccessServerSuccess false, which makes Update retry.
	        if (!timeout && iapWWW.error == null)
	        {
				try {
					Debug.Log(iapWWW.text);
		            LitJson.JsonData iapJson = LitJson.JsonMapper.ToObject(iapWWW.text);
		            int code = int.Parse(iapJson[0]["code"].ToString());
		        	if (code == 0)//成功
		        	{
						FrGetIapInfoResponse iapInfoResponse = LitJson.JsonMapper.ToObject<FrGetIapInfoResponse>(iapJson[1].ToJson().ToString());
						
						foreach (FrIapInfo info in iapInfoResponse.infoList)
						{
							// An id already present keeps its first switch value, so retries
							// cannot overwrite it.
							if (!mProductEnableDic.ContainsKey(info.iapId)) 
							{ 
								FrProductEnable productEnable = new FrProductEnable();
								productEnable.IapId = info.iapId;
								productEnable.Enabled = info.switchOn;
								mProductEnableDic.Add(productEnable.IapId, productEnable);
							}
						}
						
						mIsAccessServerSuccess = true;
						
					}            

			 	} catch (System.Exception e) {
					Debug.Log ("Fail to get product info from server: " + e.StackTrace);
				}
			}
			
			mIsAccessingServer = false;
		
			// Stamped after every attempt, whether it succeeded or failed. If an attempt ends at
			// t=40, Update retries only once Time.time exceeds 55.
			mLastAccessServerTime = Time.time;
			
		}

		
		private void CallSingleGet()
		{
			mIsInSingleGetProgress = true;
			
			StartCoroutine(HttpSingleGet());	
		}
				
		/// <summary>
		/// Polls the server for orders owed to this player.
		/// </summary>
		private IEnumerator HttpSingleGet()
		{
			// Decremented when the poll starts, not when it ends, so with a count of 1 this poll
			// is the last one unless the count is re-armed.
			--mSingleGetRemainCount;
			
			float startTime = Time.time;
			bool timeout = false;
			
			FrSingleGetRequest singleGetRequest = new FrSingleGetRequest();

			singleGetRequest.gameId = mGameId;
			singleGetRequest.playerId = mPlayerId;
			singleGetRequest.curTime = System.DateTime.Now.Ticks;
			
			string jsonRequest = LitJson.JsonMapper.ToJson(singleGetRequest);
			
			string jsonRequest_64 = FrTools.ConvertToBase64String(jsonRequest);
			
			Dictionary<string, string> headers = new Dictionary<string, string>();  
			headers["Pragma"] = "no-cache";  
			headers["CacheControl"] = "no-cache,no-store,must-revalidate";
			string iapUrl = "http://" + mIapServerAddress + "/TellarenCharge/FrSingleGet?param=" + jsonRequest_64;
			WWW iapWWW = new WWW(iapUrl, null, headers);
			Debug.Log("HttpSingleGet url = " + iapWWW.url);

	        while (!iapWWW.isDone)
	        {
	            if (Time.time - startTime > HTTP_SINGLE_GET_TIMEOUT)
	            {
	                timeout = true;
	                break;
	            }
	            yield return new WaitForSeconds(0.5f);
	        }
			
			if (!timeout && iapWWW.error == null)
	        {
				try {
					Debug.Log(iapWWW.text);
		            LitJson.JsonData iapJson = LitJson.JsonMapper.ToObject(iapWWW.text);
		            int code = int.Parse(iapJson[0]["code"].ToString());
		        	if (code == 0)//成功
		        	{
						FrSingleGetResponse iapInfoResponse = LitJson.JsonMapper.ToObject<FrSingleGetResponse>(iapJson[1].ToJson().ToString());
						
						Debug.Log("iapInfoResponse.sign: " + iapInfoResponse.sign);
						Debug.Log("iapInfoResponse.orders: " + iapInfoResponse.orders);
						
						// For example, orders "a,b" yields ["a","b"]. An empty orders string
						// yields one empty element.
						string[] productNames = iapInfoResponse.orders.Split(new char[]{','});
						
						if (mIsLocalProvide && PurchaseLocalProvide != null)
						{
							PurchaseLocalProvide(productNames);
						}

                        
						// A code of 0 stops the polling even when the order list is empty.
						mSingleGetRemainCount = 0;
			            
					}            

			 	} catch (System.Exception e) {
					Debug.Log ("Fail to call single get: " + e.StackTrace);
				}
			}
			
			// Clearing the flag and stamping the time here spaces the next poll
			// HTTP_SINGLE_GET_INTERVAL seconds after this one ends.
			mIsInSingleGetProgress = false;
		
			mLastSingleGetTime = Time.time;
		}
		
		private void PurchaseProduct(string iapId)
		{
			StartCoroutine(HttpPurchaseProduct(iapId));
		}

		/// <summary>
		/// Creates a server order for iapId and hands it to the plugin. Each failure path goes
		/// through PurchaseFailFromUnity, which clears the lock. On success the lock stays set
		/// until the native side reports a result.
		/// </summary>
		private IEnumerator HttpPurchaseProduct(string iapId)
		{
			Debug.Log("Calle Purchase = " + iapId);
			
			FrCreateOrderRequest orderRequest = new FrCreateOrderRequest();
			orderRequest.gameId = mGameId;
			orderRequest.playerId = mPlayerId;
			orderRequest.deviceType = GetDeviceType();
			orderRequest.ver = mVersion;
			orderRequest.mode = FrChargeMode.RECEIPT;
			orderRequest.iapId = iapId;
			orderRequest.serId = mServerId;
			orderRequest.callbackIp = mIapCallbackIp;
			orderRequest.channelName = GetChannelName();
			orderRequest.single = mIsLocalProvide;
			orderRequest.imei = AppConst.DeviceId;
			// Ticks since year 1 in local time, so the value depends on the device clock and time
			// zone.
			orderRequest.curTime = System.DateTime.Now.Ticks;
			
			string jsonRequest = LitJson.JsonMapper.ToJson(orderRequest);
			
			string jsonRequest_64 = FrTools.ConvertToBase64String(jsonRequest);
			
			
			float startTime = Time.time;
			bool timeout = false;
						
			Dictionary<string, string> headers = new Dictionary<string, string>();  
			headers["Pragma"] = "no-cache";  
			headers["CacheControl"] = "no-cache,no-store,must-revalidate";
			string iapUrl = "http://" + mIapServerAddress + "/TellarenCharge/FrCreateOrder?param=" + jsonRequest_64;
			WWW iapWWW = new WWW(iapUrl, null, headers);
			
			Debug.Log("HttpPurchaseProduct url = " + iapWWW.url);
			
	        while (!iapWWW.isDone)
	        {
	            if (Time.time - startTime > HTTP_GET_ORDER_TIMEOUT)
	            {
	                timeout = true;
	                iapWWW.Dispose();
	                break;
	            }
	            yield return new WaitForSeconds(0.5f);
	        }
	
	        if (timeout) 
			{
				PurchaseFailFromUnity(FrIapStatus.GET_ORDER_TIMEOUT, string.Empty);
	        } 
	        else if (iapWWW.error != null)
	        {
	            PurchaseFailFromUnity(FrIapStatus.GET_ORDER_HTTP_ERROR, iapWWW.error.ToString());
	        }
			else 
	        {
				try {
					Debug.Log(iapWWW.text);
		            LitJson.JsonData iapJson = LitJson.JsonMapper.ToObject(iapWWW.text);
		            int code = int.Parse(iapJson[0]["code"].ToString());
		        	if (code == 0)//成功
		        	{
						FrCreateOrderResponse orderResponse = LitJson.JsonMapper.ToObject<FrCreateOrderResponse>(iapJson[1].ToJson().ToString());
						
						string orderId = orderResponse.orderId;
						string orderIapId = orderResponse.iapId;
						string payload = orderResponse.platformInfo;
						
						// The server's iapId replaces the requested one. Validation and failure
						// reports then use it, along with the order id saved under it in
						// PlayerPrefs.
						mCurrentIapId = orderIapId;
						PlayerPrefs.SetString(orderIapId, orderId);
						
						TellarenPlugin.CallPurchaseProduct(orderIapId, payload);
					}
					else 
					{
						PurchaseFailFromUnity(FrIapStatus.GET_ORDER_ERROR_CODE, "Server Callback code is " + code);
					}


			 	} catch (System.Exception e) {
					
					PurchaseFailFromUnity(FrIapStatus.GET_ORDER_EXCEPTION, e.ToString());

				}
			
			}
			
		}
		
		/// <summary>
		/// Validates a receipt and finishes the native purchase when the server accepts it. The
		/// order id comes from PlayerPrefs under mCurrentIapId, or is parsed from the receipt for
		/// the IAP pay type.
		/// </summary>
		private IEnumerator HttpValidateReceipt(string base64Receipt)
		{
			Debug.Log("start Validate");
			
			FrReceiptVerifyRequest receiptVerifyRequest = new FrReceiptVerifyRequest();
			receiptVerifyRequest.orderId = string.Empty;
			
	        Debug.Log("mCurrentIapId: " + mCurrentIapId);
			if (PlayerPrefs.HasKey(mCurrentIapId))
			{
				Debug.Log("order ID = " + PlayerPrefs.GetString(mCurrentIapId));
				receiptVerifyRequest.orderId = PlayerPrefs.GetString(mCurrentIapId);
			}
			
			// For FrPayType.IAP the receipt-derived order id replaces the one read from
			// PlayerPrefs just above.
			if (mPayType == FrPayType.IAP)
			{
				receiptVerifyRequest.orderId = FrTools.GetOrderIdForAndroid(base64Receipt);
				receiptVerifyRequest.payId = FrTools.GetPayIdForAndroid(base64Receipt);
				receiptVerifyRequest.receipt = FrTools.GetReceiptsForAndroid(base64Receipt);
			}

			receiptVerifyRequest.serId = mServerId;
			receiptVerifyRequest.ver = mVersion;
			receiptVerifyRequest.playerId = mPlayerId;
			receiptVerifyRequest.iapId = mCurrentIapId;
			receiptVerifyRequest.curTime = System.DateTime.Now.Ticks;
			
			string jsonRequest = LitJson.JsonMapper.ToJson(receiptVerifyRequest);
			
			string jsonRequest_64 = FrTools.ConvertToBase64String(jsonRequest);
			
			Debug.Log("jsonRequest_64: " + jsonRequest_64);
			
			float startTime = Time.time;
			bool timeout = false;
						
			Dictionary<string, string> headers = new Dictionary<string, string>();  
			headers["Pragma"] = "no-cache";  
			headers["CacheControl"] = "no-cache,no-store,must-revalidate";
			string iapUrl = "http://" + mIapServerAddress + "/TellarenCharge/FrReceiptVerify?param=" + jsonRequest_64;
			WWW iapWWW = new WWW(iapUrl, null, headers);
			
			Debug.Log("HttpValidateReceipt url = " + iapWWW.url);
			
	        while (!iapWWW.isDone)
	        {
	            if (Time.time - startTime > HTTP_VALIDATE_TIMEOUT)
	            {
	                timeout = true;
					iapWWW.Dispose();
	                break;
	            }
	            yield return new WaitForSeconds(0.5f);
	        }
			
			
			if (timeout) 
			{
	         	PurchaseFailFromUnity(FrIapStatus.VALIDATE_TIMEOUT, string.Empty);
			} 
			else if (iapWWW.error != null)
			{
				PurchaseFailFromUnity(FrIapStatus.VALIDATE_HTTP_ERROR, iapWWW.error);
	        }
			else  
			{
				// code starts at -1 so that the finally block treats any path that never parsed a
				// code as a failure.
				int code = -1;
				bool isException = false;
				try {
					Debug.Log("text = " + iapWWW.text);
		            LitJson.JsonData iapJson = LitJson.JsonMapper.ToObject(iapWWW.text);
		            code = int.Parse(iapJson[0]["code"].ToString());
					Debug.Log("code = " + code);
		        	if (code == 0)
		        	{
						FrProduct product = LitJson.JsonMapper.ToObject<FrProduct>(iapJson[1].ToJson().ToString());
						string verifiedIapId = product.getIapId();           
			
						string plugInToken = FrTools.GetTokenForAndroid(base64Receipt);
						// The plugin is told to finish the purchase only when a token could be
						// read from the receipt.
						if(!string.Empty.Equals(plugInToken))
						{						
							TellarenPlugin.CallFinishProduct(plugInToken);
						}
					}
			 	} catch (System.Exception e) {
					isException = true;
					
					PurchaseFailFromUnity(FrIapStatus.VALIDATE_EXCEPTION, e.ToString());
				}  finally {
					if (!isException)
					{
						if (code == 0)
						{
							//partytrack telegram
							g.txt.TXTFactory.TXTiap iapTable = legend.battle.logic.IapReader.GetInstance().GetTable(mCurrentIapId);
							if (iapTable != null)
							{
								// Sends one payment in JPY, with the amount taken from the money
								// column of the iap table row for mCurrentIapId.
								Partytrack.sendPayment(mCurrentIapId, 1, "JPY", iapTable.money);
								Debug.Log("partytrack sendpayment:"+mCurrentIapId + ":" + (iapTable.gem_pay + iapTable.gem) + "JPY");
							}
							else
							{
								Debug.Log("partytrack sendpayment table null:"+mCurrentIapId);
							}
							
							PurchaseSuccess();
						}
						else
						{
							PurchaseFailFromUnity(FrIapStatus.VALIDATE_ERROR_CODE, "Server Callback code is " + code);
						}
					}
					
				}
			}
		}
		
		/// <summary>
		/// Reports the failure to the server and ignores the response. Nothing in this class waits
		/// for it or retries it.
		/// </summary>
		private void PurchaseFailSubmit(FrIapStatus status, string errorInfo)
		{
			StartCoroutine(HttpPurchaseFailSubmit(status, errorInfo));
		}
		
		private IEnumerator HttpPurchaseFailSubmit(FrIapStatus status, string errorInfo)
		{
			FrPurchaseFailRequest request = new FrPurchaseFailRequest();
			request.iapStatus = (int)status;
			request.orderId = string.Empty;
			// For AUTHORIZE_FAIL the order id is left empty, even if one is saved for the product.
			if (status != FrIapStatus.AUTHORIZE_FAIL && PlayerPrefs.HasKey(mCurrentIapId))
			{
				Debug.Log("order ID = " + PlayerPrefs.GetString(mCurrentIapId));
				request.orderId = PlayerPrefs.GetString(mCurrentIapId);
			}			
						
			request.playerId = mPlayerId;
			request.iapId = mCurrentIapId;
			request.errorInfo = errorInfo;
			request.curTime = System.DateTime.Now.Ticks;
			
			string jsonRequest = LitJson.JsonMapper.ToJson(request);
			
			string jsonRequest_64 = FrTools.ConvertToBase64String(jsonRequest);
			
			float startTime = Time.time;
						
			Dictionary<string, string> headers = new Dictionary<string, string>();  
			headers["Pragma"] = "no-cache";  
			headers["CacheControl"] = "no-cache,no-store,must-revalidate";
			string iapUrl = "http://" + mIapServerAddress + "/TellarenCharge/FrPurchaseFail?param=" + jsonRequest_64;
			WWW iapWWW = new WWW(iapUrl, null, headers);
			
			Debug.Log("HttpPurchaseFailSubmit url = " + iapWWW.url);
			
	        // After the timeout the request is disposed and the coroutine simply ends, without
	        // calling back.
	        while (!iapWWW.isDone) {
	            if (Time.time - startTime > HTTP_FAIL_SUBMIT_TIMEOUT) {
					iapWWW.Dispose();
	                break;
					
	            }
	            yield return new WaitForSeconds(0.5f);
	        }
		}
		
		/////////////////////////////
		/// Unity lifecycle callbacks and etc.
		/////////////////////////////
				
		private void Update()
		{
			if (!mIsInited) 
			{
				return;
			}
			
			// mLastAccessStoreTime starts at 0, so the first retry comes once Time.time exceeds 15
			// seconds.
			if (!mIsAccessStoreSuccess && Time.time - mLastAccessStoreTime > ACCESS_STORE_INTERVAL)
			{
				CheckLostOrderForAndroid();
				mLastAccessStoreTime = Time.time;
			}
			
			// Retry till success
			if (!mIsAccessServerSuccess && !mIsAccessingServer && Time.time - mLastAccessServerTime > ACCESS_SERVER_INTERVAL)
			{
				GetProductInfoFromServer();
			}

			if (mIsLocalProvide) 
			{
				// All three conditions must hold: polls remaining, none in flight, and the
				// interval elapsed since the last poll ended.
				if (mSingleGetRemainCount > 0 && !mIsInSingleGetProgress && Time.time - mLastSingleGetTime > HTTP_SINGLE_GET_INTERVAL) 
				{
					CallSingleGet();
				}
			}

		}
		
		/// <summary>
		/// A non-null receipt goes to validation. Otherwise the result is reported through
		/// PurchaseFailFromSDK with code 54 when an exception was given, or 55 when not. The
		/// product is then reported as fulfilled to the store.
		/// </summary>
		private void PurchaseCallbackWP(string receipt, System.Exception ex) {
			if (receipt != null) {
				Debug.Log("send IAPValidation on wp8: " + receipt);
				ValidateReceipt(receipt);	
			} else if (ex != null) {
				PurchaseFailFromSDK(54, string.Empty);
				Store.reportProductFulfillment(mCurrentIapId);
			}
			else {
				PurchaseFailFromSDK(55, string.Empty);
				Store.reportProductFulfillment(mCurrentIapId);
			}
		}
		
		/// <summary>
		/// Expects "code&amp;text". For example "5&amp;busy" gives status 5 and "Eclipse error =
		/// busy". Unlike PurchaseFailFromSDK, this sends no failure report to the server.
		/// </summary>
		private void PurchaseFailFromEclipse(string status)
		{

            mIsPurchasing = false;
			string[] stArray = status.Split(new char[]{'&'});
			int erroeCode = int.Parse(stArray[0]);

			Debug.Log ("PurchaseFailFromEclipse: " + erroeCode);
			FrPurchaseResult purchaseResult = new FrPurchaseResult();
			purchaseResult.Status = (FrIapStatus)erroeCode;
			purchaseResult.ErrorMessage = "Eclipse error = " + stArray[1];
			
			if (PurchaseCallback != null) 
			{
				PurchaseCallback(purchaseResult);
			}
        }

		private void PurchaseFailAlreadyOwned()
		{
			mIsPurchasing = false;
			Debug.Log("PurchaseFailAlreadyOwned...");
			if (PurchaseAlreadyOwned != null)
			{
				PurchaseAlreadyOwned();
			}
		}
		
		/// <summary>
		/// Reporting IS_PURCHASING leaves mIsPurchasing set, so the purchase already underway keeps
		/// its lock.
		/// </summary>
		private void PurchaseFailFromUnity(FrIapStatus status, string error) {
			Debug.Log ("PurchaseFailFromUnity: " + status);
			
			if (status != FrIapStatus.IS_PURCHASING) {
				mIsPurchasing = false;
			}
			
			FrPurchaseResult purchaseResult = new FrPurchaseResult();
			purchaseResult.Status = status;
			purchaseResult.ErrorMessage = error;
			
			if (PurchaseCallback != null) 
			{
				PurchaseCallback(purchaseResult);
			}
		}

		/// <summary>
		/// Clears the lock and arms HTTP_SINGLE_GET_INQUIRE_COUNT polls. Update then polls only
		/// when mIsLocalProvide is set, so the confirmed order can be picked up later.
		/// </summary>
		private void PurchaseWaitFromEclipse()
		{
			Debug.Log ("PurchaseWaitFromEclipse");
            mIsPurchasing = false;
			FrPurchaseResult purchaseResult = new FrPurchaseResult();
			purchaseResult.Status = FrIapStatus.ALI_PURCHASE_PAY_FAILED_WAIT_CONFIRMATION;
			
			mSingleGetRemainCount = HTTP_SINGLE_GET_INQUIRE_COUNT;
			
			if (PurchaseCallback != null) 
			{
				PurchaseCallback(purchaseResult);
			}
		}
		
		/// <summary>
		/// Arms the single-get polls as well as clearing the lock, so with local provide the bought
		/// product is fetched through PurchaseLocalProvide.
		/// </summary>
		private void PurchaseSuccess()
		{
			Debug.Log("PurchaseSuccess");
			
			mIsPurchasing = false;
			FrPurchaseResult purchaseResult = new FrPurchaseResult();
			purchaseResult.Status = FrIapStatus.SUCCESS; 
			
			mSingleGetRemainCount = HTTP_SINGLE_GET_INQUIRE_COUNT;
			
			if (PurchaseCallback != null) 
			{
				PurchaseCallback(purchaseResult);
			}
		}
		
		private void EclipseLog(string log)
		{
			Debug.LogError("[Eclipse]:" + log);
		}
		
		private void OnDestroy()
		{
			Debug.LogWarning("FrIapUtils.OnDestroy!!!");
		}
	}
}
