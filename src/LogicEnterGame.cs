/*
 * Drives the login scene from level load to entering the game. OnLevelLoadFinish spawns the
 * DownRes prefab, whose AssetBundleDownLoad calls back ActivateLevelLoadFinish; that method
 * registers network receivers and activates the Lua framework object. OnUpdateResourceFinish, the
 * IUpdateHandler callback, then shows login. A finished login shows the rule dialog once, or
 * otherwise the server-region picker. Choosing a region stores server addresses in ConstantData,
 * optionally runs a second asset update, then connects. A new-connection socket event requests
 * player data, and its reply leads through LoginEnd to name creation or StartGame.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using g;
using LitJson;
using UnityEngine.Events;

public class LogicEnterGame : ComLevelObj, LogicLogin.ILoginHandler, LogicLuaFramwork.IUpdateHandler, ISelectServerRegionHandler
{
    private LogicLuaFramwork m_LogicLuaFramework;
    private LogicLogin m_LogicLogin;
    private LogicSelectServerRegion m_LogicSelectServerRegion;
	/// <summary>
	/// Assigned in OnLevelLoadFinish and null until then, which is why SkipDownLoadRes checks it.
	/// </summary>
	private AssetBundleDownLoad abdl;

	public void OnUpdateResourceFinish()
	{
        GameApp.GetInstance().LoadTargetFrameRate();
        // Must be set before activation, because LogicLogin reads this flag only in OnCreate when
        // it launches the login helper.
        m_LogicLogin.SetIgnoreWhenAccountExist(true);
		LegendRoot.GetInstance().ActiveObj(m_LogicLogin);
	}
	/// <summary>
	/// Called from MainLoginAnimation's skip button. It only has an effect while StartDownLoad is
	/// still polling.
	/// </summary>
	public void SkipDownLoadRes()
	{
		if (abdl != null) 
		{
			abdl.skip = true;
		}
	}

	protected void SendActiveMsg()
	{
		string address = "http://" + ConstantData.GameServerAddress.Split(':')[0] + ":10080";
		address+= "?deviceType=" + ConstantData.OSP; 
		address+= "&deviceId=" + ConstantData.DeviceId;
		address+= "&device=" + UnityEngine.SystemInfo.deviceModel;
		address+= "&os=" + UnityEngine.SystemInfo.operatingSystem;
		address+= "&screen=" + UnityEngine.Screen.width + "*" + UnityEngine.Screen.height;
        string lan = GameData.GetInstance().GetLanCode();
        address += "&language=" + lan;
		address+="&regChanel=KZ";
		// EscapeUriString percent-encodes spaces and similar characters that device model and OS
		// strings can contain, and leaves : / ? & = intact.
		address = System.Uri.EscapeUriString(address);
		// Constructing the WWW object starts the GET request. No response is read here.
		UnityEngine.WWW www = new UnityEngine.WWW(address);
	}

    /// <summary>
    /// The rule dialog appears only while isAlreadyPopRule is unset, and the server picker is then
    /// deferred to the dialog's OnStartGame callback. The flag is set here before the user accepts,
    /// and set again by the dialog on acceptance.
    /// </summary>
    public void OnLoginFinish(string uid)
    {
        ConstantData.UID = uid;
		LegendRoot.GetInstance().CancelObj(m_LogicLogin);
		
		if(!UserData.GetInstance().isAlreadyPopRule)
		{
			UserData.GetInstance().isAlreadyPopRule=true;
			var logic=new LogicRuleInLogin();
			logic.OnStartGame=delegate
			{
				LegendRoot.GetInstance().ActiveObj(m_LogicSelectServerRegion);
			};
			LegendRoot.GetInstance().ActiveObj(logic);
		}
		else
		{
			LegendRoot.GetInstance().ActiveObj(m_LogicSelectServerRegion);
		}
        // Expects a UITips object carrying MainLoginAnimation in the scene. If it is absent,
        // GameObject.Find returns null and this line throws.
        MainLoginAnimation mla =UnityEngine.GameObject.Find("UITips").GetComponent<MainLoginAnimation>();
        mla.EnableTouchBtn(true);

        if (FreyrPlugin.CallIsIapInited())
        {
            UnityEngine.Debug.LogError("IAP Init Success");
        }
        else
        {
            UnityEngine.Debug.LogError("IAP Init Fail");
        }

    }

    /// <summary>
    /// The dictionary must hold every key read below. A missing key throws KeyNotFoundException,
    /// and a value of another type fails the casts, before any network step runs.
    /// </summary>
    public void OnDecideServerRegion(Dictionary<string, object> dic)
    {
        MainLoginAnimation mla = UnityEngine.GameObject.Find("UITips").GetComponent<MainLoginAnimation>();
        mla.EnableTouchBtn(false);
        // Int Random.Range excludes the maximum, so index is 1 to 7 and the clip is Audio/title1
        // through Audio/title7.
        int index = UnityEngine.Random.Range(1,8);
		AudioManager.GetInstance().PlayVoice("Audio/title"+index);

        ConstantData.GameServerAddress = (string)dic["gameAddress"];
        ConstantData.BattleServerAddress = (string)dic["battleAddress"];
        ConstantData.GameAssetsAddress =(string) dic["assetsAddress"];
        ConstantData.AnnouncementAddress = (string)dic["announcementAddress"];
        ConstantData.IapAddress = (string) dic["iapAddress"];
        ConstantData.IapCallbackAddress = ConstantData.GameServerAddress.Split(':')[0];
        UnityEngine.Debug.Log("gameAddress " + ConstantData.GameServerAddress);
        UnityEngine.Debug.Log("battleAddress " + ConstantData.BattleServerAddress);
        UnityEngine.Debug.Log("assetsAddress " + ConstantData.GameAssetsAddress);
        UnityEngine.Debug.Log("iapAddress " + ConstantData.IapAddress);
        UnityEngine.Debug.Log("iapCallbackAddress " + ConstantData.IapCallbackAddress);

        UnityEngine.Debug.Log("chatAddress "+dic["chatAddress"]);
        LegendRoot.GetInstance().CancelObj(m_LogicSelectServerRegion);
        LegendRoot.GetInstance().CancelObj(m_LogicLuaFramework);
        ConstantData.ServerId = (int)dic["serverId"];
		SendActiveMsg ();
		// When an asset update is needed, config init and the connection happen at the end of
		// AssetsUpload instead of here.
		if(ConstantData.IsAssetNeedLoad)
		{
			LegendRoot.GetInstance().StartCoroutine(AssetsUpload());
		}
		else
		{
			GameApp.GetInstance().InitConfig();
			Libra.Unity.NetworkManager.GetHandler().StartToConnect();
		}

		Partytrack.sendEvent(71547);

    }

    public void OnSelectedServerMaintenance(string maintenanceDuration)
    {
        UnityEngine.Debug.Log("服务器维护 " + maintenanceDuration);
    }

    public void OnBackToLogin()
    {
        LegendRoot.GetInstance().CancelObj(m_LogicSelectServerRegion);
        // false makes the relaunched login stop ignoring an existing account, unlike the startup
        // path in OnUpdateResourceFinish.
        m_LogicLogin.SetIgnoreWhenAccountExist(false);
        LegendRoot.GetInstance().ActiveObj(m_LogicLogin);
    }

    protected override void OnCreate()
    {
        base.OnCreate();
        // Clears leftover time tasks before the login scene loads. StartGame registers new ones
        // later.
        TimeUtil.ClearTimeTask();
        LoadLevelByAssetbundle(ConstantData.LoginScene);

    }
	/// <summary>
	/// Called when the startup bundle update ends. The receivers for ids -99 and 1012 registered
	/// here are removed in OnDestroy. The three logic objects are created here, so they are null
	/// before this call.
	/// </summary>
	public void ActivateLevelLoadFinish()
	{
		Libra.Unity.NetworkManager.GetHandler().RegisterResponseReceiver(-99, OnMsg_SocketEvent);
        Libra.Unity.NetworkManager.GetHandler().RegisterResponseReceiver(1012, OnMsg_GetPlayerData);

        m_LogicLuaFramework = new LogicLuaFramwork(this);
        m_LogicLogin = new LogicLogin(this);
        m_LogicSelectServerRegion = new LogicSelectServerRegion(this);
        LegendRoot.GetInstance().ActiveObj(m_LogicLuaFramework);

	}
    protected override void OnLevelLoadFinish()
    {

        base.OnLevelLoadFinish();
		// The DownRes prefab must carry an AssetBundleDownLoad component. Its Init starts the
		// update coroutine on that spawned object.
		UnityEngine.GameObject obj = Resources.Load("DownRes") as UnityEngine.GameObject;
		UnityEngine.GameObject obj1 = UnityEngine.Object.Instantiate<UnityEngine.GameObject>(obj);
		abdl=  obj1.GetComponent<AssetBundleDownLoad>();
		abdl.Init(this,m_LogicLogin);	
    }
    
    protected override void OnDestroy()
    {
        base.OnDestroy();
        Libra.Unity.NetworkManager.GetHandler().CancelResponseReceiver(-99, OnMsg_SocketEvent);
        Libra.Unity.NetworkManager.GetHandler().CancelResponseReceiver(1012, OnMsg_GetPlayerData);
    }

    private void OnMsg_SocketEvent(Libra.Unity.LResponse response)
    {
        // Cast without a type check, so responses delivered to receiver -99 must be
        // SocketEventResponse. Only a CONNECTION_NEWCONNECT event sends the player-data request.
        SocketEventResponse socketEventResponse = response as SocketEventResponse;

        if(socketEventResponse.SocketEvent.GetStype() == g.net.GSocketEventType.CONNECTION_NEWCONNECT)
        {
            Libra.Unity.NetworkManager.GetHandler().SendRequest(new GetPlayerDataRequest());
        }
    }

    private void OnMsg_GetPlayerData(Libra.Unity.LResponse response)
    {
        // The reply content is not read here. It only triggers the weekly reward request and
        // LoginEnd.
        Libra.Unity.NetworkManager.GetHandler().SendRequest(new GetTournamentWeekRewardRequest());

        LoginEnd();
    }
	/// <summary>
	/// Same polling pattern as AssetBundleDownLoad.StartDownLoad, but against GameAssetsAddress and
	/// with no skip path. The progress view is shown and hidden through LegendRoot. Config init and
	/// connect run only after download and uncompress are both done.
	/// </summary>
	private IEnumerator AssetsUpload()
	{
		bool isAlreadyShowUploadUI = false;
		LogicAssetsLoad logicAssetsLoad = null;

		FileUpdateManager fileUpdateInstance = FileUpdateManager.GetInstance();
		fileUpdateInstance.Init(ConstantData.GameAssetsAddress, "downloads", string.Empty);
		fileUpdateInstance.StartUpdate ();

		UnityEngine.Debug.Log ("start ********************************");
		UnityEngine.Debug.Log ("down:" + fileUpdateInstance.GetDownIsDone ());
		UnityEngine.Debug.Log ("uncompress" + fileUpdateInstance.GetunCompressIsDone ());
		while(!fileUpdateInstance.GetDownIsDone() || !fileUpdateInstance.GetunCompressIsDone()) {
			if (! isAlreadyShowUploadUI) {
				if(fileUpdateInstance.IsNeedUpload() || fileUpdateInstance.IsNeedUncompress()) {
					isAlreadyShowUploadUI = true;
					UnityEngine.Debug.LogError("12312312313131231231231231313123131231313");
					logicAssetsLoad = new LogicAssetsLoad();
                    LegendRoot.GetInstance().ActiveObj(logicAssetsLoad);
				}
			}
			yield return 0;
		}

		if (logicAssetsLoad != null) {
            LegendRoot.GetInstance().CancelObj(logicAssetsLoad);
		}

        GameApp.GetInstance().InitConfig();
		LegendRoot.GetInstance().CancelObj(m_LogicSelectServerRegion);
		Libra.Unity.NetworkManager.GetHandler().StartToConnect();
		UnityEngine.Debug.Log("StartToConnect");
	}
	private IEnumerator AssetConfigLoad()
	{
		UnityEngine.GameObject assetLoader=UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("UpLoad/AssetsConfigLoader")) as UnityEngine.GameObject;
		FrLoadAssetBundleScript scr=assetLoader.GetComponent<FrLoadAssetBundleScript>();
		// Polls every frame until the instantiated loader reports bInit, then waits one more frame
		// before closing the picker and connecting.
		while(!scr.bInit)
		{
			yield return 0;
		}
		UnityEngine.Debug.LogError("AssetLoader is over");
		yield return 0;
		
		LegendRoot.GetInstance().CancelObj(m_LogicSelectServerRegion);
		Libra.Unity.NetworkManager.GetHandler().StartToConnect();
	}
	
	private IEnumerator PreLoadingAssetBundles()
	{
		yield return 0;
		LoginEnd();
	}
	
	/// <summary>
	/// Binds push aliases for pid16 and the language code. A null playerName routes through the
	/// name-creation dialog, which calls StartGame when done.
	/// </summary>
	private void LoginEnd()
	{
		string pid =GameData.GetInstance().pid16;
		GTPush.GTPushBinding.bindAlias(pid);
		GTPush.GTPushBinding.bindAlias(GameData.GetInstance().GetLanCode());

		UnityEngine.Debug.Log("pid16 "+pid);
		UnityEngine.Debug.Log("playername : "+GameData.GetInstance().playerName);
		if(GameData.GetInstance().playerName != null)
		{
			StartGame();
		}
		else
		{
			var logiccreatename=new LogicCreatName();
			logiccreatename.OnEnterGame=StartGame;
			LegendRoot.GetInstance().ActiveObj(logiccreatename);
		}
	}
	
	private void StartGame()
	{
		// UIUDID must exist in the scene, or Find returns null and SetActive throws.
		UnityEngine.GameObject obj=UnityEngine.GameObject.Find("UIUDID");
		obj.SetActive(false);
		int appID= 1001;
		
		GaldaTia.FrIapUtils.GetInstance().InitUtils(
			appID, GameData.GetInstance().pid16, 
			ConstantData.VERSION, ConstantData.ServerId, 
			ConstantData.IapAddress, ConstantData.IapCallbackAddress,false
			);
		TutorialManagerHelper.BuildTutorial();

        TimeUtil.RegisterTimeTask(GameData.GetInstance().GetSpecialShopRefreshTime(),
        delegate()
        {
            GameData.GetInstance().isHasSpecialShopRefresh = true;
        });

        // Adds a random offset between 0 and 0.0013888889 to the reward time, so the request
        // moment varies between clients.
        TimeUtil.RegisterTimeTask(GameData.GetInstance().GetTournamentWeekRewardTime() + UnityEngine.Random.Range(0f, 0.0013888889f),
            delegate
            {
                Libra.Unity.NetworkManager.GetHandler().SendRequest(new GetTournamentWeekRewardRequest());
            });
		
		PlayerData.GetInstance().Load(GameData.GetInstance().pid);
		
		// Navigation happens only when all four tutorials are finished: first entry goes to
		// character selection, otherwise to the city. If any tutorial is unfinished, this method
		// navigates nowhere.
		if(TutorialManagerHelper.IsFinish(TutorialType.DemoBattle)&&TutorialManagerHelper.IsFinish(TutorialType.StoryTutorial2HuangGong)
		   &&TutorialManagerHelper.IsFinish(TutorialType.DrawCard)&&TutorialManagerHelper.IsFinish(TutorialType.StoryTutorial3JiaoXueGuan))
		{
			if(GameData.GetInstance().isFirstEnter)
			{
				LegendRoot.GetInstance().GotoSelectMainCharacter();
			}
			else
			{
				LegendRoot.GetInstance().GotoCity();
			}
		}
	}
}
