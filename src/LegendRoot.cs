/*
 * Acts as the game's root object: it starts up the client, switches between scenes and opens
 * shared pop-ups. Start runs the StartGame coroutine. That coroutine picks a server from a fetched
 * text and sets up localization, screen, resources and the network hooks. It ends by calling
 * GotoEnterGame. The Goto methods replace the main loop through SetLegendMainLoop, while the Pop
 * methods layer dialogs and panels with ActiveObj. One loading panel is shared by the network
 * process, in-app purchases and the WWW helpers. ShowLoading and HideLoading guard it so that it
 * is never activated or cancelled twice.
 */
using com.tellaren.legend;
using Drarador.Unity.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using GaldaTia;
using Libra;
using Libra.Unity;
using Libra.Unity.UI;
using g.txt;
using legend.battle.logic;
using g.net;
using UnityEngine.SocialPlatforms;
using LitJson;

public class LegendRoot : LIBRoot
{
	/// <summary>
	/// Static handle returned by GetInstance. It is assigned only inside StartGame after the web
	/// request finishes, so GetInstance returns null before that point.
	/// </summary>
	private static LegendRoot instance;

	private GNetworkProcess m_GNetworkProcess;

	private UILegendLoading m_UILegendLoading;

	/// <summary>
	/// Holds the timeout prompt while it is open, so that HideLoading can close it when network
	/// traffic settles. The prompt's own click handler clears it.
	/// </summary>
	private AlertDialogBuilder m_TimeroutAlert;

	private MsgBoxBuilder m_RollingMsg;

	/// <summary>
	/// Screen size captured once at startup, before the orientation settings are applied. Later
	/// rotation does not update it.
	/// </summary>
	private int m_DeviceScreenWidth;

	private int m_DeviceScreenHeight;

	/// <summary>
	/// Kept so that SkipDownLoadRes can reach the entry logic created by the most recent
	/// GotoEnterGame.
	/// </summary>
	private LogicEnterGame logicEnterGame;

	#region tapjoy

	/// <summary>
	/// The "__Internal" import is resolved against native code linked into the app binary rather
	/// than a separate library.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("__Internal")]
	protected static extern void TapjoyConnect();

	#endregion

	public static LegendRoot GetInstance()
	{
		return instance;
	}

	public int DeviceScreenWidth
	{
		get
		{
			return m_DeviceScreenWidth;
		}
	}

	public int DeviceScreenHeight
	{
		get
		{
			return m_DeviceScreenHeight;
		}
	}

	public MsgBoxBuilder GetRollingMsg()
	{
		return m_RollingMsg;
	}

	public void PopAutoFadeTips(string tipsTxt)
	{
		ActiveObj(new LogicUiPopAutoAlphaText(tipsTxt));
	}

	/// <summary>
	/// Every text field and both buttons are left empty, so the supplied view provides all visible
	/// content. The builder is returned so the caller can keep or cancel the dialog later.
	/// </summary>
	public AlertDialogBuilder PopUserDefinedDialog(DialogView dialogView, Action<AlertDialog, byte, int> onClick, int dialogId = -1)
	{
		AlertDialogBuilder alertDialogBuilder = BuildAlertDialog();
		alertDialogBuilder.SetNagetiveBtn(string.Empty).SetPositiveBtn(string.Empty).SetView(dialogView).SetTitle(string
			.Empty)
			.SetMessage(string.Empty)
			.SetDialogId(dialogId)
			.SetClickListener(onClick)
			.Launch();
		return alertDialogBuilder;
	}

	public void PopConfirmIconDialog(string title, string msg, List<IconView> iconList, LegendIconDialogView.NewCharacterGetHandler
		handler = null, Action<AlertDialog, byte, int> onClick = null, string positiveBtnName = "", int fontsize = 18)
	{
		// A null handler falls back to DefaultDialogClick, which only cancels the dialog. The
		// other Pop dialog methods follow the same rule.
		if (onClick == null)
		{
			onClick = DefaultDialogClick;
		}
		LegendIconDialogView dialogView = new LegendIconDialogView(iconList, handler, true);
		dialogView.fontsize = fontsize;
		AlertDialogBuilder alertDialogBuilder = BuildAlertDialog();
		alertDialogBuilder.SetNagetiveBtn(string.Empty).SetPositiveBtn(positiveBtnName).SetView(dialogView).SetTitle(title)
			.SetMessage(msg)
			.SetClickListener(onClick)
			.Launch();
	}

	public void PopSellItemConfirmIconQueryDialog(string title, string msg, List<IconView> iconList,
		int price, LegendSellItemIconDialogView.NewCharacterGetHandler
		handler = null, Action<AlertDialog, byte, int> onClick = null, string positiveBtnName = "")
	{
		if (onClick == null)
		{
			onClick = DefaultDialogClick;
		}
		AlertDialogBuilder alertDialogBuilder = BuildAlertDialog();
		// The price is attached with SetParam so the sell view's dialog can read it alongside the
		// icon list.
		alertDialogBuilder.SetNagetiveBtn("ddd").SetPositiveBtn(positiveBtnName).SetView(new
			LegendSellItemIconDialogView(iconList, handler, true)).SetTitle(title)
			.SetMessage(msg)
			.SetClickListener(onClick)
			.SetParam(price)
			.Launch();
	}

	public void PopQueryIconDialog(string title, string msg, List<IconView> iconList, Action<AlertDialog, byte, int>
		onClick, string positiveBtnName = "", string nagetiveBtnName = "")
	{
		if (onClick == null)
		{
			onClick = DefaultDialogClick;
		}
		// Empty or null button labels are replaced with the localized UI_MSG_1 and UI_MSG_2
		// strings.
		if (string.IsNullOrEmpty(positiveBtnName))
		{
			positiveBtnName = LocalizationManager.GetInstance().GetString("${UI_MSG_1}");
		}
		if (string.IsNullOrEmpty(nagetiveBtnName))
		{
			nagetiveBtnName = LocalizationManager.GetInstance().GetString("${UI_MSG_2}");
		}
		AlertDialogBuilder alertDialogBuilder = BuildAlertDialog();
		alertDialogBuilder.SetNagetiveBtn(nagetiveBtnName).SetPositiveBtn(positiveBtnName).SetView(new LegendIconDialogView(iconList, null, false))
			.SetTitle(title)
			.SetMessage(msg)
			.SetClickListener(onClick)
			.Launch();
	}

	/// <summary>
	/// Convenience overload: the callback runs only for button value 1, and the dialog is cancelled
	/// whichever button was pressed.
	/// </summary>
	public void PopQueryDialog(string msg, UnityAction callBack)
	{
		PopQueryDialog(msg, delegate(AlertDialog alertDialog, byte whichButton, int dialogId)
		{
			if (whichButton == 1)
			{
				callBack();
			}
			alertDialog.Cancel();
		}, -1, string.Empty, string.Empty);
	}

	public AlertDialogBuilder PopQueryDialog(string msg, Action<AlertDialog, byte, int> onClick = null, int dialogId = -1, string positiveBtnName = "", string nagetiveBtnName = "")
	{
		if (onClick == null)
		{
			onClick = DefaultDialogClick;
		}
		if (string.IsNullOrEmpty(positiveBtnName))
		{
			positiveBtnName = LocalizationManager.GetInstance().GetString("${UI_MSG_1}");
		}
		if (string.IsNullOrEmpty(nagetiveBtnName))
		{
			nagetiveBtnName = LocalizationManager.GetInstance().GetString("${UI_MSG_2}");
		}
		AlertDialogBuilder alertDialogBuilder = BuildAlertDialog();
		alertDialogBuilder.SetNagetiveBtn(nagetiveBtnName).SetPositiveBtn(positiveBtnName).SetView(new LegendDialogView()).SetTitle(string.Empty)
			.SetMessage(msg)
			.SetDialogId(dialogId)
			.SetClickListener(onClick)
			.Launch();
		return alertDialogBuilder;
	}

	public AlertDialogBuilder PopConfirmDialog(string msg, Action<AlertDialog, byte, int> onClick = null, int dialogId = -1, string positiveBtnName = "")
	{
		if (onClick == null)
		{
			onClick = DefaultDialogClick;
		}
		// Only the positive label gets a localized default. The negative button is always empty,
		// which leaves a single-button confirmation.
		if (string.IsNullOrEmpty(positiveBtnName))
		{
			positiveBtnName = LocalizationManager.GetInstance().GetString("${UI_MSG_1}");
		}
		AlertDialogBuilder alertDialogBuilder = BuildAlertDialog();
		alertDialogBuilder.SetNagetiveBtn(string.Empty).SetPositiveBtn(positiveBtnName).SetView(new LegendDialogView()).SetTitle(string.Empty)
			.SetMessage(msg)
			.SetDialogId(dialogId)
			.SetClickListener(onClick)
			.Launch();
		return alertDialogBuilder;
	}

	public void PopDialogBox(string text, UnityAction onDialogOver = null)
	{
		ActiveObj(new LegendDialogBox(text, onDialogOver));
	}

	public void PopStoryTutorialDialogBox(int start, int end, UnityAction onDialogOver = null)
	{
		List<TXTFactory.TXTstory> storyList = StoryReader.GetInstance().GetTutorialStoryTable(start, end);
		ActiveObj(new LogicStoryTutorialBox(storyList, onDialogOver));
	}

	public void PopHelpWithImage(int helpID)
	{
		// doNotShowHelp is indexed by helpID. A flagged help page is skipped silently.
		if (UserData.GetInstance().doNotShowHelp[helpID]) return;
		LogicUIHelpWithImage logicUIHelpWithImage = new LogicUIHelpWithImage();
		logicUIHelpWithImage.SetHelpId(helpID);
		GetInstance().ActiveObj(logicUIHelpWithImage);
	}

	public void PopPurchaseEnergy()
	{
		ActiveObj(new LogicBuyEnergy());
	}

	public void PopIAPShop()
	{
		ActiveObj(new LogicUIIAPList());
	}

	public void PopShopList()
	{
		ActiveObj(new LogicUIStoreList());
	}

	public void PopGoldShop()
	{
		ActiveObj(new LogicIapShop(IapGoodsData.PurchaseType.Gold));
	}

	public void PopPurchaseGrid(LogicLackGrid.GridType gridType)
	{
		ActiveObj(new LogicLackGrid(gridType));
	}

	/// <summary>
	/// The loading panel is shown without a timeout because a purchase can wait on the store for a
	/// long time. PurchaseCallback hides it again when a result arrives.
	/// </summary>
	public void DoIap(string id)
	{
		FrIapUtils.GetInstance().DoPurchase(id, FrPayType.ORIGIN);
		ShowLoading(false);
	}

	/// <summary>
	/// Fully resets to the entry flow. It closes the connection, saves the player, then clears game
	/// and tutorial state before creating the new entry logic. The instance is stored for
	/// SkipDownLoadRes.
	/// </summary>
	public void GotoEnterGame()
	{
		NetworkManager.GetHandler().CloseConection();
		PlayerData.GetInstance().Save();
		GameData.GetInstance().Clear();
		TutorialManager.GetInstance().ClearTutorial();
		logicEnterGame = new LogicEnterGame();
		SetLegendMainLoop(logicEnterGame);
	}

	public void SkipDownLoadRes()
	{
		if (logicEnterGame != null)
		{
			logicEnterGame.SkipDownLoadRes();
		}
	}

	public void GotoCity()
	{
		SetLegendMainLoop(new LogicCity());
	}

	public void GotoSmithy()
	{
		SetLegendMainLoop(new LogicSmithyScene());
	}

	public void GotoInfinity()
	{
		SetLegendMainLoop(new LogicInfinityScene());
	}

	public void GotoSelectMainCharacter()
	{
		SetLegendMainLoop(new LogicSelectScene());
	}

	public void GotoGemDrawCard()
	{
		SetLegendMainLoop(new LogicDrawCardSence(DrawCardType.Gem));
	}

	public void GotoFriendshipDrawCard()
	{
		SetLegendMainLoop(new LogicDrawCardSence(DrawCardType.Friendship));
	}

	public void GotoGacha()
	{
		SetLegendMainLoop(new LogicGachaScene());
	}

	public void GotoMap(bool isFromMainCity, int regionIndex = -1)///不写regionIndex 则默认寻找最后一个开放的章
	{
		SetLegendMainLoop(new LogicMapScene(isFromMainCity, regionIndex));
	}

	public void GotoStoryTutorialScene(string name)
	{
		SetLegendMainLoop(new StoryTutorialSceneController(name));
	}

	/// <summary>
	/// BattleType is reset to 0 before the formation opens. The formation is activated with
	/// ActiveObj rather than as a main loop, so timeScale is not touched.
	/// </summary>
	public void GotoCityFormation()
	{
		BattleOriginalInfo.GetInstance().BattleType = 0;
		LogicFormationCompiled cityFormationController = new LogicFormationCompiled(true);
		ActiveObj(cityFormationController);
	}

	public void GotoBattle()
	{
		SetLegendMainLoop(new InBattleController());
	}

	public void GotoDungeon()
	{
		// If the saved dungeon party is non-empty, the dungeon is entered directly. Otherwise a
		// start panel of type 1 is shown, and its setOffHandle enters the dungeon later.
		if (GameData.GetInstance().Player.playerFight.dungeon.dungeonCharacterList != null &&
		    GameData.GetInstance().Player.playerFight.dungeon.dungeonCharacterList.Count != 0)
		{
			SetLegendMainLoop(new InDungeonController());
		}
		else
		{
			LogicUIDungeonStart dungeonStart = new LogicUIDungeonStart(1);
			dungeonStart.setOffHandle = delegate
				{
					SetLegendMainLoop(new InDungeonController());
				};
			LegendRoot.GetInstance().ActiveObj(dungeonStart);
		}
	}

	public void GotoDungeonActivity()
	{
		// Same flow as GotoDungeon, but it uses the dungeonEvent party and start-panel type 2.
		if (GameData.GetInstance().Player.playerFight.dungeonEvent.dungeonCharacterList != null &&
		    GameData.GetInstance().Player.playerFight.dungeonEvent.dungeonCharacterList.Count != 0)
		{
			SetLegendMainLoop(new InDungeonActivityController());
		}
		else
		{
			LogicUIDungeonStart dungeonStart = new LogicUIDungeonStart(2);
			dungeonStart.setOffHandle = delegate
				{
					SetLegendMainLoop(new InDungeonActivityController());
				};
			LegendRoot.GetInstance().ActiveObj (dungeonStart);

		}

	}

	public void ExitBattle()
	{
		// Any non-zero equipmentAndCharacterAblityUp sends the player to the city. Otherwise
		// BattleType chooses the destination. For example, 31 returns to the dungeon and 21 to
		// infinity, while unlisted types such as 0 go to the city.
		if (BattleOriginalInfo.GetInstance().equipmentAndCharacterAblityUp == 0)
		{
			switch (BattleOriginalInfo.GetInstance().BattleType)
			{
			case 1:
			case 51:
			case 53:
			case 54:
				LegendRoot.GetInstance().GotoMap(false);
				break;
			case 31:
				LegendRoot.GetInstance().GotoDungeon();
				break;
			case 41:
				LegendRoot.GetInstance().GotoSmithy();
				break;
			case 21:
				{
					LegendRoot.GetInstance().GotoInfinity();
					break;
				}
			case 30:{
					LegendRoot.GetInstance().GotoDungeonActivity();
	      
	            	break;
				}
			default:
				LegendRoot.GetInstance().GotoCity();
				break;
			}
		}
		else
		{
			LegendRoot.GetInstance().GotoCity();
		}
	}

	public void BattleOver(bool isNeedDrawCards)
	{
		// winTeam 0 plays the story with final argument 3 and winTeam 1 with 4. Any other value
		// plays nothing, so the wait below ends at once unless a story is already running.
		if (SceneManager3D.GetInstance().battleManager.GPlayer.winTeam == 0)
		{
			///播放战斗胜利剧情
			SceneManager3D.GetInstance().OpenStoryMode(SceneManager3D.GetInstance().battleManager.battleManagerData.LevelID, 0, 3);
		}
		else if (SceneManager3D.GetInstance().battleManager.GPlayer.winTeam == 1)
		{
			///播放战斗失败剧情
			SceneManager3D.GetInstance().OpenStoryMode(SceneManager3D.GetInstance().battleManager.battleManagerData.LevelID, 0, 4);
		}

		// Waits each frame on SceneManager3D until isStoryState is false. It then either opens
		// gacha or routes through ExitBattle.
		SceneManager3D.GetInstance().StartCoroutine(SceneManager3D.GetInstance().DoWaitForCondition(() =>
			{
				return !SceneManager3D.GetInstance().isStoryState;
			}, () =>
			{
				if (isNeedDrawCards == true)
				{
					GotoGacha();
				}
				else
				{
					ExitBattle();
				}
			}));
	}

	private void CopyLocalConfig()
	{
		string toPath = ConstantData.LoginConfigPath;
		if (!System.IO.Directory.Exists(toPath))
			System.IO.Directory.CreateDirectory(toPath);
		// Each TextAsset under Resources/Config is written out as name.bytes. FileMode.Create
		// overwrites an existing file. The name is appended directly to LoginConfigPath, so that
		// path is expected to end with a separator.
		UnityEngine.Object[] srcConfigS = Resources.LoadAll("Config/", typeof(TextAsset));
		for (int i = 0; i < srcConfigS.Length; i++)
		{
			System.IO.Stream dstStream = System.IO.File.Open(toPath + srcConfigS[i].name + ".bytes", System.IO.FileMode.Create);
			TextAsset textAsset = (TextAsset)srcConfigS[i];
			dstStream.Write(textAsset.bytes, 0, textAsset.bytes.Length);
			dstStream.Flush();
			dstStream.Close();
		}
	}




	#region tapjoy

	public static void CallTapjoyConnect()
	{
		TapjoyConnect();
	}

	#endregion




	IEnumerator StartGame()
	{
		// The random query value makes each request URL distinct. The request is a coroutine so
		// startup waits for it.
		WWW w = new WWW("http://patch.example/review.txt?t="+UnityEngine.Random.Range(100,1000000));
		yield return w;
			Debug.Log(w.text);
			// A request error or any text other than ConstantData.VERSION selects
			// SetToOfficialServer. Only an exact match with ConstantData.VERSION calls
			// SetToReviewServer.
			if (w.error != null)
			{
				SimpleFramework.AppConst.SetToOfficialServer();
			Debug.Log("GetTextError Still Goto Official Server");

			}
			else if (ConstantData.VERSION == w.text)
			{
				SimpleFramework.AppConst.SetToReviewServer();
			Debug.Log("Goto Review Server");

		}
			else
			{
				SimpleFramework.AppConst.SetToOfficialServer();
			Debug.Log("Goto Official Server");
		}
		TellarenPlugin.InitGooglePlay();
		// In the TutorialStoryTest scene, the instance is taken from the main camera's LegendRoot
		// component and all setup below is skipped, including base.Start.
		if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.Equals("TutorialStoryTest"))
		{
			instance = (Camera.main).GetComponent<LegendRoot>();
		}
		else 
		{
			
			base.Start();
			instance = this;
			if (Application.internetReachability != NetworkReachability.NotReachable)
			{
				Partytrack.start(0, "YOUR_PARTYTRACK_APP_KEY");
			}
			LocalizationManager.GetInstance().SetLanguage(Application.systemLanguage);
			LocalizationManager.GetInstance().SetLanguage(SystemLanguage.Japanese);
			CopyLocalConfig();
			LoadOriginalLocUtil.LoadLoginLoc();
			Screen.sleepTimeout = SleepTimeout.NeverSleep;
			m_DeviceScreenWidth = Screen.width;
			m_DeviceScreenHeight = Screen.height;
			Screen.orientation = ScreenOrientation.AutoRotation;
			Screen.autorotateToLandscapeLeft = true;
			Screen.autorotateToLandscapeRight = true;
			Screen.autorotateToPortrait = false;
			Screen.autorotateToPortraitUpsideDown = false;
			LIBDebug.EnableLog = true;
			ResourcesLoad.SetMemoryRecoveryCount(0);
			ResourcesLoad.SetLoader(new LegendResourcesLoader());
			m_UILegendLoading = new UILegendLoading();
			// On timeout, the loading panel is removed and a query dialog appears. Button 2
			// restarts through GotoEnterGame, and button 1 shows the loading panel again if it is
			// not already up.
			m_UILegendLoading.onTimeout = delegate
			{
				if (m_UILegendLoading.IsCreate())
				{
					CancelObj(m_UILegendLoading);
				}
				m_TimeroutAlert = PopQueryDialog(LocalizationManager.GetInstance().GetString("${UI_WARNING_9}"), delegate(AlertDialog alertDialog, byte whichButton, int dialogId)
				{
					alertDialog.Cancel();
					m_TimeroutAlert = null;
					if (whichButton == 2)
					{
						GotoEnterGame();
					}
					else if (whichButton == 1)
					{
						if (!m_UILegendLoading.IsCreate())
						{
							ActiveObj(m_UILegendLoading);
						}
					}
				});
			};
			m_GNetworkProcess = new GNetworkProcess();
			// count is the number of outstanding protocols. For example, 2 keeps the loading panel
			// shown, and dropping to 0 hides it.
			m_GNetworkProcess.onProtocolCountChange = delegate(int count)
			{
				if (count == 0)
				{
					HideLoading();
				}
				else
				{
					ShowLoading();
				}
			};
			m_GNetworkProcess.onProtocolError = delegate(int errorCode)
			{
				// The error code is turned into a localization key. For example, code 1005 looks
				// up "${1005}".
				LegendRoot.GetInstance().PopConfirmDialog(LocalizationManager.GetInstance().GetString("${" + errorCode + "}"), DefaultDialogClick);
			};
			NetworkManager.GetHandler().SetNetworkProcess(m_GNetworkProcess);
			UserData.GetInstance().LoadProfile();
			UIRootScript.SetFadeEffect(ResourcesLoad.LoadAssetByResourceLoad<FadePanel>("BeforeRes/FadeEffect"));
			UIRootScript.SetupLoadingTips(ResourcesLoad.LoadAssetByResourceLoad<LegendLoadingTips>("BeforeRes/LoadingTips"));
			UIRootScript.SetupMouseEffect(ResourcesLoad.LoadAssetByResourceLoad<LegendMouseEffect>("BeforeRes/MouseEffect"));
			m_RollingMsg = BuildMsgBox();
			m_RollingMsg.SetView(new LegendRollMsgView());
			// Cancel and unrecognised statuses set text but open no dialog. Every status hides the
			// loading panel shown by DoIap.
			FrIapUtils.GetInstance().PurchaseCallback = delegate(FrPurchaseResult result)
			{
				Debug.Log("FrIapUtils.GetInstance().PurchaseCallback " + result.Status + " " + result.ErrorMessage);
            	string tipText = string.Empty;
			
				switch (result.Status)
				{
				case FrIapStatus.SUCCESS:
					{
						tipText = LocalizationManager.GetInstance().GetString("${LOC_IAP_MESSAGE_1}");
						PopConfirmDialog(tipText);
					}
					break;
				case FrIapStatus.PURCHASE_FAIL:
					{
						tipText = LocalizationManager.GetInstance().GetString("${LOC_IAP_MESSAGE_2}");
						PopConfirmDialog(tipText);
					}
					break;
				case FrIapStatus.PURCHASE_CANCEL:
					{
						tipText = LocalizationManager.GetInstance().GetString("${LOC_IAP_MESSAGE_3}");
					}
					break;
				case FrIapStatus.AUTHORIZE_FAIL:
					{
						tipText = LocalizationManager.GetInstance().GetString("${LOC_IAP_MESSAGE_4}");
						PopConfirmDialog(tipText);
					}
					break;
				case FrIapStatus.VALIDATE_TIMEOUT:
					{
						tipText = LocalizationManager.GetInstance().GetString("${LOC_IAP_MESSAGE_5}");
						PopConfirmDialog(tipText);
					}
					break;
				default:
					{
						tipText = "iap error " + result.Status;
					}
					break;
				}
			
				HideLoading();
			};

			// Receiver -99 gets socket events. Only CLOSE_CAUSE_CLOSED shows the code's localized
			// message, and any button on that dialog restarts at the entry flow.
			NetworkManager.GetHandler().RegisterResponseReceiver(-99, delegate(LResponse response)
			{
				SocketEventResponse socketEventResponse = (SocketEventResponse)response;
				if (socketEventResponse.SocketEvent.GetStype() == GSocketEventType.CLOSE_CAUSE_CLOSED)
				{
					LegendRoot.GetInstance().PopConfirmDialog(
						LocalizationManager.GetInstance().GetString("${" + socketEventResponse.SocketEvent.GetCode() + "}"), delegate(AlertDialog alertDialog, byte whichButton, int dialogId)
				 {
					alertDialog.Cancel();
					GotoEnterGame();
				});
				}
			});
			// Receiver 2 pushes each rolling message into the shared message box built just above.
			NetworkManager.GetHandler().RegisterResponseReceiver(2, delegate(LResponse response)
			{
				RollingMessageResponse rollingMessageResponse = (RollingMessageResponse)response;
				m_RollingMsg.Push(new string[] { rollingMessageResponse.messageString });
			});

		
			// Runs last, after the loader, network process and receivers are in place.
			GotoEnterGame();
		}




	}

	protected override void Start()
	{
		StartCoroutine(StartGame());
	}

	protected override void Update()
	{
		base.Update();
		// Each frame, TimeUtil gets the latest server timestamp and offset, so server-based time
		// advances with the client.
		TimeUtil.Update(NetworkManager.GetHandler().GetServerTimeStamp(), NetworkManager.GetHandler().GetOffsetMillisecond());
	}

	public void WWWShowLoading()
	{
		ShowLoading();
	}

	public void WWWHideLoading()
	{
		HideLoading();
	}

	/// <summary>
	/// Skipped if the panel is already active, so repeated calls keep the first enableTimeout
	/// setting.
	/// </summary>
	private void ShowLoading(bool enableTimeout = true)
	{
		if (!m_UILegendLoading.IsCreate())
		{
			m_UILegendLoading.enableTimeout = enableTimeout;
			ActiveObj(m_UILegendLoading);
		}
	}

	private void HideLoading()
	{
		if (m_UILegendLoading.IsCreate())
		{
			CancelObj(m_UILegendLoading);
		}
		// Any open timeout prompt is also closed, since traffic has resumed or ended.
		if (m_TimeroutAlert != null)
		{
			CancelObj(m_TimeroutAlert);
		}
	}

	private void DefaultDialogClick(AlertDialog alertDialog, byte whichButton, int dialogId)
	{
		alertDialog.Cancel();
	}

	private void OnApplicationQuit()
	{
		PlayerData.GetInstance().Save();
		UserData.GetInstance().SaveProfile();
		Debug.Log("Quit Finsh" + UserData.GetInstance().isAlreadyPopRule);
	}

	/// <summary>
	/// Every scene switch passes through here, so timeScale is set to 1.4 on each main-loop change.
	/// </summary>
	private void SetLegendMainLoop(LIBObj obj)
	{
		Time.timeScale = 1.4f;
		SetMainLoop(obj);
	}



	public delegate bool CoroutineCondition();

	/// <summary>
	/// Checks the condition once per frame and calls dodo once, on the first frame it holds. If it
	/// holds at the start, dodo runs immediately without yielding.
	/// </summary>
	public IEnumerator DoWaitForCondition(CoroutineCondition condition, UnityAction dodo)
	{
		while (!condition())
			yield return 0;
		dodo();
	}

	/// <summary>
	/// Fires on the first frame where more than delay seconds have passed since startTime. For
	/// example, startTime 10 and delay 2 fire once Time.time exceeds 12.
	/// </summary>
	public void DoWaitForTime(float startTime, float delay, UnityAction dodo)
	{
		StartCoroutine(DoWaitForCondition(() =>
			{
				return Time.time - startTime > delay;
			}, () =>
			{
				dodo();
			}));
	}

	/// <summary>
	/// The condition is tested before each call, so dodo runs once per frame while it is false and
	/// never if it is already true. A null dodo just waits.
	/// </summary>
	public IEnumerator DoUntilCondition(CoroutineCondition condition, UnityAction dodo)
	{
		while (true)
		{
			if (condition())
				break;
			if (dodo != null)
				dodo();
			yield return 0;
		}
	}
}
