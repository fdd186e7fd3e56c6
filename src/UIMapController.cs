/*
 * Runs the world map screen: building the level index, opening regions and chapters from map taps,
 * and starting battles and sweeps. OnCreate reads the chapter table into a flat level-ID array and
 * sets up the region buttons, camera, chapter panel and map UI. It also registers three server
 * push handlers, which OnDestroy cancels with the same delegates. A battle starts by setting
 * nowLevelID and BattleType, then goes through GotoSixMan, the six-man list, ShowChooseArmyUI and
 * OnSendBattleRequest. A sweep records how many results it expects, and OnBattleResult collects
 * pushes until that count is reached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using legend.battle.logic;
using static g.txt.TXTFactory;
using Libra;
using Libra.Unity;
using Libra.Unity.UI;
using g.save;
using UnityEngine.UI;
using com.tellaren.legend.net.protocol;
using com.tellaren.legend;
using static UnityEngine.Object;

/// <summary>
/// Tapped map buildings report here through ITapObjectListener, and the six-man list calls back
/// through ISixManListHandler.
/// </summary>
public class UIMapController : LIBUnityUIObj<HUDCityStateBar>, ITapObjectListener, UISixManListController.ISixManListHandler
{
    //--------------     领先向的信息解锁提示内容    2014-12-20     开始     ------------------//
    public const string HardLevel_PreIDMaxPopedNewUnLock = "HardLevel_PreIDMaxPopedNewUnLock";//已经弹出过的最新的 困难模式关卡preid
    public const string ChapterID_MaxPopedNewUnLock = "ChapterID_MaxPopedNewUnLock";//已经弹出最新的 章节解锁
    public const string RegionID_MaxPopedNewUnLock = "RegionID_MaxPopedNewUnLock";//已经弹出最新的 大区域解锁
    public delegate void NoParamVoider();
    /// <summary>
    /// ShowDailyLevelItems rebuilds this list, and SendDailyRequest indexes into it, so the index
    /// must come from the list as it was last built.
    /// </summary>
    public List<TXTleveldaily> needShowDailyTable = new List<TXTleveldaily>();
    public List<TXTlevelprop> needShowPropTable = new List<TXTlevelprop>();
    public List<TXTlevelactivity> needShowActivityTable = new List<TXTlevelactivity>();
    private int nowDailyLevelID = 0;
    /// <summary>
    /// Holds the level ID between UnlockPropItem and OnUnlockPropLevel, because the response
    /// handler passes it to the map UI.
    /// </summary>
    private int nowUnlockPropLevleID = 0;
    /// <summary>
    /// OnCreate fills this, so the focus handlers that loop over it need OnCreate to have run
    /// first.
    /// </summary>
    private TapObjectScript[] m_TapBuilding;
	private MouseCameraScript m_MouseCameraScript;
	private UIMap m_UIMap;
	private UIChapterMap m_uiChapterMap;

    public List<long> activePropTableSurplusTime = new List<long>();

    private List<GameObject> regionObj = new List<GameObject>();

    public static bool EnableFirstBattleTutorial = false;

    /// <summary>
    /// GetCamera plays the intro camera animation only when isFromMainCity is true and this is -1;
    /// any other value restores the saved camera position.
    /// </summary>
    public int needOpenIndexFromCity = 0;//来自主场景的UI打开索引

    /// <summary>
    /// A value of -1 means no region is outlined, and HideOutLine does nothing while it is
    /// negative.
    /// </summary>
    private int lastClickRegionIndex=-1;

    public GameObject cloudObj;
	public bool isFromMainCity;
	/// <summary>
	/// Set by ClickEsc, so later calls do nothing and GotoCity is requested only once.
	/// </summary>
	public bool isExiting;

    private int regionNum;
    /// <summary>
    /// Keyed by level ID; GetMaxClearLevelID scans only the keys.
    /// </summary>
    private Dictionary<int, PLevelPass> levelsHistory;
    /// <summary>
    /// The level chosen for the next battle. IsEnoughEnergy looks up its cost in the table for the
    /// current BattleType, and SaveToBattleOriginalInfo copies it into BattleOriginalInfo.
    /// </summary>
    public int nowLevelID;
    /// <summary>
    /// Flat level index with 10 slots per chapter, so chapter row i fills slots i*10 to i*10+9. Its
    /// size is 15*7*10 = 1050, and unused slots stay 0.
    /// </summary>
    public int[] allSmallLevelID;
    /// <summary>
    /// Stays -1 until GetMaxClearLevelIndex finds the max cleared level ID in allSmallLevelID.
    /// </summary>
    public int nowMaxClearLevelIndex;
    public int[] regionState;
    private MapSpecialEffectsLocker mapSpecialEffectLocker;
    private TXTchapter[] chapterTable;

    //关卡MaxIndex是否要重确认
    private bool needOpenRegion = false;
    /// <summary>
    /// Sweep state: SendQuickClearRequest clears the list and sets the expected count and level,
    /// and OnBattleResult adds one entry for each BATTLE push.
    /// </summary>
    private List<SweepInfo> m_SweepInfoList = new List<SweepInfo>();
    private int m_SweepTimes = 1; 
    private int m_SweepLevelID = 0;

    public int needAutoShowLevel;

    #region 领先向的解锁弹出
    /// <summary>
    /// Both values are read later by GetCamera to choose between the intro animation and restoring
    /// the saved position.
    /// </summary>
    public UIMapController(bool fromMainCity, int index)
    {
        isFromMainCity = fromMainCity;
        needOpenIndexFromCity = index;
    }

    /// <summary>
    /// Leaves needOpenIndexFromCity at 0, so GetCamera takes the restore branch.
    /// </summary>
    public UIMapController()
    {
        isFromMainCity = false;
    }
    #endregion

    #region Focus

    protected override void OnGetFocus()
    {
        base.OnGetFocus();
        // Re-enabling the taps and camera drag lets the map respond again once an overlaid UI
        // gives focus back; OnLoseFocus turns them off so input does not reach the map behind that
        // UI.
        foreach (TapObjectScript t in m_TapBuilding)
        {
            t.enabled = true;
        }
        m_MouseCameraScript.enabled = true;
    }

    protected override void OnLoseFocus()
    {
        base.OnLoseFocus();
        foreach (TapObjectScript t in m_TapBuilding)
        {
            t.enabled = false;
        }
        m_MouseCameraScript.enabled = false;
    }
    #endregion




    #region Update生命周期

    protected override void OnUpdate()
    {
        base.OnUpdate();

        // Runs the special shop refresh check on every update while the map is active.
        LogicSpecialShop.CheckRefresh();
    }
    #endregion

    #region 六人行回调

    /// <summary>
    /// The six-man list calls this with the chosen list entry, which then opens the formation
    /// screen.
    /// </summary>
    public void OnGotoChooseArmy(int listIndex)
    {
        ShowChooseArmyUI(listIndex);
    }
    #endregion

    #region 战场回调
    /// <summary>
    /// ShowChooseArmyUI passes this to the formation screen as its send handle. The battle type
    /// picks the request class, and all four send the same formation from BattleOriginalInfo; any
    /// other type sends nothing.
    /// </summary>
    public void OnSendBattleRequest(int levelID, sbyte[] friendID, int friendPostion)
    {
        Debug.LogError(BattleOriginalInfo.GetInstance().AttackerFormationList.id);
        switch (BattleOriginalInfo.GetInstance().BattleType)
        {
            case BattleType.StartBattle:
                NetworkManager.GetHandler().SendRequest(new StartBattleRequest(levelID, friendID, friendPostion, BattleOriginalInfo.GetInstance().AttackerFormationList));
                break;

            case BattleType.DailyBattle:
                // Only the daily branch records its level ID.
                nowDailyLevelID = levelID;
                NetworkManager.GetHandler().SendRequest(new StartDailyLevelRequest(levelID, friendID, friendPostion, BattleOriginalInfo.GetInstance().AttackerFormationList));
                break;

            case BattleType.PropBattle:
                NetworkManager.GetHandler().SendRequest(new StartPropLevelRequest(levelID, friendID, friendPostion, BattleOriginalInfo.GetInstance().AttackerFormationList));
                break;

            case BattleType.ActivityBattle:
                NetworkManager.GetHandler().SendRequest(new StartActivityLevelRequest(levelID, friendID, friendPostion, BattleOriginalInfo.GetInstance().AttackerFormationList));
                break;


        }
	}



	#endregion
	#region 六人行回调

	private UIChooseArmyController mUIChooseArmyController;

	private UISixManListController mSixManListController;

	public void OnCloseSixManList()
	{
		CloseUI(mSixManListController);
	}
	#endregion


	#region Create生命周期

    /// <summary>
    /// The order matters: GetData must build regionState and allSmallLevelID before Init uses them,
    /// and Init also needs m_UIMap, which is created further down.
    /// </summary>
    protected override void OnCreate()
    {
        base.OnCreate();
        needOpenRegion = false;
        // Can be null when the scene lacks this object; GetCamera and CloudFadeOut both check for
        // that.
        cloudObj = GameObject.Find("zhuchangjing_yun");
        nowMaxClearLevelIndex = -1;
        GetData();
		GetRegionObj();
		SetChapterName();
	    mapSpecialEffectLocker = GameObject.Find("SpecialEffectManager").GetComponent<MapSpecialEffectsLocker>();
        //进入地图就设置battletype为战斗（普通）避免设置不变的情况
        BattleOriginalInfo.GetInstance().BattleType = 1;
        // These three registrations pair with the three cancellations in OnDestroy, which use the
        // same method delegates.
        NetworkManager.GetHandler().RegisterResponseReceiver((int)ProtocolPushType.ON_QUICK, OnQuickClear);
        NetworkManager.GetHandler().RegisterResponseReceiver((int)ProtocolPushType.BATTLE, OnBattleResult);
        NetworkManager.GetHandler().RegisterResponseReceiver((int)ProtocolPushType.IAP_GIFT_INFO, OnMsg_GetIapGifsInfo);
       
		// The HUD callbacks below are attached to UIScript after this prefab is set.
		SetPrefab("UI/HUDCity/HUDCityStateBar", string.Empty);
        #region    领先向的六人行 美术资源改动适配
        UIScript.ModifySystemIcon(); 
        #endregion
		// The HUD system button leaves the map through ClickEsc, so it shares the single-exit
		// guard.
		UIScript.onTapSystem = () => {
			ClickEsc();
		};

		UIScript.onTapSpecialShop = () => {
			LegendRoot.GetInstance().ActiveObj(new LogicSpecialShop());
		};






		// The chapter panel starts hidden and is shown by RegionActiveShow; its Esc handler closes
		// only the panel.
		m_uiChapterMap = UIRootScript.AddPrefabComponentTo("UI/Map/UIChapterMap", UIScript.contentRoot).GetComponent<UIChapterMap>();
		m_uiChapterMap.onTapEsc = () => {
			m_uiChapterMap.Close();
		};
		m_uiChapterMap.gameObject.SetActive(false);



		m_UIMap = UIRootScript.AddPrefabComponentTo("UI/Map/UIMapFunction", UIScript.contentRoot).GetComponent<UIMap>();
		m_UIMap.SetController(this);

		// The chapter panel and the map UI each hold a reference to the other.
		m_uiChapterMap.uiMap = m_UIMap;
		m_UIMap.uiChapterMap = m_uiChapterMap;

        GetCamera();
		// Every TapObjectScript in the scene registers this controller as its listener, and
		// OnDestroy removes it again.
		m_TapBuilding= FindObjectsOfType<TapObjectScript>();
		foreach (TapObjectScript t in m_TapBuilding)
		{
			t.AddListener(this);
		}
		#region   解决 6人行界面层次的问题

		// One list controller is created here and reused by every GotoSixMan call. Its destroy
		// callback reopens the chapter panel of the level that was picked.
		mSixManListController = new UISixManListController(this);
		mSixManListController.onObjDestroy = AutoOpenRegion;
		#endregion
        Init();
		#region 弹出关卡解锁提示界面
		SetLockPopData();
		#endregion
    }
    /// <summary>
    /// 设置弹出新内容对话框的数据
    /// </summary>
    protected void SetLockPopData()
    {
		#region 弹出困难模式教学内容的数据设置
		// 如果没有这条数据，设置一条数据
		if (SaveDataByKeyValue.GetStringWithPid(UIMapController.HardLevel_PreIDMaxPopedNewUnLock) == string.Empty)
		{
			// Seeding "0" ensures the int.Parse of the region key below finds a number.
			SaveDataByKeyValue.SetStringWithPid(UIMapController.HardLevel_PreIDMaxPopedNewUnLock, "0");
		}
		#endregion

		#region 弹出章节解锁的数据设置
		if (SaveDataByKeyValue.GetStringWithPid(UIMapController.ChapterID_MaxPopedNewUnLock) == string.Empty)
		{
			SaveDataByKeyValue.SetStringWithPid(UIMapController.ChapterID_MaxPopedNewUnLock, "0");
		}
		#endregion
		#region 弹出大区域解锁的数据设置
		// 如果没有，设置一条数据
		if (SaveDataByKeyValue.GetStringWithPid(UIMapController.RegionID_MaxPopedNewUnLock) == string.Empty)
		{
			SaveDataByKeyValue.SetStringWithPid(UIMapController.RegionID_MaxPopedNewUnLock, "0");
		}
		// Uses 8 levels per chapter and 7 chapters per region. For a max of 17: (16)/8+1 = 3, and
		// 17%8 is not 0, so chapter 3 and region 1. For 16: (15)/8+1 = 2, and 16%8 == 0 bumps it
		// to chapter 3. With no history the max is 0: -1/8 truncates to 0, giving 1, then 0%8 == 0
		// gives chapter 2, which is region 1.
		int maxclearLevleID = GetMaxClearLevelID();
		int chapterIDOfMaxHistory = (maxclearLevleID - 1) / 8 + 1;
		if (maxclearLevleID % 8 == 0)
		{
			chapterIDOfMaxHistory += 1;
		}
		int regionIDOfMaxHistory = (chapterIDOfMaxHistory - 1) / 7 + 1;
		int oldPopMaxRegionID = int.Parse(SaveDataByKeyValue.GetStringWithPid(UIMapController.RegionID_MaxPopedNewUnLock));
		
		// The popup shows only for a region past the first that is newer than the last one shown.
		// Saving that region right after makes each region pop once per player.
		if (regionIDOfMaxHistory > oldPopMaxRegionID && regionIDOfMaxHistory > 1)
		{

			UIUnlockLevelDialog mUIUnlockLevelDialog = UIRootPlayerScript.PlayOpenUI("UI/Map/UnlockNewLevelDialog", string.Empty).GetComponent<UIUnlockLevelDialog>();

			mUIUnlockLevelDialog.SetData(regionIDOfMaxHistory, UIUnlockLevelDialogType.UnlockStage);
			SaveDataByKeyValue.SetStringWithPid(UIMapController.RegionID_MaxPopedNewUnLock, regionIDOfMaxHistory.ToString());
		} 
		#endregion
    }
    #endregion

    #region Destroy生命周期

    /// <summary>
    /// Cancels the same three push handlers registered in OnCreate and detaches from each tap
    /// object.
    /// </summary>
    protected override void OnDestroy()
    {
            base.OnDestroy();
		NetworkManager.GetHandler().CancelResponseReceiver((int)ProtocolPushType.ON_QUICK, OnQuickClear);
		NetworkManager.GetHandler().CancelResponseReceiver((int)ProtocolPushType.BATTLE, OnBattleResult);
        NetworkManager.GetHandler().CancelResponseReceiver((int)ProtocolPushType.IAP_GIFT_INFO, OnMsg_GetIapGifsInfo);
            foreach (TapObjectScript t in m_TapBuilding)
            {
                t.RemoveListener(this);

            }
    }
    #endregion

    #region 内部函数

    private void GetRegionObj()
    {
        // GameObject.Find returns null for a path that is missing, and a null is then added to the
        // list as a region entry.
        regionObj.Add(GameObject.Find("_Scene_1/map_scene (2)/Box03"));
        regionObj.Add(GameObject.Find("_Scene_1/map_scene (2)/shamo02"));
        regionObj.Add(GameObject.Find("_Scene_1/map_scene (2)/Object03"));
        regionObj.Add(GameObject.Find("_Scene_1/map_scene (2)/Object10"));
        regionObj.Add(GameObject.Find("_Scene_1/map_scene (2)/Object58"));
        regionObj.Add(GameObject.Find("_Scene_1/map_scene (2)/huapu_lou"));
        regionObj.Add(GameObject.Find("_Scene_1/map_scene (2)/md"));
        regionObj.Add(GameObject.Find("_Scene_1/map_scene (2)/Cylinder01"));
        regionObj.Add(GameObject.Find("_Scene_1/map_scene (2)/Box01"));
        regionObj.Add(GameObject.Find("_Scene_1/map_scene (2)/Object02"));
        regionObj.Add(GameObject.Find("_Scene_1/map_scene (2)/polySurface01"));
        regionObj.Add(GameObject.Find("_Scene_1/map_scene (2)/polySurface02"));
        regionObj.Add(GameObject.Find("_Scene_1/map_scene (2)/polySurface585"));
        regionObj.Add(GameObject.Find("_Scene_1/map_scene (2)/polySurface51132"));
        regionObj.Add(GameObject.Find("_Scene_1/map_scene (2)/Object46832"));
    }

	/// <summary>
	/// InitRegionBtn and InitDifficultyBtn use m_UIMap, and GetMaxClearLevelIndex needs
	/// allSmallLevelID from GetData.
	/// </summary>
	private void Init()
	{
		InitRegionBtn();
		InitDifficultyBtn();
		GetMaxClearLevelIndex();
	}

	/// <summary>
	/// Screens narrower than 3:2 (aspect below 1.5, e.g. 4:3 = 1.33) get their own start and end
	/// points and the MapCamera2 animation; 16:9 (1.78) keeps the defaults.
	/// </summary>
	private void GetCamera()
	{
		m_MouseCameraScript = FindObjectOfType<MouseCameraScript>();
        if (Screen.width * 1.0f / Screen.height < 1.5)
        {
            m_MouseCameraScript.StartPos = new Vector3(149, 249, 311);
            m_MouseCameraScript.EndPos = new Vector3(-250, 249, 450);
            m_MouseCameraScript.ResetDir();
        }
		//判断是否来自主界面
		if (!isFromMainCity || needOpenIndexFromCity != -1)
		{
			// The saved value is the fraction along StartPos→EndPos written by SaveCameraPos, and
			// a missing value means 0, which is StartPos. With the narrow-screen points and 0.5: x
			// = 149 + 0.5*(-399) = -50.5, y = 249, z = 311 + 0.5*139 = 380.5.
			string strPos = SaveDataByKeyValue.GetStringWithPid("Map Camera Postion");
			if (strPos == string.Empty)
			{
				strPos = "0";
			}
			float cameraPos = float.Parse(strPos);
			m_MouseCameraScript.transform.position = new Vector3(m_MouseCameraScript.StartPos.x + cameraPos * (m_MouseCameraScript.EndPos.x - m_MouseCameraScript.StartPos.x),
				m_MouseCameraScript.StartPos.y + cameraPos * (m_MouseCameraScript.EndPos.y - m_MouseCameraScript.StartPos.y),
				m_MouseCameraScript.StartPos.z + cameraPos * (m_MouseCameraScript.EndPos.z - m_MouseCameraScript.StartPos.z));

			// When the position is restored the clouds are hidden at once instead of faded.
			if (cloudObj != null)
			{
				cloudObj.SetActive(false);
			}
		}
		else
		{
			if (Camera.main == null)
			{
				Debug.Log("camera is null");
			}
			Camera.main.transform.position = m_MouseCameraScript.StartPos;
			GameObject animationRoot = GameObject.Find("MapCamera");
            if (Screen.width * 1.0f / Screen.height < 1.5)
            {
                animationRoot = GameObject.Find("MapCamera2");
            }
			
			// Camera drag is switched back on and the clouds fade only after the intro animation
			// finishes.
			CameraAnimationScript.GetInstance().PlayAnimation(animationRoot).AnimationFinished += ()=>{
				m_MouseCameraScript.enabled = true;
				CloudFadeOut();
			};
		}
		UIScript.HideCameraImg();
		// Camera drag is off in both branches here; in the animated branch AnimationFinished turns
		// it back on.
		m_MouseCameraScript.enabled = false;
	}

	private GameObject FindRegionsGameObject()
	{
		return GameObject.Find("ColliderList");
	}
	/// <summary>
	/// 修改章节的文字
	/// </summary>
	private void SetChapterName()
	{
		GameObject ChapterList = FindRegionsGameObject();
		string[] ChapterName = new string[ChapterList.transform.childCount];
		for (int i = 0; i < ChapterName.Length; i++)
		{
			// Localization keys are 1-based, so child 0 reads "${MAIN_STAGE_NAME_1}". The label
			// sits four levels down, and any other hierarchy throws.
			ChapterName[i] = LocalizationManager.GetInstance().GetString("${MAIN_STAGE_NAME_" + (i + 1) + "}");
			ChapterList.transform.GetChild(i).GetChild(0).GetChild(0).GetChild(0).GetComponent<Text>().text = ChapterName[i];
		}
	}

	/// <summary>
	/// Later matches overwrite earlier ones, and the index stays -1 when nothing matches. With no
	/// history the max ID is 0, which matches the zero-filled unused slots.
	/// </summary>
	private void GetMaxClearLevelIndex()
	{
		int mapMaxIndex = GetMaxClearLevelID();

		for (int i = 0; i < allSmallLevelID.Length; i++)
		{
			if (allSmallLevelID[i] == mapMaxIndex)
			{
				nowMaxClearLevelIndex = i;
			}
		}
	}

	/// <summary>
	/// Returns the chapter key whose level_1 to level_10 contains the ID, or 0 if no row does. If
	/// two rows share an ID, dictionary iteration order decides which one is returned.
	/// </summary>
	private int GetChapterID(int levelId)
	{
		Dictionary<int, g.txt.TXTFactory.TXTchapter>.KeyCollection keys = ChapterReader.GetInstance().GetTableDic().Keys;
		foreach (int key in keys)
		{
			g.txt.TXTFactory.TXTchapter tableData = ChapterReader.GetInstance().GetTableDic()[key];
			if (levelId == tableData.level_1 ||
				levelId == tableData.level_2 ||
				levelId == tableData.level_3 ||
				levelId == tableData.level_4 ||
				levelId == tableData.level_5 ||
				levelId == tableData.level_6 ||
				levelId == tableData.level_7 ||
				levelId == tableData.level_8 ||
				levelId == tableData.level_9 ||
				levelId == tableData.level_10)
			{
				return key;
			}
		}
		return 0;
	}

	/// <summary>
	/// Turns the chapter of the last battle's level into a region at 7 chapters per region. Chapter
	/// 9 gives region (8)/7 = 1 and panel slot (8)%7 = 1. When no chapter is found (0), C# gives
	/// region 0 and slot -1.
	/// </summary>
	public void AutoOpenRegion()
	{
			int mapMaxIndex = GetMaxClearLevelID();
			int chapter = GetChapterID(BattleOriginalInfo.GetInstance().LevelID);
			int region = (chapter - 1) / 7;

		RegionActiveShow(region);

		m_uiChapterMap.ShowLevelList((chapter - 1) % 7);
	}
    #region 更改battletype  netid全放在初始化里




    private void GetRegionNum()
    {
		// 15 regions × 7 chapters × 10 slots sets the level array to 1050 entries; GetData needs
		// this to run first.
		regionNum = 15;
        regionState = new int[regionNum];
		allSmallLevelID = new int[regionNum * 7 * 10];
    }
    #endregion

	#region 难度选择Begin
	/// <summary>
	/// 刷新难度按钮显示情况
	/// </summary>
	private void InitDifficultyBtn()
	{
		m_UIMap.AddDifficultyBtn(0);
		m_UIMap.AddDifficultyBtn(1);
		m_UIMap.AddDifficultyBtn(2);
	}
	#endregion

    #region 获取进度并设置按钮
    /// <summary>
    /// Chapter rows are read by 1-based ID i+1 into index i, and each non-zero level_n goes to slot
    /// i*10+(n-1). For chapter ID 3 (i = 2), level_1 lands at 20 and level_10 at 29. More than 105
    /// chapter rows would index past the array.
    /// </summary>
    private void GetData()
    {
        GetRegionNum();
		levelsHistory = GameData.GetInstance().Player.playerFight.levelsHistory;
        chapterTable = new g.txt.TXTFactory.TXTchapter[ChapterReader.GetInstance().GetTableSize()];
        for (int i = 0; i < ChapterReader.GetInstance().GetTableSize(); i++)
        {
            chapterTable[i] = ChapterReader.GetInstance().GetTable(i + 1);
            if (chapterTable[i].level_1 != 0)
            {
                allSmallLevelID[i * 10] = chapterTable[i].level_1;
            }
            if (chapterTable[i].level_2 != 0)
            {
                allSmallLevelID[i * 10 + 1] = chapterTable[i].level_2;
            }
            if (chapterTable[i].level_3 != 0)
            {
                allSmallLevelID[i * 10 + 2] = chapterTable[i].level_3;
            }
            if (chapterTable[i].level_4 != 0)
            {
                allSmallLevelID[i * 10 + 3] = chapterTable[i].level_4;
            }
            if (chapterTable[i].level_5 != 0)
            {
                allSmallLevelID[i * 10 + 4] = chapterTable[i].level_5;
            }
            if (chapterTable[i].level_6 != 0)
            {
                allSmallLevelID[i * 10 + 5] = chapterTable[i].level_6;
            }
            if (chapterTable[i].level_7 != 0)
            {
                allSmallLevelID[i * 10 + 6] = chapterTable[i].level_7;
            }
            if (chapterTable[i].level_8 != 0)
            {
                allSmallLevelID[i * 10 + 7] = chapterTable[i].level_8;
            }
            if (chapterTable[i].level_9 != 0)
            {
                allSmallLevelID[i * 10 + 8] = chapterTable[i].level_9;
            }
            if (chapterTable[i].level_10 != 0)
            {
                allSmallLevelID[i * 10 + 9] = chapterTable[i].level_10;
            }
        }
    }

    #endregion

    #region 设置按钮
    /// <summary>
    /// Region 0 is enabled without a check. Regions below the stage table count are enabled or
    /// disabled by the unlock state, and the rest get the building look (color 2).
    /// </summary>
    private void InitRegionBtn()
    {

		int mainMaxRegionIndex = 0;
        for (int i = 0; i < regionNum; i++)
        {
			if (i == 0)
			{
				m_UIMap.SetOneRegionBtnaEnable(i);
				regionState[i] = 1;
			}
			else if (i < StageReader.GetInstance().GetTableDic().Count)
			{
				if (GameData.GetInstance().IsRegionUnLocked(i))
				{
					m_UIMap.SetOneRegionBtnaEnable(i);
				}
				else
				{
					m_UIMap.SetOneRegionBtnaDisable(i);
				}
			}
			else
			{
				SetSpecialEffectBuilding(i);
			}
			
        }
		BattleOriginalInfo.GetInstance().MainMaxRegionIndex = mainMaxRegionIndex;
    }
    #endregion

    //--------------------- 城堡和地图场景开关 ------------------------------------------------

    public void SetSpecialEffectInactive(int index)
    {
		// Negative indexes are ignored. This method locks with region color 1, and
		// SetSpecialEffectBuilding locks with color 2.
		if(index>=0)
		{
			mapSpecialEffectLocker.LockEffect(index);
			mapSpecialEffectLocker.LockRegionColor(index, 1);
		}
    }

	public void SetSpecialEffectBuilding(int index)
	{
		if (index >= 0)
		{
			mapSpecialEffectLocker.LockEffect(index);
			mapSpecialEffectLocker.LockRegionColor(index, 2);
		}
	}

    public void SetSpecialEffectActive(int index)
    {
		if (index >= 0)
		{
			mapSpecialEffectLocker.UnlockEffect(index);
			mapSpecialEffectLocker.UnlockRegionColor(index);
		}
    }
    #endregion

    #region For Six Man List

    /// <summary>
    /// nowLevelID and BattleType must already be set, as the Send*Request methods do. The camera
    /// position is saved so that GetCamera can restore it when the map is reopened.
    /// </summary>
    public void GotoSixMan()
    {
        if (!IsEnoughEnergy())
        {
            LegendRoot.GetInstance().PopConfirmDialog(LocalizationManager.GetInstance().GetString("${UI_WARNING_7}"));
            return;
        }
        SaveCameraPos();
        SaveToBattleOriginalInfo();
        if (m_UIMap!=null)
        {
            // HideDetailLevels is an IEnumerator, so it is run as a coroutine on m_UIMap's
            // component.
            m_UIMap.StartCoroutine(m_UIMap.HideDetailLevels());
        }
		LegendRoot.GetInstance().ActiveObj(mSixManListController);
    }

    private void SaveCameraPos()
    {
        Vector3 nowPos = m_MouseCameraScript.gameObject.transform.position;
        // Only x is used to get the fraction, while GetCamera applies it to all three axes. With
        // the narrow-screen points, x = -50.5 gives (-50.5-149)/(-399) = 0.5.
        float cameraPos = (nowPos.x - m_MouseCameraScript.StartPos.x) / (m_MouseCameraScript.EndPos.x - m_MouseCameraScript.StartPos.x);
        SaveDataByKeyValue.SetStringWithPid("Map Camera Postion", cameraPos.ToString());
    }

	/// <summary>
	/// 点击人物是否开启队伍选择界面
	/// </summary>
    public bool IsEnoughEnergy()
    {
        // Battle types without a case keep a cost of 0, so the check passes.
        int cost = 0;
        switch (BattleOriginalInfo.GetInstance().BattleType)
        {
            case BattleType.StartBattle:
                cost = LevelReader.GetInstance().GetTable(nowLevelID).cost;
                break;

            case BattleType.DailyBattle:
				cost = LevelDailyReader.GetInstance().GetTable(nowLevelID).cost;
                break;

            case BattleType.PropBattle:
				cost = LevelPropReader.GetInstance().GetTable(nowLevelID).cost;
                break;

            case BattleType.ActivityBattle:
				cost = LevelActivityReader.GetInstance().GetTable(nowLevelID).cost;
                break;
        }
        #region 判断体力是否足够
        if (EnergyManager.GetEnergy() >= cost)
        {
            return true;

        }
        return false;
        #endregion
    }

    private void SaveToBattleOriginalInfo()
    {
        BattleOriginalInfo.GetInstance().LevelID = nowLevelID;
        Debug.Log("NowLevelID:" + nowLevelID);
        BattleOriginalInfo.GetInstance().Diffculty = 1;
    }

    public void ShowChooseArmyUI(int listIndex)
    {
        // The formation screen gets the chosen list entry and OnSendBattleRequest as the callback
        // that sends the battle.
        LogicFormationCompiled logicFormationCompiled = new LogicFormationCompiled(false);
        logicFormationCompiled.sixManListIndex = listIndex;
        logicFormationCompiled.sendBattleRequestHandle = OnSendBattleRequest;
        LegendRoot.GetInstance().ActiveObj(logicFormationCompiled);
    }
    #endregion

    #region RegionShow

	


	private void RegionActiveShow(int index)
    {
		// Nothing opens while the level detail view is showing. When the panel opens, camera drag
		// is turned off so it does not move the map behind the panel.
		if (m_UIMap.IsDetailLevelExist)
		{
			return;
		}

		m_uiChapterMap.gameObject.SetActive(true);
		m_uiChapterMap.stage = index;

		SetMouseCameraScriptActive(false);
		m_uiChapterMap.Refresh();
    }
	/// <summary>
	/// 设置某一大区域的章节是否解锁
	/// </summary>
	public void SetChapterButtons()
	{
		//setchapter
		for (int j = 0; j < 7; j++)
		{
			// The first chapter of each region is skipped. Every other chapter is disabled unless
			// flag 3 of its first level's pre_id pass data is set. For stage 1 and j = 2, the
			// chapter index is 9, so slot 90 is read.
			if (j == 0)
			{
				continue;
			}
			int level = allSmallLevelID[(m_uiChapterMap.stage * 7 + j) * 10];
			int preid = LevelReader.GetInstance().GetTable(level).pre_id;

			if (!GameData.GetInstance().isLevelPass(preid)[3])
			{
				m_uiChapterMap.DisableButton(j);
			}
		}
	}

	/// <summary>
	/// 一开始上线的版本先获得20个region的奖杯数量。之后3个月的更新中新功能版本中任然只开发3个区域，用着3个区域获得奖杯数量50个，range在1～50，大于3的区域的按钮完全不可点击。
	/// </summary>
	/// <param name="regionID"></param>
	/// <returns></returns>
	protected bool IsRegionOpen(int regionID)
	{
		// Only regions 0, 1 and 2 count as open.
		return regionID < 3;
	}

    #endregion
    #region 点击大地图某大区按钮事件

    public void ClickRegion(int index)
    {
        // BattleType is reset to 1, which OnCreate also sets as normal battles. Region 0 skips the
        // open and unlock checks; regions 3 and up get warning 40, and locked open regions get
        // warning 41.
        BattleOriginalInfo.GetInstance().BattleType = 1;

        if (index == 0)
        {
            RegionActiveShow(index);
			return;
        }
		if (!IsRegionOpen(index))
		{
			LegendRoot.GetInstance().PopConfirmDialog(LocalizationManager.GetInstance().GetString("${UI_WARNING_40}"), OnClickErrorPop, -1, string.Empty);
			return;
		}
        if (GameData.GetInstance().IsRegionUnLocked(index))
        {
            RegionActiveShow(index);
        }
        else
        {
            LegendRoot.GetInstance().PopConfirmDialog(LocalizationManager.GetInstance().GetString("${UI_WARNING_41}"), OnClickErrorPop, -1, string.Empty);
        }
        
    }
	#endregion

	#region 地图区域特效动画处理
	
    public void ShowOutLine(int index)
    {
		if(index<0)
		{
			return;
		}
        // The index is remembered so that HideOutLine turns off the same region. The index is not
        // reset, so hiding twice disables the same region again.
        mapSpecialEffectLocker.RegionBreatheEnable(index);
        lastClickRegionIndex = index;
    }

    public void HideOutLine()
    {
        if(lastClickRegionIndex<0)
        {
            return;
        }
        mapSpecialEffectLocker.RegionBreatheDisable(lastClickRegionIndex);
    }

    public void ClickEsc()
    {
        if(isExiting)
        {
            return;
        }
        isExiting = true;

		LegendRoot.GetInstance().GotoCity();

    }
	#endregion

    #region 扫荡回合
    public void ShowSweep(int levelID)
    {
    }
    #endregion

	#region Close方法
	public void CloseUI(LIBUIObj ui)
	{
		LegendRoot.GetInstance().CancelObj(ui);
	}
	#endregion
	#region 获取当前最大关卡ID
	/// <summary>
	/// 通关节点都缓存在一个地方，相关函数判断即可
	/// </summary>
	/// <returns></returns>
	public int GetMaxClearLevelID()
    {
        // Returns the largest level ID below 2000 in the history, or 0 when the history is empty.
        // Keys {5, 12, 2003} give 12.
        int mapMaxIndex = 0;
		int nowLevleID;
        foreach (int key in levelsHistory.Keys)
        {
			nowLevleID = key;
			if (nowLevleID > mapMaxIndex && nowLevleID < 2000)
            {
                mapMaxIndex = nowLevleID;
            }
        }
        return mapMaxIndex;
    }
	#endregion

	#region 弹出框

    private void OnClickErrorPop(AlertDialog alertDialog, byte whichButton, int dialogId)
    {
        alertDialog.Cancel();
    }

    public void OpenEnergyShop()
    {
        LegendRoot.GetInstance().PopPurchaseEnergy();
    }
    #endregion

    #region 协议管理



    /// <summary>
    /// DayOfWeek numbers Sunday as 0, so the switch maps Monday–Sunday to 1–7 to match
    /// cond_weekday. It uses network time, not device time.
    /// </summary>
    public void ShowDailyLevelItems()
    {
        int activeIndex = 1;
        System.DateTime now = TimeUtil.GetNetworkTime();
        switch (now.DayOfWeek)
        {

            case System.DayOfWeek.Monday:
                activeIndex = 1;
                break;

            case System.DayOfWeek.Tuesday:
                activeIndex = 2;
                break;

            case System.DayOfWeek.Wednesday:
                activeIndex = 3;
                break;

            case System.DayOfWeek.Thursday:
                activeIndex = 4;
                break;

            case System.DayOfWeek.Friday:
                activeIndex = 5;
                break;

            case System.DayOfWeek.Saturday:
                activeIndex = 6;
                break;

            case System.DayOfWeek.Sunday:
                activeIndex = 7;
                break;
        }
        needShowDailyTable = new List<TXTleveldaily>();
        Dictionary<int, g.txt.TXTFactory.TXTleveldaily>.Enumerator dailyTable = legend.battle.logic.LevelDailyReader.GetInstance().GetTableDic().GetEnumerator();
        while (dailyTable.MoveNext())
        {
            if (dailyTable.Current.Value.cond_weekday == activeIndex)
            {
                needShowDailyTable.Add(dailyTable.Current.Value);
            }
        }
    }

    public void ShowPropLevelItems()
    {

        needShowPropTable = new List<TXTlevelprop>();
        // Every prop level row is listed in dictionary order, with no filtering.
        Dictionary<int, g.txt.TXTFactory.TXTlevelprop>.Enumerator propTable = legend.battle.logic.LevelPropReader.GetInstance().GetTableDic().GetEnumerator();
        while (propTable.MoveNext())
        {
            needShowPropTable.Add(propTable.Current.Value);
        }
    }
    public void ShowActivityLevelItems()
    {

        needShowActivityTable = new List<TXTlevelactivity>();
        Dictionary<int, g.txt.TXTFactory.TXTlevelactivity>.Enumerator activityTable = legend.battle.logic.LevelActivityReader.GetInstance().GetTableDic().GetEnumerator();
        while (activityTable.MoveNext())
        {
            // Both window bounds are exclusive and the dates are parsed with the invariant
            // culture. When the player has an entry for the row's group, the row shows only if its
            // point is not 0; a group with no entry always shows.
            System.DateTime now = TimeUtil.GetNetworkTime();
            //添加time判断只有在活动时间内的活动才能显示
            System.DateTime beginTime = System.DateTime.Parse(activityTable.Current.Value.begin_time, System.Globalization.CultureInfo.InvariantCulture);
            System.DateTime endTime = System.DateTime.Parse(activityTable.Current.Value.end_time, System.Globalization.CultureInfo.InvariantCulture);

            if (beginTime < now && now < endTime)
            {
                bool isAdded = false;
                for (int i = 0; i < GameData.GetInstance().Player.levels.Count; i++)
                {
                    if (GameData.GetInstance().Player.levels[i].groupId == activityTable.Current.Value.group)
                    {
                        isAdded = true;
                        if (GameData.GetInstance().Player.levels[i].point != 0)
                        {
                            needShowActivityTable.Add(activityTable.Current.Value);
                        }
                        break;
                    }
                }
                if (!isAdded)
                {
                    needShowActivityTable.Add(activityTable.Current.Value);
                }
            }
        }
    }

    #region 发送请求

    public void SendDailyRequest(int index)
    {
        
        // The index must be within the list that ShowDailyLevelItems last built. The same rule
        // holds for the prop and activity variants below.
        nowLevelID = needShowDailyTable[index].id;
        BattleOriginalInfo.GetInstance().BattleType = BattleType.DailyBattle;
        GotoSixMan();
    }

    public void SendPropRequest(int index)
    {
        
        nowLevelID = needShowPropTable[index].id;
        BattleOriginalInfo.GetInstance().BattleType = BattleType.PropBattle;
        GotoSixMan();
    }

    public void SendActivityRequest(int index)
    {
        
        nowLevelID = needShowActivityTable[index].id;
        BattleOriginalInfo.GetInstance().BattleType = BattleType.ActivityBattle;
        GotoSixMan();
    }
    #endregion

    #region 时间
    public bool IsPropLevelOutOfTime(long stamp)
    {
        float now = NetworkManager.GetHandler().GetServerTimeStamp();
        // Returns true only once server time is past the stamp; equal times count as still in
        // time.
        if (now > stamp)
        {
            return true;
        }
        return false;
    }

    public void UnlockPropItem(int LevelID)
    {
        Debug.Log("解锁" + LevelID);
        nowUnlockPropLevleID = LevelID;
        NetworkManager.GetHandler().SendRequest(new UnlockPropLevelRequest(nowUnlockPropLevleID));

    }


    public void OnUnlockPropLevel(LResponse response)
    {
        // The player data is replaced from the response. The prop row is then matched by the group
        // of the response's first level entry; a period of -1 passes -1 to the map UI instead of
        // that entry's endTime.
        UnlockPropLevelResponse UnlockPropResponse = response as UnlockPropLevelResponse;
        GameData.GetInstance().PlayerReplace2(UnlockPropResponse.Player);
        for (int i = 0; i < GameData.GetInstance().Player.levels.Count; i++)
        {
            Debug.Log(GameData.GetInstance().Player.levels[i].groupId + " " + GameData.GetInstance().Player.levels[i].point + " " + GameData.GetInstance().Player.levels[i].endTime);
        }
        for (int i = 0; i < needShowPropTable.Count; i++)
        {
            if (needShowPropTable[i].group == UnlockPropResponse.Player.levels[0].groupId)
            {
                if (needShowPropTable[i].period != -1)
                {
                    m_UIMap.UnlockPropItem(nowUnlockPropLevleID, UnlockPropResponse.Player.levels[0].endTime);
                }
                else
                {
                    m_UIMap.UnlockPropItem(nowUnlockPropLevleID, -1);
                }

                break;
            }
        }
    }
	#endregion




	#region 扫荡结果请求
    public void OnQuickClear(LResponse response)
    {
        QuickClearResponse quickClearResponse = response as QuickClearResponse;

		// Replaces the local player data with the player data from the sweep response.
		GameData.GetInstance().PlayerReplace2(quickClearResponse.player);
    }

    void OnBattleResult(LResponse response)
    {
		BattleResultResponse battleResultResponse = response as BattleResultResponse;

        // Each BATTLE push adds one result, and the sweep result screen opens when the count
        // equals the number requested. With times = 3, the third push opens it. Because the check
        // is ==, extra pushes do not open it again.
        m_SweepInfoList.Add(battleResultResponse.SweepInfo);
        if (m_SweepInfoList.Count == m_SweepTimes)
        {
            // This turns the level-up UI back on after SendQuickClearRequest suppressed it for the
            // duration of the sweep.
            GameData.GetInstance().ignoreLevelUpUI = false;
            LegendRoot.GetInstance().ActiveObj(new LogicSweep(m_SweepInfoList, m_SweepLevelID));
        }
    }
    #endregion

    public long GetSurplusTime(long stamp)
    {
        long now = NetworkManager.GetHandler().GetServerTimeStamp();
        // The result is negative once the server time passes the stamp.
        return stamp - now;
    }
    #endregion


	public void OnTapObject(TapObjectScript script)
	{
		AudioManager.GetInstance().PlaySound("Audio/UISFX/ME5");
		// The region index is the tapped object's position among its siblings, so the child order
		// under that parent must match region numbering.
		int index = script.gameObject.transform.GetSiblingIndex();
		ClickRegion(index);
	}


	public void SetMouseCameraScriptActive(bool isActive)
	{
		m_MouseCameraScript.enabled = isActive;
	}

    private void CloudFadeOut()
    {
        if (cloudObj == null)
        {
            return;
        }
        for (int i = 0; i < cloudObj.transform.childCount; i++)
        {
            // Every material of every cloud child fades its _TintColor alpha to 0 over 30 frames.
            // The coroutines run on m_UIMap, and a child without a Renderer throws.
            foreach (Material m in cloudObj.transform.GetChild(i).GetComponent<Renderer>().materials)
            {
                m_UIMap.StartCoroutine(MaterialFade(m, 0, 30));
            }
        }
    }

    System.Collections.IEnumerator MaterialFade(Material material, float endValue, int frameNum)
    {
        // The step is computed once from the starting alpha: 0.6 fading to 0 over 30 frames gives
        // -0.02 per frame. yield return 0 waits one frame between steps.
        float deltaValue = (endValue - material.GetColor("_TintColor").a) / frameNum;
        while (frameNum > 0)
        {
            frameNum--;
            Color tempColor = material.GetColor("_TintColor");
            material.SetColor("_TintColor", new Color(tempColor.r, tempColor.g, tempColor.b, tempColor.a + deltaValue));
            yield return 0;
        }
    }

    public int GetMaxSweepTimes(int levelId)
    {
        g.txt.TXTFactory.TXTlevel tableData = LevelReader.GetInstance().GetTable(levelId, 1);
        string quickProps = tableData.quick_clear_consume;//100000002:2

        string[] kvp = quickProps.Split(':');//通过分隔符分割成一对id数值
        int quickPropId = 1;
        int quickPropConsume = 1;
        int quickPropTotalNum = 1;
        // An empty or "0" setting means no prop is needed, and 100 is used as the stock so the
        // prop limit does not restrict the count.
        if (quickProps.Equals(string.Empty) || quickProps.Equals("0"))
        {
            quickPropTotalNum = 100;
        }
        else
        {

            quickPropId = int.Parse(kvp[0]);
            quickPropConsume = int.Parse(kvp[1]);
            quickPropTotalNum = GameData.GetInstance().GetItemTotalByTemplateId(quickPropId);
        }

        int chestnutConsume = tableData.cost;
        // Takes the smallest of three limits: energy / cost, prop stock / prop per sweep, and
        // daily sweeps left (999 when the daily limit is 0). For example, energy 50 and cost 6
        // give 8, stock 5 at 2 each gives 2, and a limit of 3 with 1 used gives 2, so the result
        // is 2.
        int canQuickTimesByNowEnergy = EnergyManager.GetEnergy() / chestnutConsume;
        int canQuickTimesByHavedQuick = quickPropTotalNum / quickPropConsume;
        int canQuickTimesByChallengeTimes;
        if (tableData.quick_clear_times_per_day != 0)
        {
            canQuickTimesByChallengeTimes = tableData.quick_clear_times_per_day - GameData.GetInstance().GetAlreadyQuickVictoryTimes(levelId);
        }
        else
        {
            canQuickTimesByChallengeTimes = 999;
        }
        int canQuickTimesByCondition = canQuickTimesByNowEnergy >= canQuickTimesByHavedQuick ? canQuickTimesByHavedQuick : canQuickTimesByNowEnergy;
        canQuickTimesByCondition = canQuickTimesByCondition >= canQuickTimesByChallengeTimes ? canQuickTimesByChallengeTimes : canQuickTimesByCondition;


        // Hard levels replace the combined limit with the daily clear limit minus today's clears,
        // so energy and prop stock are not counted for them.
        if (tableData.hard_mark == 1)    //是困难模式关卡按照通关次数进行判断
        {
            int totalTimes = tableData.clear_times_per_day;
            int alreadyPass = 0;
            if (GameData.GetInstance().Player.playerFight.levelsHistory.ContainsKey(levelId))
            {
                // Clears count only when the record was updated on the same network day.
                if (TimeUtil.IsSameDayByNetwork(GameData.GetInstance().Player.playerFight.levelsHistory[levelId].updateTime))
                {
                    alreadyPass = GameData.GetInstance().Player.playerFight.levelsHistory[levelId].clearNum;
                }
            }
            canQuickTimesByCondition = totalTimes - alreadyPass;
        }
        

        // The result is capped at 10 sweeps.
        canQuickTimesByCondition = canQuickTimesByCondition >= 10 ? 10 : canQuickTimesByCondition ;
        Debug.LogError("最终能扫荡最大次数：" + canQuickTimesByCondition);
		return canQuickTimesByCondition;
    }

    public void SendQuickClearRequest(int levelID, int times)
    {
        #region 判断可以通关 向服务器发送指令

        // 判断背包是否已满
        if (GameData.GetInstance().IsCharacterGridNumLacking())
        {
            LegendRoot.GetInstance().PopPurchaseGrid(LogicLackGrid.GridType.Character);
            return;
        }

        if (GameData.GetInstance().IsItemGridNumLacking())
        {
            LegendRoot.GetInstance().PopPurchaseGrid(LogicLackGrid.GridType.Item);
            return;
        }

        if (!GameData.GetInstance().IsEnergyEnoughToEnterLevel(levelID, times))
        {
            LegendRoot.GetInstance().PopPurchaseEnergy();
            return;
        }


        PBattleFormation tempBattleFormation = null;
        for (int i = 0; i < GameData.GetInstance().Player.playerFight.battleFormation.Count; i++)
        {
            if (GameData.GetInstance().Player.playerFight.battleFormation[i].id == GameData.GetInstance().Player.playerFight.lastBattleFormationId)
            {
                tempBattleFormation = GameData.GetInstance().Player.playerFight.battleFormation[i];
            }
        }
        if (tempBattleFormation == null)
        {
            LegendRoot.GetInstance().PopConfirmDialog(LocalizationManager.GetInstance().GetString("${UI_WARNING_35}"));
            return;
        }

        // The sweep state is set before the request is sent, so OnBattleResult counts pushes
        // against this request's times; the level-up UI stays off until all the results are in.
        GameData.GetInstance().ignoreLevelUpUI = true;
        m_SweepInfoList.Clear();
        m_SweepTimes = times;
        m_SweepLevelID = levelID;

        NetworkManager.GetHandler().SendRequest(new QuickClearRequest(levelID, times, tempBattleFormation));
        #endregion

    }


    public void SetCameraToRegion(int index)
    {
		if(index >=0)
		{
			// Moves the camera to the region's preset x position, then behaves as if the region
			// had been tapped.
			m_MouseCameraScript.SetCameraPosition(ConstantData.chapterX[index]);
			ClickRegion(index);
		}
    }

    #region 充值信息返回
    private void OnMsg_GetIapGifsInfo(LResponse response)
    {
        // The IAP gift info push only refreshes the special shop button on the HUD.
        this.UIScript.RefreshSpecialShop();
    }
    #endregion
}
