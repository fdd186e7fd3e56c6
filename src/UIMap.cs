/*
 * Drives a chapter map screen: a scrolling list of stages for the chosen chapter, a slide-in
 * detail panel for the clicked stage, a sweep dialog and a list of stored battle replays. Start
 * sets up a pool of ten stage items, wires the close and replay buttons, builds the replay list
 * and then asks the controller to open a region. ShowDetailLevels reads the chapter's ten-slot
 * block of mController.allSmallLevelID and starts a coroutine that waits out any running hide
 * animation, fills and sizes the list, waits for icons to finish building and then sets lock state
 * and click handlers. Clicking an unlocked stage fills the detail panel and rebinds the battle and
 * sweep buttons to that stage. HideDetailLevels slides the items away and clears them when the
 * last tween ends; the isDetailLevelAnimation flag keeps a new show from starting before that.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using Libra;
using Libra.Unity;
using Libra.Unity.UI;
using g.txt;
using g.save;
using System;
using System.Collections.Generic;
using legend.battle.logic;
using com.tellaren.legend.net.protocol;
using DG.Tweening;

public class UIMap : BaseUGUI
{
    /// <summary>
    /// Static switch; while true, OnDetailLevelsSwitch returns without hiding the stage list.
    /// </summary>
    public static bool TutorialBlock=false;
    // level panel
    public Button detailLevelBattleBtn;
    public Button detailLevelSweepBtn;
    public GameObject detailLevelPanel;
    public Text detailLevelSerialText;
    public Text detailLevelNameText;
    public Text detailLevelGoldText;
    public Text detailLevelExpText;
    public Text recommendBattlePointText;
    public Text needEnergyTxt;
    public Libra.Unity.UI.ComIcon[] dropList;
    /// <summary>
    /// Reused buffer for the clicked stage's four drop ids; it is cleared and refilled on every
    /// click and read by index alongside dropList.
    /// </summary>
    List<int> itemList = new List<int>();

    public UIMapController mController;

    public Text chapterPanelSerialText;
    public Text chapterPanelNameText;


    public GameObject detailLevelListPanelCloseBtn;
    public GameObject detailLevelPanelCloseBtn;
    public GameObject[] regionBtn;
    public GameObject[] dailyItems;
    public GameObject[] propItems;
    public GameObject[] activityItems;
    public List<GameObject> activePropItems;

    private bool dailyClicked;
    private bool propClicked;
    private bool activityClicked;

    public GameObject[] difficultyBtn=new GameObject[3];
    public GameObject itemInfoTemplate;

    /// <summary>
    /// Ten pooled stage items, created once and reused for every chapter; item i shows slot i of
    /// the chapter's block in allSmallLevelID.
    /// </summary>
    private GameObject[] DetailLevels;

    private GameObject normalLevelsTemplate;
    private GameObject normalDetailTeLevelsTemplate;
    private GameObject bossDetailLevelsTemplate;

    public GameObject levelList;
    public GameObject levelListParent;

    /// <summary>
    /// True while a stage list is shown: set when the open coroutine starts filling items, cleared
    /// at the start of HideDetailLevels.
    /// </summary>
    public bool IsDetailLevelExist=false;
    /// <summary>
    /// True from the start of HideDetailLevels until the last item's tween completes;
    /// PlayOpenDetailLevelsAnimation waits on it so a new list is not filled while the old items
    /// are still sliding out.
    /// </summary>
    public bool isDetailLevelAnimation=false;

    private int lastClearLevelIndex = 0;

    /// <summary>
    /// Set while the sweep dialog is open and cleared by that dialog's onObjDestroy callback.
    /// </summary>
    private bool isShieldClick = false;

    /// <summary>
    /// Holds the one tooltip made by SetItemInfo so RemoveItemInfo can destroy it.
    /// </summary>
    private GameObject itemInfoObj;

    public GameObject repListFrame;
    public GameObject repBtn;

    public GameObject repObjTemplate;

    private List<GameObject> repList=new List<GameObject>();

    private float scaleValue;

    private int iiii=0;

	private float highlightingEffectDelta= 0.02f;
	private float minY = 448f;

    public GameObject winConditionText;
    public GameObject missionInfoText;
    public ComLevelMissionItem[] missionItems;
    public Image chosenImg;
    public GameObject btnESC;

    public UIChapterMap uiChapterMap;
    /// <summary>
    /// Must be called before Start runs, since Start and most handlers read mController.
    /// </summary>
    public void SetController(UIMapController controller)
    {
        mController = controller;
    }
    void Start()
    {
        float ratioWidthY = (float)Screen.width / transform.root.GetComponent<CanvasScaler>().referenceResolution.x;
        float ratioHeight = (float)Screen.height / transform.root.GetComponent<CanvasScaler>().referenceResolution.y;
        // Keeps the smaller of the two screen-to-reference ratios, e.g. 2400x1080 against 1280x720
        // gives 1.875 and 1.5, so 1.5.
        scaleValue = ratioWidthY >= ratioHeight ? ratioHeight : ratioWidthY;
        isShieldClick = false;

		// Loaded before InitDetailLEvels, which clones it; OnDestroy unloads it.
		normalLevelsTemplate = Libra.Unity.ResourcesLoad.LoadAsset("UI/Map/NormalLevelItem2");
 
        dailyClicked = false;
        propClicked = false;
        activityClicked = false;

        IsDetailLevelExist = false;
        isDetailLevelAnimation = false;

        AddBtnsEvents();
        InitDetailLEvels();
        SetRepObjs();
        // Arriving from elsewhere opens a region automatically; arriving from the main city moves
        // the camera to the region index the controller was given.
        if (mController.isFromMainCity == false)
        {
            mController.AutoOpenRegion();
        }
        else
        {
            mController.SetCameraToRegion(mController.needOpenIndexFromCity);
        }

    }

    private void InitDetailLEvels()
    {
		int count = 0;
		// Counts the first chapter's non-empty ID slots (indices 0-9). One stage object is made
		// for each of the 10 slots, so ShowDetailLevels can fill any chapter. Objects past the
		// first chapter's count start hidden.
		for (int i = 0; i < 10; i++) {
			if (mController.allSmallLevelID [0 + i] != 0) {
				count++;
			}
		}
        DetailLevels = new GameObject[10];
        for (int i = 0; i < 10; i++)
        {

				DetailLevels [i] = ResourcesLoad.CloneAsset(normalLevelsTemplate);

            DetailLevels[i].name = "DetailLevel" + i;

            // Assigning parent directly keeps the clone's world position rather than resetting its
            // local one.
            DetailLevels[i].transform.parent = levelListParent.transform;
            if (i >= count)
            {
                DetailLevels[i].SetActive(false);
            }
        }
    }


    /// <summary>
    /// Each frame, once the Animator on the cloud object's third child has played its current
    /// layer-0 state through (normalizedTime reaches 1), the cloud is hidden.
    /// </summary>
    void Update()
    {
        if (mController.cloudObj != null)
        {
            if (mController.cloudObj.transform.GetChild(2).GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime >= 1)
            {
                mController.cloudObj.SetActive(false);
            }
        }
        if (isShieldClick)
        {
            return;
        }

    }

    /// <summary>
    /// Waits one frame after setting the flags, then slides every item to local x 1000 over 0.2 s.
    /// Each tween is tagged with the item's id so a later call can rewind a still-running tween
    /// before starting a new one.
    /// </summary>
    public IEnumerator HideDetailLevels()
    {
        isDetailLevelAnimation = true;
        IsDetailLevelExist = false;
        yield return 0;
        mController.HideOutLine();
        for (int i = 0; i < DetailLevels.Length; i++)
        {

            DOTween.Rewind("DetailLevels" + i, true);
            if (i != DetailLevels.Length - 1)
            {
                DetailLevels[i].transform.DOLocalMoveX(1000, 0.2f).SetId("DetailLevels" + i).SetEase(Ease.InExpo);
            }
            else
            {
				// All tweens start in the same frame with the same duration, so only the last item
				// carries the completion callback that clears the items, hides the list, slides
				// out an open detail panel and releases the animation flag.
				DetailLevels[i].transform.DOLocalMoveX(1000, 0.2f).SetId("DetailLevels" + i).SetEase(Ease.InExpo).OnComplete(delegate() {
					TryClearDetails();
					levelList.SetActive(false);
					if (detailLevelPanel.activeSelf)
					{
						StartCoroutine(HideDetailLevelPanel());
					}

					isDetailLevelAnimation = false;
				});
            }
        }
    }

    public void HideSweepFrame()
    {

    }

    /// <summary>
    /// Shows the label if it is hidden and points it at the given building.
    /// </summary>
    private void SetBuilding(WorldToScreenScript label, Transform building)
    {
        if (label.gameObject.activeSelf == false)
        {
            label.gameObject.SetActive(true);
        }

        label.target = building;

    }

	void OnDestroy()
	{
		ResourcesLoad.UnloadAsset(normalLevelsTemplate);
	}
    #region Player Pre-Behaviour
    /// <summary>
    /// The region index is passed straight to the controller.
    /// </summary>
    public void OnHandleRegion(int regionId)
    {
        mController.ClickRegion(regionId);
    }
    public void SetOneRegionBtnaEnable(int index)
    {
        mController.SetSpecialEffectActive(index);
    }
    public void SetOneRegionBtnaDisable(int index)
    {
        mController.SetSpecialEffectInactive(index);
    }
    public void OnHandleBtnEsc()
    {
        mController.ClickEsc();
    }

    /// <summary>
    /// The region index is the button's position in regionBtn.
    /// </summary>
    private void RegionBtnClickEvent(GameObject btn)
    {
        for (int i = 0; i < regionBtn.Length; i++)
        {
            if (btn == regionBtn[i])
            {
				
                mController.ClickRegion(i);
            }
        }
    }

    #endregion

    /// <summary>
    /// index is the zero-based chapter: the chapter table is read with index + 1 and the IDs come
    /// from slots index * 10 to index * 10 + 9, e.g. index 2 reads table 3 and slots 20 to 29. len
    /// counts every non-zero slot and the coroutine fills items 0 to len - 1, so a block's IDs are
    /// expected at its start with zeros after them.
    /// </summary>
    public void ShowDetailLevels(int regionId, int index, int difficulty)
    {
        g.txt.TXTFactory.TXTchapter mChapterTxt = ChapterReader.GetInstance().GetTable(index + 1);
        chapterPanelSerialText.text = LocalizationManager.GetInstance().GetString("${MAIN_STAGE_NAME_" + (regionId+1) + "}");
        chapterPanelNameText.text = LocalizationManager.GetInstance().GetString(mChapterTxt.name);
		int len = 0;
        for (int i = 0; i < 10; i++)
        {
            if (mController.allSmallLevelID[index * 10 + i] != 0)
            {
                len++;
            }
        }
        StartCoroutine(PlayOpenDetailLevelsAnimation(len, regionId, index, difficulty));
    }

    private IEnumerator PlayOpenDetailLevelsAnimation(int len, int regionID, int regionIndex, int levelDiffcuty)
    {
        // Blocks here until a running HideDetailLevels has finished, so its completion callback
        // cannot deactivate the items filled below.
        while (isDetailLevelAnimation)
        {
            yield return 0;
        }
		int index=regionIndex;
		int difficulty=levelDiffcuty;
        IsDetailLevelExist = true;
        levelList.SetActive(true);
        int activeLevelNum=0;
        for (int i = 0; i < len; i++)
        {
            DetailLevels[i].SetActive(true);
            DetailLevels[i].GetComponent<ComDetailLevel>().SetData(i, index + 1, mController.allSmallLevelID[index * 10 + i], difficulty);

            int lvID=mController.allSmallLevelID[index * 10 + i];
            int preID= LevelReader.GetInstance().GetTable(lvID).pre_id;

            // The first item is always visible; any later item shows only if element 3 of its
            // prerequisite's pass array is set. activeLevelNum counts the visible ones for sizing.
            if (!GameData.GetInstance().isLevelPass(preID)[3]&&i!=0)
            {
                DetailLevels[i].SetActive(false);
            }else
            {
                activeLevelNum++;
                DetailLevels[i].SetActive(true);
            }
            DetailLevels[i].GetComponent<ComDetailLevel>().setItemInfo = new ComDetailLevel.SetItemInfo(SetItemInfo);
            DetailLevels[i].GetComponent<ComDetailLevel>().removeItemInfo = new ComDetailLevel.RemoveItemInfo(RemoveItemInfo);

            DetailLevels[i].transform.localScale = Vector3.one;
        }

        GridLayoutGroup gridLG = levelListParent.GetComponent<GridLayoutGroup>();
        // Content height is the grid height of the visible items, but never less than minY. With
        // top padding 20, cell height 100 and spacing 10, five visible items give 20 + 110 * 5 =
        // 570, while three give 350, so 448 is used.
        float newY = Math.Max(minY, gridLG.padding.top + (gridLG.cellSize.y + gridLG.spacing.y) * activeLevelNum);
        (levelListParent.transform as RectTransform).sizeDelta = new Vector2((levelListParent.transform as RectTransform).sizeDelta.x, newY);
        (levelListParent.transform as RectTransform).anchoredPosition = new Vector2((levelListParent.transform as RectTransform).anchoredPosition.x,
            ((levelListParent.GetComponentInParent<ScrollRect>().transform as RectTransform).sizeDelta.y - (levelListParent.transform as RectTransform).sizeDelta.y) / 2f);

        // ComIcon.IsBuildIconFinish is a static flag; buttons are wired only after it turns true.
        while (!Libra.Unity.UI.ComIcon.IsBuildIconFinish)
        {
            yield return 0;
        }
        SetDetailBtnEvents(len, index, difficulty);
    }
    /// <summary>
    /// Called by a stage item through its delegate; places a tooltip 200 units above the given
    /// parent showing the item's name, rarity and description.
    /// </summary>
    private void SetItemInfo(Transform parentTF, int itemId)
    {
        itemInfoObj = GameObject.Instantiate(itemInfoTemplate);
        itemInfoObj.transform.SetParent(parentTF);
        (itemInfoObj.transform as RectTransform).anchoredPosition = new Vector2(0, 200);
        BaseTxtItemData itemdata = BaseTxtItemData.Create(itemId, 1, false);
        itemInfoObj.GetComponentInChildren<Text>().text = string.Empty + itemdata.name + "  " + itemdata.rare + "\n"+ itemdata.desc + "\n";
        itemInfoObj.SetActive(true);
    }
    private void RemoveItemInfo()
    {
        Destroy(itemInfoObj);
        itemInfoObj = null;
    }
    /// <summary>
    /// Stage ID 1 is always unlocked without a prerequisite check. Every other stage is locked
    /// unless element 3 of its prerequisite's pass array is set. Unlocked stages get stars, a new
    /// badge while their own element 3 is unset, and a click handler.
    /// </summary>
    private void SetDetailBtnEvents(int len, int index, int difficulty)
    {
        for (int i = 0; i < len; i++)
        {
            int lvID=mController.allSmallLevelID[index * 10 + i];
            int preID = LevelReader.GetInstance().GetTable(lvID).pre_id;
            
            if (lvID == 1) 
            {
                AddDetailLevelsBtnEvents(index, i, difficulty);
                DetailLevels[i].GetComponent<ComDetailLevel>().SetUnlock();
                bool[] HadClearLevelStars = GameData.GetInstance().isLevelPass(mController.allSmallLevelID[index * 10 + i]);
                DetailLevels[i].GetComponent<ComDetailLevel>().SetStars(HadClearLevelStars);
                //判断是否需要提示新副本  
                if (!GameData.GetInstance().isLevelPass(mController.allSmallLevelID[index * 10 + i])[3])
                {
                    DetailLevels[i].GetComponent<ComDetailLevel>().SetNew();         
                }
                continue;
            }
            if (!GameData.GetInstance().isLevelPass(preID)[3])
            {
                DetailLevels[i].GetComponent<ComDetailLevel>().SetLock();
                continue;
            }
            else
            {
                DetailLevels[i].GetComponent<ComDetailLevel>().SetUnlock();
                bool[] HadClearLevelStars = GameData.GetInstance().isLevelPass(mController.allSmallLevelID[index * 10 +i]);
                DetailLevels[i].GetComponent<ComDetailLevel>().SetStars(HadClearLevelStars);
                //判断是否需要提示新副本                  
                if (!GameData.GetInstance().isLevelPass(mController.allSmallLevelID[index * 10 +i])[3])
                   {
                       DetailLevels[i].GetComponent<ComDetailLevel>().SetNew();         
                   }
                AddDetailLevelsBtnEvents(index, i, difficulty);
            }

        }
        lastClearLevelIndex = mController.needAutoShowLevel;
        levelList.SetActive(true);

    }

    /// <summary>
    /// Listeners are removed first so reopening a chapter does not stack handlers. Because index
    /// and i are parameters here, each delegate keeps the values of its own item.
    /// </summary>
    private void AddDetailLevelsBtnEvents(int index, int i, int difficulty)
    {
        DetailLevels[i].GetComponent<Button>().onClick.RemoveAllListeners();
        DetailLevels[i].GetComponent<Button>().onClick.AddListener(delegate()
        {
            if(DetailLevels[i].GetComponent<ComDetailLevel>().isLock == true){
                return;
            }
            mController.nowLevelID = mController.allSmallLevelID[index * 10 + i];
            g.txt.TXTFactory.TXTlevel mTxtlevel = LevelReader.GetInstance().GetTable(mController.nowLevelID);
            // Shows chapter and stage number from one, e.g. index 2 and i 3 give "3-4".
            detailLevelSerialText.text = ((index + 1) + "-" + (i + 1));     
            detailLevelNameText.text = LocalizationManager.GetInstance().GetString(mTxtlevel.name);
            detailLevelExpText.text = mTxtlevel.exp.ToString();
            detailLevelGoldText.text = mTxtlevel.money.ToString();
            needEnergyTxt.text = mTxtlevel.cost.ToString();
            recommendBattlePointText.text = mTxtlevel.difficulty.ToString();
            chosenImg.gameObject.SetActive(true);
            // The selection marker is moved under the clicked item at a fixed offset.
            chosenImg.transform.SetParent(DetailLevels[i].transform);
            chosenImg.GetComponent<RectTransform>().anchoredPosition = new Vector2(-1, 2);
            chosenImg.transform.localScale = Vector3.one;
            // If the panel is already open it slides out before sliding back in.
            StartCoroutine(ShowDetailLevelPanel());
            // Elements 0 to 2 of the stage's pass array drive the three mission items, so
            // missionItems needs at least three entries.
            for (int j = 0; j < 3; j++)
            {            
                missionItems[j].levelID = mController.nowLevelID;
                missionItems[j].missionID = j;
                missionItems[j].Refresh();
                missionItems[j].SetData(GameData.GetInstance().isLevelPass(missionItems[j].levelID)[j]);           
            }
            if (dropList != null)
            {
                itemList.Clear();
                itemList.Add(mTxtlevel.drop_icon1);
                itemList.Add(mTxtlevel.drop_icon2);
                itemList.Add(mTxtlevel.drop_icon3);
                itemList.Add(mTxtlevel.drop_icon4);
                for (int j = 0; j < dropList.Length; j++)
                {
                    if (dropList[j] != null)
                    {
                        // A zero id hides that drop slot.
                        if (itemList[j] != 0)//显示数据中的掉落奖励
                        {
                          
                            // Ids below 3000 are shown as level-1 character icons with long touch
                            // turned off; all others become item icons.
                            if(itemList[j] < 3000)//如果是角色
                            {
                                PCharacter pCharacter = new PCharacter();
                                pCharacter.characterId = itemList[j];
                                pCharacter.lv = 1;
                                LegendCharIcon icon = LegendCharIcon.Create(new CharacterData(pCharacter, CharacterOwnership.Self)) as LegendCharIcon;
                                icon.enableLongTouchForDetail = false;
                                dropList[j].SetupIcon(icon);      
                            }
                            else
                            {
                                LegendItemIcon icon = LegendItemIcon.Create(BaseTxtItemData.Create(itemList[j],1,false)) as LegendItemIcon;
                              
                                dropList[j].SetupIcon(icon);
                                if (itemList[j] < 3000)
                                {
                                    icon.enableLongTouchForDetail = false;
                                }
                            }
                            dropList[j].gameObject.SetActive(true);
                        }
                        else
                        {
                            dropList[j].gameObject.SetActive(false);
                        }
                      
                    }
                }
            }
            detailLevelBattleBtn.onClick.RemoveAllListeners();
            detailLevelBattleBtn.onClick.AddListener(delegate()
            {
                mController.nowLevelID = mController.allSmallLevelID[index * 10 + i];
                // Saves the slot position within allSmallLevelID, not the stage ID, e.g. 23 for
                // chapter index 2, item 3.
                SaveDataByKeyValue.SetStringWithPid("LatestLevelID", (index * 10 + i).ToString());
                mController.GotoSixMan();
                uiChapterMap.m_BtnEsc.gameObject.SetActive(true);
            });
            detailLevelSweepBtn.onClick.RemoveAllListeners();
            detailLevelSweepBtn.onClick.AddListener(delegate ()
            {
                mController.nowLevelID = mController.allSmallLevelID[index * 10 + i];
                SetRegionCouldMove(false);
                bool[] HadClearLevelStars = GameData.GetInstance().isLevelPass(mController.allSmallLevelID[index * 10 + i]);
                SaveDataByKeyValue.SetStringWithPid("LatestLevelID", (index * 10 +i).ToString());
                ShowSweep(i, mController.nowLevelID);
            });

        });
    }

    /// <summary>
    /// Opens the sweep dialog capped at the controller's maximum sweep count and blocks clicks
    /// until the dialog is destroyed.
    /// </summary>
    private void ShowSweep(int i, int levelID)
    {
        int maxSweepTimes = mController.GetMaxSweepTimes(levelID);
        LogicReadyToSweep sweep = new LogicReadyToSweep(maxSweepTimes, levelID,1);
        sweep.onSweep = delegate (int times)
        {
            g.txt.TXTFactory.TXTlevel txtLevel = legend.battle.logic.LevelReader.GetInstance().GetTable(levelID, 1);

            int cost = txtLevel.cost;
            // Integer division gives how many runs current energy pays for, e.g. 5 energy at cost
            // 6 gives 0, which shows the warning.
            int energy = EnergyManager.GetEnergy()/cost;
            if (energy<=0)
            {
                LegendRoot.GetInstance().PopConfirmDialog(LocalizationManager.GetInstance().GetString("${UI_WARNING_7}"));             
                return;
            }
            if (times == 0)
            {
                LegendRoot.GetInstance().PopConfirmDialog(LocalizationManager.GetInstance().GetString("${91}"));

                return;
            }
            else
            {
                mController.SendQuickClearRequest(levelID, times);
            }
        };
        // Lets the dialog ask for a fresh maximum after a sweep.
        sweep.OnRefreshSweepUI = delegate (int levelId)
        {
            return mController.GetMaxSweepTimes(levelId);
        };
        LegendRoot.GetInstance().ActiveObj(sweep);
        isShieldClick = true;
        sweep.onObjDestroy = delegate () {
            isShieldClick = false;
        };
    }

    private void RegionBtnDownEvent(GameObject btn)
    {

    }

    public void SetRegionCouldMove(bool isCould)
    {

    }

 
    public void AddDifficultyBtn(int i)
    {
    }


    private void DifficultyBtnEvent(GameObject btn)
    {
        for (int i = 0; i < 3; i++)
        {
        }
    }

    #region AddBtnsEvents

    /// <summary>
    /// Called once from Start.
    /// </summary>
    public void AddBtnsEvents()
    {
		AddBtnDelegateEvent(detailLevelListPanelCloseBtn, OnDetailLevelListPanelCloseBtn);
		AddBtnDelegateEvent(detailLevelPanelCloseBtn, OnDetailLevelPanelCloseBtn);
		AddBtnDelegateEvent(repBtn, OnRepBtn);
    }

    public void OnBuyEnergyBtn(GameObject btn)
    {
        mController.OpenEnergyShop();
    }

    /// <summary>
    /// The request index is the button's position in dailyItems; the loop stops at the first match.
    /// </summary>
    public void OnDailyItems(GameObject btn)
    {
        for (int i = 0; i < dailyItems.Length; i++)
        {
            if (dailyItems[i] == btn)
            {
                mController.SendDailyRequest(i);
                break;
            }
        }
    }

    public void OnPropItems(GameObject btn)
    {
        for (int i = 0; i < propItems.Length; i++)
        {
            if (propItems[i] == btn)
            {
                mController.SendPropRequest(i);
                break;
            }
        }
    }

    /// <summary>
    /// propItems[i] maps to needShowPropTable[i]; unlocking goes through the controller only if the
    /// player has that entry's cond_prop equipment, otherwise a dialog opens whose button cancels
    /// it.
    /// </summary>
    public void OnUnlockPropItem(GameObject btn)
    {
        for (int i = 0; i < propItems.Length; i++)
        {
            if (btn == propItems[i])
            {
                if (GameData.GetInstance().IsExistOneEquipment(mController.needShowPropTable[i].cond_prop))
                {
                    mController.UnlockPropItem(mController.needShowPropTable[i].id);
                }
                else
                {
                    LegendRoot.GetInstance().PopConfirmDialog("木有这个道具了", OnNoPropClick);
                }
                break;
            }
        }
    }

    private void OnNoPropClick(AlertDialog alertDialog, byte whichButton, int dialogId)
    {
        alertDialog.Cancel();
    }

    /// <summary>
    /// For each table entry whose id matches, the lock image is hidden and the click handler
    /// switches from unlocking to requesting. The item and its remaining time are appended together
    /// so activePropItems and activePropTableSurplusTime stay index-aligned.
    /// </summary>
    public void UnlockPropItem(int levelID, long time)
    {
        for (int i = 0; i < mController.needShowPropTable.Count; i++)
        {
            if (mController.needShowPropTable[i].id == levelID)
            {
                propItems[i].transform.Find("LockImage").gameObject.SetActive(false);
                RemoveBtnDelegateEvent(propItems[i], OnUnlockPropItem);
                AddBtnDelegateEvent(propItems[i], OnPropItems);
                activePropItems.Add(propItems[i]);
                mController.activePropTableSurplusTime.Add(time);
            }
        }
    }

    /// <summary>
    /// Toggles the activity list. The first click creates one item per table entry under the object
    /// found by its scene path, stacked 40 units apart downward (i 0 at -40, i 2 at -120); the next
    /// click destroys them.
    /// </summary>
    public void OnActivityListBtn(GameObject btn)
    {
        if (!activityClicked)
        {
            mController.ShowActivityLevelItems();
            activityItems = new GameObject[mController.needShowActivityTable.Count];
            for (int i = 0; i < mController.needShowActivityTable.Count; i++)
            {
                GameObject item = Util3D.CreatePrefabGameObject("UI/Map/ActivityLevelItem", string.Empty);
                item.transform.parent = GameObject.Find("UIMap(Clone)/ActivityList").transform;
                item.transform.Find("Text").GetComponent<Text>().text = "活动副本" + mController.needShowActivityTable[i].id;
                activityItems[i] = item;
                activityItems[i].transform.localPosition = new Vector3(0, -40 * (i + 1));
                AddBtnDelegateEvent(activityItems[i], OnActivityItems);
            }
            activityClicked = true;
        }
        else
        {
            activityClicked = false;
            for (int i = 0; i < activityItems.Length; i++)
            {
                Destroy(activityItems[i]);
            }
        }
    }

    private void OnActivityItems(GameObject btn)
    {
        for (int i = 0; i < activityItems.Length; i++)
        {
            if (activityItems[i] == btn)
            {
                mController.SendActivityRequest(i);
                break;
            }
        }
    }

    /// <summary>
    /// Puts every item at the x the hide tween ends at and deactivates it; the null checks let it
    /// run before the pool exists.
    /// </summary>
    public void TryClearDetails()
    {
        lastClearLevelIndex = 0;
        if (DetailLevels != null)
        {
            for (int i = 0; i < DetailLevels.Length; i++)
            {
                if (DetailLevels[i] != null)
                {
                    DetailLevels[i].transform.localPosition = new Vector2(1000, DetailLevels[i].transform.localPosition.y);
                    DetailLevels[i].SetActive(false);
                }
            }
        }
    }

	private void OnTestBtn(GameObject obj)
	{
	}

	/// <summary>
	/// Hides the selection marker and slides the detail panel out.
	/// </summary>
	private void OnDetailLevelPanelCloseBtn(GameObject obj)
	{
        chosenImg.gameObject.SetActive(false);
		StartCoroutine (HideDetailLevelPanel ());
	}

	/// <summary>
	/// Resets the chapter map button sprite, hides the stage list and shows the Esc button again.
	/// </summary>
	private void OnDetailLevelListPanelCloseBtn(GameObject obj)
	{
        uiChapterMap.SetButtonSpriteNormal();
        OnDetailLevelsSwitch();
        uiChapterMap.m_BtnEsc.gameObject.SetActive(true);
    }
    private void OnRepBtn(GameObject obj)
    {
        if(repListFrame==null)
        {
            return;
        }
        if(repListFrame.activeSelf)
        {
            repListFrame.SetActive(false);
        }else
        {
            repListFrame.SetActive(true);
        }
    }
	#endregion

	/// <summary>
	/// Does nothing when no list is shown or a tutorial blocks it.
	/// </summary>
	private void OnDetailLevelsSwitch()
	{
		if (!IsDetailLevelExist || TutorialBlock) {
			return;
		}
		StartCoroutine (HideDetailLevels ());
	}

    /// <summary>
    /// Walks replay slots backward from the current replay index, wrapping modulo localRepNum. With
    /// 5 slots and index 2 it visits 1, 0, 4, 3, 2, stopping at the first empty slot or when it is
    /// back at the start. Buttons are labelled rep1, rep2 and so on, newest first.
    /// </summary>
    private void SetRepObjs()
    {
        if (repListFrame == null)
        {
            return;
        }
        int index = BattleReconnecter.GetRepIndex();
		int num = 0;
        do
        {
			num++;
            index = (index - 1 + ConstantData.localRepNum) % ConstantData.localRepNum;
            if (BattleReconnecter.ContainBattleRep(index) == false)
            {
                break;
            }
            GameObject obj = GameObject.Instantiate(repObjTemplate);
            obj.GetComponentInChildren<Text>().text = "rep" + num;
            obj.transform.parent = repListFrame.transform;
            obj.transform.localScale = Vector3.one;
            AddBtnDelegateEvent(obj, OnRepObj);
            repList.Add(obj);
        } while (index!=BattleReconnecter.GetRepIndex());

    }
    private void OnRepObj(GameObject obj)
    {
        for(int i = 0; i < repList.Count; i++)
        {
            if(obj==repList[i])
            {
                // Maps button i back to the slot SetRepObjs visited, using 5 as the slot count:
                // index 2 with i 0 gives slot 1, with i 2 gives slot 4.
                int index = (BattleReconnecter.GetRepIndex() - 1 - i+5) % 5;
                BattleOriginalInfo.GetInstance().IsRep = true;
                BattleOriginalInfo.GetInstance().repIndex = index;
                BattleReconnecter.SetDataToBattleOriginalInfo(index);
                LegendRoot.GetInstance().GotoBattle();
            }
        }
    }

    /// <summary>
    /// Slides the panel to 840.5 plus half the root width (1480.5 for a root 1280 wide), waits the
    /// same 0.3 s, then deactivates it.
    /// </summary>
    IEnumerator HideDetailLevelPanel()
    {
		detailLevelPanel.transform.DOLocalMoveX(840.5f + transform.root.GetComponent<RectTransform>().sizeDelta.x / 2, 0.3f).SetEase(Ease.InOutCubic);
        yield return new WaitForSeconds(0.3f);
        detailLevelPanel.SetActive(false);
    }

    /// <summary>
    /// The shown position is 600 units left of the hidden one (880.5 for a root 1280 wide); an open
    /// panel finishes hiding first.
    /// </summary>
    IEnumerator ShowDetailLevelPanel()
    {
        if (detailLevelPanel.activeSelf)
        {
            yield return StartCoroutine(HideDetailLevelPanel());
        }
        detailLevelPanel.SetActive(true);
		detailLevelPanel.transform.DOLocalMoveX(240.5f+transform.root.GetComponent<RectTransform>().sizeDelta.x / 2, 0.3f).SetEase(Ease.InOutCubic);
		yield return new WaitForSeconds(0.3f);

    }
}
