/*
 * Runs the city HUD screen. On creation it loads the state bar, adds the function panel, routes
 * panel and bar taps to the screens or scenes they open, and links camera drag events to the arrow
 * images. It may reopen a screen based on the last battle, checks whether a battle can be
 * reconnected, and runs a chain of login pop-ups when sign-in pop-ups are allowed. Network
 * receivers registered here are cancelled in OnDestroy. Focus changes switch input, the camera and
 * the name labels on or off, and each update checks the special shop refresh.
 */
using com.tellaren.legend;
using UnityEngine;
using UnityEngine.Events;
using System.Collections.Generic;
using Libra.Unity;
using Libra.Unity.UI;
using static Libra.Unity.Timer; 

public class LogicHUDCity : LIBUnityUIObj<HUDCityStateBar> {

    MouseCameraScript m_MouseCameraScript;
    Camera mainCamera;
    HUDCityFunction m_HUDCityFunction;
    GameObject m_EffectNewMail;
    ITimerHandler m_Timer;
    GameObject LabelParent;
    /// <summary>
    /// Next step of the login chain after the banner stage. ShowBanner sets it and
    /// OnGetBannerMsgResponse runs it.
    /// </summary>
    UnityAction bannerFinishAction;

	protected override void OnCreate(){
        base.OnCreate();
        SetPrefab("UI/HUDCity/HUDCityStateBar", string.Empty);
        LabelParent = GameObject.Find("NameLabelParent");
        m_HUDCityFunction = UIRootScript.AddPrefabComponentTo("UI/HUDCity/HUDCityFunction", UIScript.contentRoot).GetComponent<HUDCityFunction>();
        m_HUDCityFunction.onTapItem = ShowItem;
        m_HUDCityFunction.onTapEquipment = ShowEquipment;
        m_HUDCityFunction.onTapCharacter = ShowCharacter;
        m_HUDCityFunction.onTapQuest = () => {
            ShowQuest(null,true);
        };
        m_HUDCityFunction.onTapCollection = () => {
            LegendRoot.GetInstance().ActiveObj(new LogicCollectionActivity());
        };
        m_HUDCityFunction.onTapFriend = ShowFriend;
        m_HUDCityFunction.onTapMap = ShowMap;
        m_HUDCityFunction.onTapArena = ShowArena;
        m_HUDCityFunction.onTapDrawCard = ShowDrawCard;
        m_HUDCityFunction.onTapDungeon = ShowDungeon;
        m_HUDCityFunction.onTapInfinity = ShowInfinity;
        m_HUDCityFunction.onTapFormation = ShowFormation;
        m_HUDCityFunction.onTapSmithy = ShowSmithy;
        m_HUDCityFunction.onTapActivity = ShowActivity;
        m_HUDCityFunction.onTapMailBox = ShowMailBox;
        m_HUDCityFunction.onTapShop = ShowShop;
        m_HUDCityFunction.onTapFiend = () => {
            ShowFiend();
        };
        m_HUDCityFunction.onTapChallengeArena = ()=>{
            ShowChallengeArena(null,true);
        };
        UIScript.onTapSystem = ShowSystem;
		UIScript.onTapSpecialShop = () => {
			LegendRoot.GetInstance().ActiveObj(new LogicSpecialShop());
		};
        UIScript.onTapBanner = (BannerData bannerData) => {
            HyperLinkProcessor.Process((string)bannerData.param);
        };
        m_HUDCityFunction.onTapStartTask = () => {
            LegendRoot.GetInstance().ActiveObj(new LogicStartTask());
        };
        m_HUDCityFunction.onTapGift = ShowMailBox;
        m_HUDCityFunction.onDungeonActivity = () => {
            LegendRoot.GetInstance().GotoDungeonActivity();
        };
        m_HUDCityFunction.onActivityLevelBtn = () => {
            LegendRoot.GetInstance().ActiveObj(new LogicLevelReward());
        };
        // With no PPromotion the level reward button gets false; otherwise it follows buyGrowth.
        if (GameData.GetInstance().Player.PPromotion != null)
        {
            m_HUDCityFunction.ShowLevelRewardBtn(GameData.GetInstance().Player.PPromotion.buyGrowth);
        }
        else
        {
            m_HUDCityFunction.ShowLevelRewardBtn(false);
        }

        m_HUDCityFunction.onCostAndPurchargeReward = () =>
        {
            LegendRoot.GetInstance().ActiveObj(new LogicRechargeReward());
        };

        // The delegate assignments below dereference this reference, as do the focus handlers, so
        // the scene must contain a MouseCameraScript.
        m_MouseCameraScript = GameObject.FindObjectOfType<MouseCameraScript>();
		m_MouseCameraScript.MoveEndEvent = new MouseCameraScript.NoParamFunc(UIScript.RightCameraImgDisabale);
		m_MouseCameraScript.MoveStartEvent = new MouseCameraScript.NoParamFunc(UIScript.LeftCameraImgDisabale);
		m_MouseCameraScript.MoveEvent = new MouseCameraScript.NoParamFunc(UIScript.LeftAndRightCameraImgEnable);
		UIScript.CameraMove = m_MouseCameraScript.MoveByForce;

        // A non-zero equipmentAndCharacterAblityUp takes priority: 1 opens equipment, 2 opens
        // character, and it is then reset to 0. Otherwise BattleType chooses the screen; for
        // example, 11, 12, 71 and 72 all reopen the arena.
        if (BattleOriginalInfo.GetInstance().equipmentAndCharacterAblityUp == 0)
        {
            switch (BattleOriginalInfo.GetInstance().BattleType)
            { 
                case 0:
                    break;
                case 2:
                    ShowDailyLevel();
                    break;
                case 32:
                    LegendRoot.GetInstance().ActiveObj(new LogicMainCharacterLevel(BattleOriginalInfo.GetInstance().MainCharacterLevelGroupId,true));
                    break;
                case 30:
                    LegendRoot.GetInstance().ActiveObj(new LogicDungeonActivityMainPanel());
                    break;
                case 11:
                case 12:
                case 71:
                case 72:
                    ShowArena();
                    break;
                default:
                    break;
            }
        }
        else
        {
            switch (BattleOriginalInfo.GetInstance().equipmentAndCharacterAblityUp)
            {
                case 1:
                    ShowEquipment();
                    break;
                case 2:
                    ShowCharacter();
                    break;
                default:
                    break;
            }
            BattleOriginalInfo.GetInstance().equipmentAndCharacterAblityUp = 0;
        }

		mainCamera = Camera.main;
		m_EffectNewMail = GameObject.FindGameObjectWithTag("Effect_MailBox");
        // BattleType is reset after being read, so a later OnCreate does not redirect again unless
        // something sets it anew.
        BattleOriginalInfo.GetInstance().BattleType = 0;
        CheckNeedReconnectBattle();

        // Each stage of the login chain starts the next one from its destroy callback, or at once
        // when it shows nothing. The order is seven-day reward, quest, announcement, banner,
        // challenge arena, then the smithy if IsGotoBattleForMaterial is set.
        if (TutorialManagerHelper.IsCanPopSignIn())
        {
            Show7Days(() =>
            {
                ShowQuest(() =>
                {
				    ShowAnnouncement(() => {
                        ShowBanner(() => {
                            ShowChallengeArena( () => {
                                if(LogicSmithy.IsGotoBattleForMaterial)
                                {
                                    ShowSmithy();
                                }
                            },false);
					    });
				    });
                },false);
            });
        }

		GameData.GetInstance ().SetDataToTempInFormationChars ();

		// Both receivers are cancelled in OnDestroy. 1109 is registered later, by ShowBanner.
		NetworkManager.GetHandler ().RegisterResponseReceiver (1084, OnCheckBattleValid);
		NetworkManager.GetHandler ().RegisterResponseReceiver (1092, OnMsg_GetIapGifsInfo);

	    GameData.GetInstance().PartyTrackLevelEvet(GameData.GetInstance().GetMaxClearLevelID());
    }
   
	protected override void OnDestroy()
	{
		base.OnDestroy ();
		NetworkManager.GetHandler ().CancelResponseReceiver (1084, OnCheckBattleValid);
		NetworkManager.GetHandler ().CancelResponseReceiver (1092, OnMsg_GetIapGifsInfo);
        // This cancel runs whether or not ShowBanner registered the receiver.
        NetworkManager.GetHandler().CancelResponseReceiver(1109,OnGetBannerMsgResponse);
	}
    /// <summary>
    /// Handles the banner reply and continues the login chain from it.
    /// </summary>
    private void OnGetBannerMsgResponse(LResponse response)
    {
        BannerResponse msg = response as BannerResponse;
        Debug.Log("banner refreshTime " + msg.refreshTime);
        // A changed refreshTime replaces the stored one and deletes each file in the stored banner
        // image list.
        if (msg.refreshTime != UserData.GetInstance().lastRefreshBannerTime)
        {
            Debug.Log("get new banner");
            UserData.GetInstance().lastRefreshBannerTime = msg.refreshTime;
            List<string> imgList = UserData.GetInstance().GetBannerImgList();
            foreach (string name in imgList)
            {
                LIBFile.DeletePersistentFile(name);
            }
        }
        // This only ever switches the flag on: it is forced true on a new day and never cleared
        // here.
        if (!UserData.GetInstance().showBannerWhenLogin && UserData.GetInstance().isAnotherDayAfterLastTimeToSetBanner)
        {
            UserData.GetInstance().showBannerWhenLogin = true;
        }

        // The IsDisplayed check stops a second banner from opening. Its destroy handler continues
        // the login chain through bannerFinishAction. If no banner opens, the chain goes on at once.
        if (!LogicBanner.IsDisplayed && UserData.GetInstance().showBannerWhenLogin)
        {
            LogicBanner newObj = new LogicBanner();
            newObj.onObjDestroy = () =>
            {
                if (bannerFinishAction != null)
                {
                    bannerFinishAction();
                }
            };
            LegendRoot.GetInstance().ActiveObj(newObj);
        }
        else
        {
            if (bannerFinishAction != null)
            {
                bannerFinishAction();
            }
        }
        // Runs whether or not the banner page opened.
        UIScript.ShowComBanner();
    }
	/// <summary>
	/// Sets the attacker formation's id to 0, then sends that formation with levelID in a
	/// StartMainCharacterBattleRequest.
	/// </summary>
	public void OnSendMainCharacterBattleRequest(int levelID,sbyte[] friendID,int friendPostion)
	{
		BattleOriginalInfo.GetInstance ().AttackerFormationList.id = 0;
		NetworkManager.GetHandler ().SendRequest(new StartMainCharacterBattleRequest(levelID,BattleOriginalInfo.GetInstance ().AttackerFormationList));
	}

	/// <summary>
	/// Reverses OnLoseFocus: turns touch, camera drag, name labels and the main camera back on, and
	/// refreshes the bar.
	/// </summary>
	protected override void OnGetFocus()
	{
		base.OnGetFocus ();
		m_HUDCityFunction.SetTouch (true);
		m_MouseCameraScript.enabled = true;
        LabelParent.SetActive(true);
		UIScript.RefreshUI ();
		mainCamera.enabled = true;
	}

	/// <summary>
	/// Switches off city input and rendering while another screen has focus, and clears the rolling
	/// messages.
	/// </summary>
	protected override void OnLoseFocus(){
		base.OnLoseFocus ();

		m_HUDCityFunction.SetTouch (false);
        LabelParent.SetActive(false);
		m_MouseCameraScript.enabled = false;
		mainCamera.enabled = false;
		LegendRoot.GetInstance().GetRollingMsg().Clear();
	}

	/// <summary>
	/// Calls LogicSpecialShop.CheckRefresh on every HUD update.
	/// </summary>
	protected override void OnUpdate(){
		base.OnUpdate ();
		LogicSpecialShop.CheckRefresh ();
	}

	/// <summary>
	/// Sends a validity check only when a battle was started and its ID is not empty.
	/// OnCheckBattleValid handles the reply.
	/// </summary>
	private void CheckNeedReconnectBattle()
	{
		if (BattleReconnecter.IsBattleStart ()) {
			string battleID = BattleReconnecter.GetBattleID ();
			if (battleID != string.Empty) {
				NetworkManager.GetHandler ().SendRequest (new CheckBattleValidRequest (battleID));
			}
		}
	}

	private void PopBattleReconnectDialog()
	{
		// Button 1 sets isNeedBattleReconnect, loads the saved battle data and goes to battle. Any
		// other button records the battle as over. Both paths close the dialog.
		LegendRoot.GetInstance ().PopQueryDialog (LocalizationManager.GetInstance().GetString("${UI_WARNING_42}"), (alertDialog2, whichButton2, dialogId2) => {
			if (whichButton2 == 1) {
				BattleOriginalInfo.GetInstance().isNeedBattleReconnect = BattleReconnecter.IsBattleStart();
				BattleReconnecter.SetDataToBattleOriginalInfo(BattleReconnecter.GetRepIndex());
				alertDialog2.Cancel ();
				LegendRoot.GetInstance ().GotoBattle ();
			} else {
				BattleReconnecter.BattleOverRecord(BattleReconnecter.GetRepIndex());
				alertDialog2.Cancel ();
			}
		});
	}

    private void ShowCharacter()
    {
        LegendRoot.GetInstance().ActiveObj(new LogicCharacterEDUList());
    }

    private void ShowFriend() {
		LegendRoot.GetInstance().ActiveObj(new LogicFriend());
    }

    private void ShowSystem() {
        LegendRoot.GetInstance().ActiveObj(new LogicPlayerInfo());
    }

    private void ShowEquipment() {
		LegendRoot.GetInstance().ActiveObj(new LogicEquipmentBag());
    }

    private void ShowItem() {
        LegendRoot.GetInstance().ActiveObj(new LogicItemBag());
    }

    private void ShowDrawCard()
    {
		LegendRoot.GetInstance().GotoGacha();
    }

    private void ShowFormation()
    {
		LegendRoot.GetInstance().GotoCityFormation();
    }

    private void ShowSmithy(){
        LegendRoot.GetInstance().GotoSmithy();
    }

    private void ShowMap()
    {
		LegendRoot.GetInstance().GotoMap(true,-1);
    }

    private void ShowArena()
    {
        LegendRoot.GetInstance().ActiveObj(new UIArenaNewController());
    }

    private void ShowInfinity()
    {
		LegendRoot.GetInstance().GotoInfinity();
    }

    private void ShowDungeon()
    {
		LegendRoot.GetInstance().GotoDungeon();
    }

    private void ShowDailyLevel()
    {
		LegendRoot.GetInstance().ActiveObj(new LogicDailyLevel());
    }
    private void ShowActivity() {
         LegendRoot.GetInstance().ActiveObj(new LogicUIActivity());
    }

    private void ShowMailBox() {
        LegendRoot.GetInstance().ActiveObj(new LogicMailBox());
    }
    
	private void ShowShop() {
		LegendRoot.GetInstance().PopShopList ();
    }
    
   
    /// <summary>
    /// forceOpen skips the IsGotoChallengeArena check. When nothing opens, callbackWhenDestroy is
    /// not called, so the smithy step in the login chain runs only after the arena screen closes.
    /// </summary>
    private void ShowChallengeArena(UnityAction callbackWhenDestroy,bool forceOpen) {
       if (LogicChallengeArena.IsGotoChallengeArena || forceOpen) {
            LogicChallengeArena newObj = new LogicChallengeArena();
            newObj.onObjDestroy = () =>
            {
                if (callbackWhenDestroy != null)
                {
                    callbackWhenDestroy();
                }
            };
            LegendRoot.GetInstance().ActiveObj(newObj);
        }

    }

    /// <summary>
    /// Opens the seven-day screen only if today's reward has not been taken; otherwise it continues
    /// the chain at once.
    /// </summary>
    private void Show7Days(UnityAction callbackWhenDestroy)
    {
        if (!GameData.GetInstance().IsGet7DayRewardToday())
        {
            Logic7Days newObj = new Logic7Days();
            newObj.onObjDestroy = () =>
            {
                if (callbackWhenDestroy != null)
                {
                    callbackWhenDestroy();
                }
            };
            LegendRoot.GetInstance().ActiveObj(newObj);
        }
        else
        {
            if (callbackWhenDestroy != null)
            {
                callbackWhenDestroy();
            }
        }
    }

    /// <summary>
    /// Opens nothing itself. It registers the 1109 receiver, sends the request and stores the
    /// callback, which OnGetBannerMsgResponse runs later.
    /// </summary>
    private void ShowBanner(UnityAction callbackWhenDestroy)
    {
        NetworkManager.GetHandler().RegisterResponseReceiver(1109, OnGetBannerMsgResponse);
        NetworkManager.GetHandler().SendRequest(new BannerRequest());
        bannerFinishAction = callbackWhenDestroy;
    }

    /// <summary>
    /// forceOpen, as used by the quest button, opens the quest screen even after today's sign-in.
    /// </summary>
    private void ShowQuest(UnityAction callbackWhenDestroy,bool forceOpen)
    {
        if (!GameData.GetInstance().isSignInToday || forceOpen)
        {
            LogicQuest newObj = new  LogicQuest();
            newObj.onObjDestroy = () =>
            {
                if (callbackWhenDestroy != null)
                {
                    callbackWhenDestroy();
                }
            };
            LegendRoot.GetInstance().ActiveObj(newObj);
        }
        else
        {
            if (callbackWhenDestroy != null)
            {   
                callbackWhenDestroy();
            }
        }
    }

	private void ShowAnnouncement( UnityAction callbackWhenDestroy )
	{
		if(!UserData.GetInstance().showAnnouncementWhenLogin && UserData.GetInstance().isAnotherDayAfterLastTimeToSetAnnouncement)
		{
			UserData.GetInstance().showAnnouncementWhenLogin = true;
		}
		LogicAnnouncementList logicAnnouncementList = new LogicAnnouncementList();
		// IsDisplayed keeps a second list from opening. When the list is skipped, the chain
		// continues at once.
		if(!LogicAnnouncementList.IsDisplayed && UserData.GetInstance().showAnnouncementWhenLogin)
		{
			logicAnnouncementList.onObjDestroy = () =>
			{
				if(callbackWhenDestroy != null)
				{
					callbackWhenDestroy();
				}
			};
			LegendRoot.GetInstance().ActiveObj(logicAnnouncementList);
		}
		else
		{
			if (callbackWhenDestroy != null)
			{
				callbackWhenDestroy();
			}
		}
	}

    private void ShowFiend()
    {
        // The unlock level comes from the fiend_unlock formula. The fiend screen opens only when
        // element 3 of isLevelPass for that level is true; otherwise a fading tip is shown.
        int needLv = (int)g.formula.GFormula.runFormula("fiend_unlock");
        if (GameData.GetInstance().isLevelPass(needLv)[3])
        {
            LegendRoot.GetInstance().ActiveObj(new LogicFiend());
        }
        else
        {

            LegendRoot.GetInstance().PopAutoFadeTips("邪神关卡未解锁");
        }
    }

	/// <summary>
	/// A valid battle leads to the reconnect dialog. An invalid one is recorded as over without
	/// asking.
	/// </summary>
	private void OnCheckBattleValid(LResponse response)
	{
		CheckBattleValidResponse rep = response as CheckBattleValidResponse;
		if (rep.isValid) {
			PopBattleReconnectDialog ();
		} else {
			BattleReconnecter.BattleOverRecord(BattleReconnecter.GetRepIndex());
		}
	}

	/// <summary>
	/// Any reply on this receiver refreshes the special shop display.
	/// </summary>
	private void  OnMsg_GetIapGifsInfo(LResponse response)
	{
		UIScript.RefreshSpecialShop ();
	}
}
