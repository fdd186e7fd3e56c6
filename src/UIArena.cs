/*
 * Drives the arena screen: a main panel showing the player's rank, currencies, remaining attempts,
 * cooldown timer and up to four rival cards, and a formation view that shows the player's six
 * slots beside a chosen rival's six. UIArenaController holds the shared state (formation IDs,
 * leader index, arena data, cooldown) and makes the requests, while this view reads that state,
 * writes back battle point, attempt count and swapped IDs, and forwards taps to it. SetController
 * must run before Start's first Update and before SetInfo, since both dereference mController.
 * Picking a rival stores clickRivalIndex, which the rival formation and attack request later read.
 * Leader selection and drag-swapping share the isLeaderClicked flag.
 */
using UnityEngine;
using System.Collections.Generic;
using Libra;
using Libra.Unity.UI;
using UnityEngine.UI;
using g;
using g.formula;
using legend.battle.logic;
using static g.txt.TXTFactory;
using com.tellaren.legend.net.protocol;

public class UIArena : BaseUGUI
{
	[SerializeField] private Button formationBtn;
	[SerializeField] private Button escBtn;
	[SerializeField] private Button rankBtn;
	[SerializeField] private Button shopBtn;
	[SerializeField] private Button repBtn;
	[SerializeField] private Button ruleBtn;
	[SerializeField] private Button formationBackBtn;
	[SerializeField] private Button startBattleBtn;
	[SerializeField] private GameObject[] formationItem;
	[SerializeField] private Text currentRankTxt;
	[SerializeField] private Text fightPointTxt;
	[SerializeField] private Text goldTxt;
	[SerializeField] private Text pointTxt;
	[SerializeField] private Text arenaTimes;
	[SerializeField] private Button buyBtn;
	[SerializeField] private Button changeRival;
	[SerializeField] private GameObject rivalItemParent;
	[SerializeField] private ComIcon[] rivalAvaters;
	[SerializeField] private GameObject saveFormationBtn;
	[SerializeField] private GameObject leaderBtn;
	[SerializeField] private Text leaderBtnText;
	[SerializeField] private GameObject leaderFlag;
	[SerializeField] private GameObject enemyLeaderFlag;
	[SerializeField] private Text AneraCDMin;
	[SerializeField] private Text AneraCDSec;
	[SerializeField] private ComIcon m_ComAvatarIcon;
	[SerializeField] private Text playerName;
	[SerializeField] private GameObject formationUI;
	[SerializeField] private GameObject panelUI;
	[SerializeField] private ComIcon[] rivalFormationAvatersAvaters;
	[SerializeField] private Text selfNameText;
    [SerializeField] private Text rivalNameText;
	[SerializeField] private Text[] selfFormationBattlePointTxt;
	[SerializeField] private Text[] enemyFormationBattlePointTxt;
	[SerializeField] private GameObject[] addBtn;
	/// <summary>
	/// Shown while choosing a leader; tapping it leaves leader mode through HideMaskObj.
	/// </summary>
	[SerializeField] private GameObject maskObj;//遮罩隐藏部分UI.设置队长时用到

	/// <summary>
	/// Canvases of the player's slot icons; their overrideSorting is switched on during leader
	/// selection so the icons draw above maskObj.
	/// </summary>
	public Canvas[] selfCharIconCanvas;
	/// <summary>
	/// True while in leader-selection mode; while set, taps on slots pick a leader instead of
	/// editing, and every drag handler returns at once.
	/// </summary>
	bool isLeaderClicked = false;

	public UIArenaController mController;

	/// <summary>
	/// Saved by BeginDragNowArmyIcon and restored by EndDragNowArmyIcon, so a dragged icon returns
	/// to its slot's position, draw order and sorting order.
	/// </summary>
	private bool isModify = false;
	private int oldSiblingIndex;
	private int dragIndex;
	private Vector2 oldAnchorPostion;
	/// <summary>
	/// Screen pixels per reference-resolution unit, set in Start and used to turn pointer positions
	/// into canvas units while dragging.
	/// </summary>
	private float scaleValue;
	private int renderSort;

	private GameObject rivalPrefab;

	/// <summary>
	/// Four rival cards, created once on demand by SetArnemyEnemy and reused on later calls.
	/// </summary>
	private GameObject[] rivalItem = new GameObject[4];

	public delegate void NoParamFunc();

	public delegate void OneParamFunc(int i);

    public delegate void ExchangeChar(int i, int j);

	public delegate bool IsGridIsNull(int i);


	/// <summary>
	/// Callbacks assigned outside this class; each call site checks for null and skips the step
	/// when none is assigned.
	/// </summary>
	public NoParamFunc showLeaderSelectTips;

	public IsGridIsNull isGridIsNull;

	public OneParamFunc setLeader;

	public ExchangeChar onExchangeChar;

	/// <summary>
	/// Keeps AddEvents to the first SetInfo call, so later refreshes do not register the slot and
	/// button handlers again.
	/// </summary>
	bool isFirstSetInfo = true;

	/// <summary>
	/// Index of the rival card last tapped, -1 until one is picked; SetRivalFormation reads it for
	/// the rival's name and OnStartBattleBtn sends it plus one.
	/// </summary>
	int clickRivalIndex = -1;

	public void SetController(UIArenaController controller)
	{
		mController = controller;
	}

	void Start()
	{
		AddBtnDelegateEvent(maskObj, OnMaskObj);
		AddBtnDelegateEvent(ruleBtn.gameObject, OnHandleBtnRule);
		AddBtnDelegateEvent(formationBtn.gameObject, OnHandleBtnFormation);
		AddBtnDelegateEvent(escBtn.gameObject, OnHandleBtnEsc);
		AddBtnDelegateEvent(rankBtn.gameObject, OnHandleBtnRank);
		AddBtnDelegateEvent(shopBtn.gameObject, OnHandleShopBtn);
		AddBtnDelegateEvent(repBtn.gameObject, onHandleBtnRep);
		AddBtnDelegateEvent(startBattleBtn.gameObject, OnStartBattleBtn);
		AddBtnDelegateEvent(formationBackBtn.gameObject, OnFormationBackBtn);
		isLeaderClicked = false;
		isFirstSetInfo = true;
		isModify = false;

		// The scale is the smaller of the width and height ratios to the root CanvasScaler's
		// reference resolution. For a 2560x1080 screen and a 1280x720 reference, width gives 2.0
		// and height 1.5, so scaleValue is 1.5.
		float width = (float)Screen.width / this.transform.root.GetComponent<CanvasScaler>().referenceResolution.x;
		float Height = (float)Screen.height / this.transform.root.GetComponent<CanvasScaler>().referenceResolution.y;
		scaleValue = (width < Height ? width : Height);
	}

	void Update()
	{
		// Refreshes the controller's cooldown state each frame before reading it. Remaining
		// seconds split into minutes and seconds: 125 left gives "02:" and " 05". When no cooldown
		// runs, the timer's parent object is hidden.
		mController.SetIsBattleCD();
		if (mController.isBattleCD)
		{
			AneraCDMin.text = ((int)(mController.CDTime - mController.deltaTime) / 60).ToString("00") + ":";

			AneraCDSec.text = " " + ((int)(mController.CDTime - mController.deltaTime) % 60).ToString().PadLeft(2, '0');
		}
		else
		{
			AneraCDMin.text = "00：";

			AneraCDSec.text = "00";

			AneraCDMin.transform.parent.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Redraws header data, rival cards and the player's formation in that order, then registers
	/// slot and button handlers once.
	/// </summary>
	public void SetInfo()
	{
		RefreshUI();
		SetArnemyEnemy();
		SetFormation();
		if (isFirstSetInfo)
		{
			AddEvents();
			isFirstSetInfo = false;
		}
	}

	public void RefreshUI()
	{
		this.currentRankTxt.text = string.Empty + mController.arena.myRanking.ToString();
		this.goldTxt.text = string.Empty + GameData.GetInstance().Player.goldCoin.ToString();
		this.pointTxt.text = string.Empty + GameData.GetInstance().Player.arenaScore.ToString();
		// Shows the player's level and name after a localized prefix.
		this.playerName.text = LocalizationManager.GetInstance().GetString("${UI_CHA_26}") + GameData.GetInstance().Player.lv + "  " + GameData.GetInstance().Player.name;
		if (GameData.GetInstance().Player.playerFight != null)
		{
			// With fight data present, remaining attempts come from TicketsRecover; without it,
			// from the maximum-attempts formula. Either value is also stored in
			// mController.arenaBattleTimes.
			int times = TicketsRecover.GetArenaTimes();
            Debug.LogError("今天竞技场战斗过的次数:"+GameData.GetInstance().Player.playerFight.arenaFightCount + "竞技场已经购买的次数"+GameData.GetInstance().Player.playerFight.arenaBuyCount);
			this.arenaTimes.text = string.Empty + times.ToString();

			mController.arenaBattleTimes = times;
		}
		else
		{
			this.arenaTimes.text = string.Empty + GFormula.runFormula(ConstantData.Frm_ArenaMaxTimes);
			mController.arenaBattleTimes = (int)GFormula.runFormula(ConstantData.Frm_ArenaMaxTimes);
		}

		PCharacter pc = new PCharacter();
		pc.characterId = GameData.GetInstance().Player.portrait;
		Debug.Log(pc.characterId);
		// A portrait id of 0 is replaced by a fixed character id so the avatar icon has a
		// character to show.
		if (pc.characterId == 0)
			pc.characterId = 4;
		pc.lv = (short)GameData.GetInstance().Player.lv;
		CharacterData cd = new CharacterData(pc, CharacterOwnership.Self);

		LegendCharIcon icon = (LegendCharIcon)LegendCharIcon.Create(cd, true);
		icon.enableLongTouchForDetail = false;
		m_ComAvatarIcon.SetupIcon(icon);
	}

	public void AddEvents()
	{
		// Loops over the controller's formation length but indexes formationItem, so formationItem
		// needs at least that many entries. Each slot gets tap, begin-drag, drag and end-drag
		// handlers.
		for (int i = 0; i < mController.formationID.Length; i++)
		{
			AddBtnDelegateEvent(formationItem[i].gameObject, OnChangeFormation);
			AddBtnBeginDragDelegateEvent(formationItem[i].gameObject, BeginDragNowArmyIcon);
			AddBtnDragDelegateEvent(formationItem[i].gameObject, DragNowArmyIcon);
			AddBtnEndDragDelegateEvent(formationItem[i].gameObject, EndDragNowArmyIcon);
		}

		AddBtnDelegateEvent(saveFormationBtn, OnSaveAneraFormation);
		AddBtnDelegateEvent(changeRival.gameObject, OnChangeRival);
		AddBtnDelegateEvent(leaderBtn, OnLeaderBtn);
		AddBtnDelegateEvent(buyBtn.gameObject, OnBuyAnreraTimes);
	}

	//设置对手信息
	public void SetArnemyEnemy()
	{
		// The prefab object is created on each call, but cards are instantiated from it only for
		// slots still empty in rivalItem.
		GameObject rivalPrefab = Util3D.CreatePrefabGameObject("UI/Arena/ArenaRivalItem", string.Empty);
		for (int i = 0; i < rivalItem.Length; i++)
		{
			if (rivalItem[i] == null)
			{
				rivalItem[i] = GameObject.Instantiate(rivalPrefab);
				AddBtnDelegateEvent(rivalItem[i].gameObject, OnRival);
			}
		}

		// Places one card per arena enemy, so arenaEnemies must hold no more than the four cards.
		// Cards sit 166.7 units apart from x = -250, so card 3 lands at about 250. Enemies ranked
		// 3 or better also get the SetOvermatchUI treatment.
		for (int i = 0; i < mController.arena.arenaEnemies.Length; i++)
		{
			rivalItem[i].transform.parent = rivalItemParent.transform;
			rivalItem[i].transform.localScale = Vector3.one;
			rivalItem[i].transform.localPosition = new Vector3(-250 + 166.7f * i, -5, 0);
			rivalItem[i].GetComponent<ComArenaEnemyIcon>().SetPlayer(mController.arena.arenaEnemies[i]);
			if (mController.arena.arenaEnemies[i].ranking <= 3)
			{
				rivalItem[i].GetComponent<ComArenaEnemyIcon>().SetOvermatchUI(mController.arena.arenaEnemies[i].ranking);
			}
			PCharacter pc = new PCharacter();
			pc.characterId = mController.arena.arenaEnemies[i].portrait;
			Debug.Log(pc.characterId);
		}
	}

	/// <summary>
	/// Draws the six player slots from mController.formationID. Filled slots show the character,
	/// hide the add button and show that character's battle point from its equipment. Empty slots
	/// show a blank icon and an add button. Slots worth 1200, nothing and 800 give a total of 2000,
	/// stored in the controller and in BattleOriginalInfo.
	/// </summary>
	public void SetFormation()
	{
		selfNameText.text = LocalizationManager.GetInstance().GetString("${UI_CHA_27}") + GameData.GetInstance().Player.lv + "  " + GameData.GetInstance().Player.name;
		int maxIndex = -1;

		int formationBattlePoint = 0;
		for (int i = 0; i < 6; i++)
		{
			PCharacter pc = GameData.GetInstance().GetCharacterByID(mController.formationID[i]);
			if (pc != null)
			{
				Debug.Log(i + "不是null");
				CharacterData basePC = new CharacterData(pc, CharacterOwnership.Self);
				formationItem[i].GetComponentInChildren<ComIcon>().SetupIcon(LegendCharIcon.Create(basePC, false));
				addBtn[i].SetActive(false);
				selfFormationBattlePointTxt[i].transform.parent.gameObject.SetActive(true);
				int singleBattlePoint = BattlePointUtil.GetCharacterBattlePoint(basePC.PCharacter, GetPItemListByEquipmentDataList(GameData.GetInstance().GetEquipmentList(basePC.PCharacter)));
				formationBattlePoint += singleBattlePoint;
				selfFormationBattlePointTxt[i].text = string.Empty + singleBattlePoint;
				if (maxIndex == -1) { maxIndex = i; }
			}
			else
			{
				formationItem[i].GetComponentInChildren<ComIcon>().SetupIcon(new LegendCharGridIcon("icon_emptyblue", true));
				addBtn[i].SetActive(true);
				selfFormationBattlePointTxt[i].transform.parent.gameObject.SetActive(false);
			}
		}
		mController.battlePoint = formationBattlePoint;
		if (fightPointTxt != null)
			fightPointTxt.text = formationBattlePoint.ToString() + string.Empty;

		BattleOriginalInfo.GetInstance().arenaAttackFormationBattlePoint = formationBattlePoint;

		// The leader flag is moved onto the controller's leader slot on every redraw.
		SetLeaderFlag(formationItem[mController.leaderIndex].transform);
	}

	/// <summary>
	/// Lights the selection frame on each slot whose ID is non-zero. OnChangeFormation later reads
	/// that frame's active state to decide whether a tapped slot may become leader.
	/// </summary>
	public void SetLeaderSelectTipsActive(int[] formationID)
	{
		for (int i = 0; i < 6; i++)
		{
			Debug.LogError("i:" + i + " formationID:" + formationID[i]);
			if (formationID[i] != 0)
			{
				formationItem[i].transform.FindChild("leaderSelectFrame").gameObject.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Fills the rival half of the formation view. A non-zero npcid reads a fixed team from the
	/// arena NPC and enemy tables. Otherwise it reads the six members of the rival's saved
	/// formation.
	/// </summary>
	private void SetRivalFormation(PActorContent rivalInfo)
	{
		//临时添加新手竞技场
		if(rivalInfo.npcid != 0)
		{
			CharacterType[] teamArray = new CharacterType[6];
			int[] lvArray = new int[6];
			g.txt.TXTFactory.TXTarena arenaTXT = ArenaNPCReader.GetInstance().GetTable(rivalInfo.npcid);
			TXTenemy[] _enemy = new TXTenemy[6];
			rivalNameText.text = LocalizationManager.GetInstance().GetString("${UI_CHA_27}") + arenaTXT.lv + "  " + LocalizationManager.GetInstance().GetString(arenaTXT.name);
			Debug.LogError("LV" + arenaTXT.lv + "  " + arenaTXT.name);
			// Each non-zero enemy_N field fills slot N-1. A zero field leaves that slot's type and
			// level at 0, so the loop below shows it as an empty red grid. This branch neither
			// moves nor shows enemyLeaderFlag.
			if(arenaTXT.enemy_1 != 0)
			{
				_enemy[0] = EnemyReader.GetInstance().GetTable(arenaTXT.enemy_1);
				teamArray[0] = (CharacterType)_enemy[0].no;
				lvArray[0] = _enemy[0].lv;
			}
			if(arenaTXT.enemy_2 != 0)
			{
				_enemy[1] = EnemyReader.GetInstance().GetTable(arenaTXT.enemy_2);
				teamArray[1] = (CharacterType)_enemy[1].no;
				lvArray[1] = _enemy[1].lv;
			}
			if(arenaTXT.enemy_3 != 0)
			{
				_enemy[2] = EnemyReader.GetInstance().GetTable(arenaTXT.enemy_3);
				teamArray[2] = (CharacterType)_enemy[2].no;
				lvArray[2] = _enemy[2].lv;
			}
			if(arenaTXT.enemy_4 != 0)
			{
				_enemy[3] = EnemyReader.GetInstance().GetTable(arenaTXT.enemy_4);
				teamArray[3] = (CharacterType)_enemy[3].no;
				lvArray[3] = _enemy[3].lv;
			}
			if(arenaTXT.enemy_5 != 0)
			{
				_enemy[4] = EnemyReader.GetInstance().GetTable(arenaTXT.enemy_5);
				teamArray[4] = (CharacterType)_enemy[4].no;
				lvArray[4] = _enemy[4].lv;
			}
			if(arenaTXT.enemy_6 != 0)
			{
				_enemy[5] = EnemyReader.GetInstance().GetTable(arenaTXT.enemy_6);
				teamArray[5] = (CharacterType)_enemy[5].no;
				lvArray[5] = _enemy[5].lv;
			}
			for (int i = 0; i < 6; i++)
			{
				PCharacter pPcharacter = new PCharacter();
				pPcharacter.characterId = (int)teamArray[i];
				pPcharacter.lv = (short)lvArray[i];
				if(pPcharacter.characterId != 0)
				{
					CharacterData data = new CharacterData(pPcharacter, CharacterOwnership.Self);
					rivalFormationAvatersAvaters[i].SetupIcon(LegendCharIcon.Create(data, false));
					enemyFormationBattlePointTxt[i].transform.parent.gameObject.SetActive(true);
					// The battle point for NPC slots comes from the enemy table row, not from
					// equipment.
					enemyFormationBattlePointTxt[i].text = string.Empty + BattlePointUtil.GetEnemyBattlePoint(_enemy[i].id);
				}
				else
				{
					rivalFormationAvatersAvaters[i].SetupIcon(new LegendCharGridIcon("icon_emptyred", false));
					enemyFormationBattlePointTxt[i].transform.parent.gameObject.SetActive(false);
				}
			}
		}
		else
		{
		//普通战斗
		rivalNameText.text = LocalizationManager.GetInstance().GetString("${UI_CHA_27}") + mController.arena.arenaEnemies[clickRivalIndex].lv + "  " + mController.arena.arenaEnemies[clickRivalIndex].name;
		for (int i = 0; i < 6; i++)
		{
			PCharacter pc = null;
			int id = -1;

			switch (i)
			{
				case 0:
					id = rivalInfo.battleFormation.member0;
					break;
				case 1:
					id = rivalInfo.battleFormation.member1;
					break;
				case 2:
					id = rivalInfo.battleFormation.member2;
					break;
				case 3:
					id = rivalInfo.battleFormation.member3;
					break;
				case 4:
					id = rivalInfo.battleFormation.member4;
					break;
				case 5:
					id = rivalInfo.battleFormation.member5;
					break;
			}

			// The slot whose member ID equals the formation's leader gets the enemy leader flag.
			if (id == rivalInfo.battleFormation.leader)
			{
				//设置领队
				enemyLeaderFlag.transform.parent = rivalFormationAvatersAvaters[i].gameObject.transform;
				enemyLeaderFlag.transform.localScale = Vector3.one;
				(enemyLeaderFlag.transform as RectTransform).anchoredPosition = new Vector2(-5, -5);
				enemyLeaderFlag.SetActive(true);
			}

			// Members are looked up by ID in the rival's character list. An ID with no match
			// yields null, and the slot is drawn empty.
			pc = GetRivalCharacterById(id, rivalInfo.characterList);
			if (pc != null)
			{
				CharacterData c = new CharacterData(pc, CharacterOwnership.ArenaOpponent, rivalInfo.pid);
				rivalFormationAvatersAvaters[i].SetupIcon(LegendCharIcon.Create(c, false));
				enemyFormationBattlePointTxt[i].transform.parent.gameObject.SetActive(true);
				enemyFormationBattlePointTxt[i].text = string.Empty + BattlePointUtil.GetCharacterBattlePoint(pc, pc.equipments);
			}
			else
			{
				rivalFormationAvatersAvaters[i].SetupIcon(new LegendCharGridIcon("icon_emptyred", false));
				enemyFormationBattlePointTxt[i].transform.parent.gameObject.SetActive(false);
			}
		}
		}
	}

	/// <summary>
	/// Linear search that returns the first character with the given id, or null when none matches
	/// or the list is empty.
	/// </summary>
	private PCharacter GetRivalCharacterById(int id, List<PCharacter> chars)
	{
		PCharacter pc = null;
		for (int i = 0; i < chars.Count; i++)
		{
			if (chars[i].id == id)
			{
				pc = chars[i];
				break;
			}
		}

		return pc;
	}

	private void OnMaskObj(GameObject obj)
	{
		HideMaskObj();
	}

	public void OnHandleBtnRule(GameObject btn)
	{
		mController.ShowRule();
	}

	public void OnHandleBtnFormation(GameObject btn)
	{
		mController.ShowDefenceFormation();
	}

	public void OnHandleBtnEsc(GameObject btn)
	{
		mController.EscArena();
	}

	public void OnHandleBtnRank(GameObject btn)
	{
		mController.OpenArenaRankPanel();
	}

	public void OnHandleShopBtn(GameObject btn)
	{
		mController.OpenArenaShop();
	}

	public void onHandleBtnRep(GameObject btn)
	{
		mController.OpenArenaReportPanel();
	}

	/// <summary>
	/// When there is no fight data or the refresh flag is set, a plain query dialog asks for
	/// confirmation. Otherwise a dialog quotes the refresh cost from the formula. Both route to the
	/// same click handler.
	/// </summary>
	public void OnChangeRival(GameObject btn)
	{
        //如果是首次刷新为免费
        if (GameData.GetInstance().Player.playerFight == null || GameData.GetInstance().Player.playerFight.arenaEnemyRefresh)
        {
            LegendRoot.GetInstance().PopQueryDialog(LocalizationManager.GetInstance().GetString("${UI_WARNING_18}"), OnChangeRivalDialogClick, -1, string.Empty, string.Empty);
        }
        else
        {
            LegendRoot.GetInstance().PopUserDefinedDialog(new LogicRefreshArenaRivalDialog(LocalizationManager.GetInstance().GetString("${UI_WARNING_56}", (int)GFormula.runFormula(ConstantData.Frm_Arena_Refresh))), OnChangeRivalDialogClick);
        }
	}

	/// <summary>
	/// Every button closes the dialog; only button 1 sends the refresh request.
	/// </summary>
	void OnChangeRivalDialogClick(AlertDialog alertDialog, byte whichButton, int dialogId)
	{
        alertDialog.Cancel();
		if(whichButton == 1)          
		{        
			Debug.Log("bingo");       
			mController.SendRefreshArenaEnemy(2);         
		}
	}

	/// <summary>
	/// Finds which card was tapped, records its index and asks the controller for that rival's
	/// current formation.
	/// </summary>
	public void OnRival(GameObject btn)
	{
        Debug.LogError("OnRival 1");
        for (int i = 0; i < rivalItem.Length; i++)
		{
            Debug.LogError("OnRival 2 in for()");
			if (rivalItem[i].gameObject == btn)
			{
                Debug.LogError("OnRival 3");
				Debug.Log(i);
				clickRivalIndex = i;
                Debug.LogError("OnRival 4");
                mController.SendGetArenaEnemyFormation(i);//为了验证对方的阵容还没有改变
                Debug.LogError("OnRival 5");
			}
		}
	}

	/// <summary>
	/// Reached from OnStartBattleBtn while cooldown runs; button 1 requests buying off the
	/// cooldown.
	/// </summary>
	void OnCoolingDialogClick(AlertDialog alertDialog, byte whichButton, int dialogId)
	{ 
		alertDialog.Cancel();
		if(whichButton == 1)
		{ 
			Debug.Log("bingo"); 
			mController.SendBuyCoolingRequest();
		}
	}

	public void OnSaveAneraFormation(GameObject btn)
	{
	    mController.SendSaveFormationRequest();
	}

	/// <summary>
	/// In leader mode, a tap on a slot whose selection frame is hidden just leaves leader mode. A
	/// tap on a framed slot moves the flag there, reports the index through setLeader, then leaves
	/// leader mode. Outside leader mode the tap goes to ModifyFormation.
	/// </summary>
	public void OnChangeFormation(GameObject btn)
	{
		for (int i = 0; i < formationItem.Length; i++)
		{
			if (formationItem[i].gameObject == btn)
			{
				Debug.Log("i" + i);
				if (isLeaderClicked)
				{
					if (!btn.transform.FindChild("leaderSelectFrame").gameObject.activeSelf)
					{
						HideMaskObj();
						return;
					}
					SetLeaderFlag(btn.transform);
					if (setLeader != null)
					{
						setLeader(i);
					}
					HideMaskObj();
					break;
				}

				mController.ModifyFormation(i);
			}
		}
    }

	/// <summary>
	/// Leaves leader mode: hides the mask, clears the flag, hides all six selection frames and
	/// returns the icon canvases to normal sorting.
	/// </summary>
	void HideMaskObj()
	{
		maskObj.SetActive(false);
		isLeaderClicked = false;
		for (int i = 0; i < 6; i++)
		{
			formationItem[i].transform.FindChild("leaderSelectFrame").gameObject.SetActive(false);
		}
		ModifyCharIconCanvansOverridSorting(false);
	}

	/// <summary>
	/// Reparents the one shared leader flag onto the given slot and pins it near that slot's corner
	/// at unit scale.
	/// </summary>
	void SetLeaderFlag(Transform tf)
	{
		leaderFlag.transform.SetParent(tf);
		leaderFlag.transform.localScale = Vector3.one;
		(leaderFlag.transform as RectTransform).anchoredPosition = new Vector2(5, -5);
		leaderFlag.SetActive(true);
	}

	/// <summary>
	/// Enters leader mode. Icons are raised above the mask before it is shown, so the slots stay
	/// visible and tappable.
	/// </summary>
	public void OnLeaderBtn(GameObject btn)
	{
		ModifyCharIconCanvansOverridSorting(true);
		maskObj.SetActive(true);
		isLeaderClicked = true;
		if (showLeaderSelectTips != null)
		{
			showLeaderSelectTips();
		}
	}

	void ModifyCharIconCanvansOverridSorting(bool boolValue)
	{
		for (int i = 0; i < selfCharIconCanvas.Length; i++)
		{
			selfCharIconCanvas[i].overrideSorting = boolValue;
		}
	}

	/// <summary>
	/// Swaps two formation IDs and redraws. IDs [5, 0, …] with slots 0 and 1 become [0, 5, …].
	/// </summary>
	void OnSwitchTwoChar(int originalObj, int dragObj)
	{
		Debug.Log(originalObj + " " + dragObj);
		int temp = mController.formationID[originalObj];
		mController.formationID[originalObj] = mController.formationID[dragObj];
		mController.formationID[dragObj] = temp;
		SetFormation();
	}

	/// <summary>
	/// Purchases are allowed while the count bought is below the formula's maximum. The price is
	/// looked up for the next purchase number, so after two buys it quotes the third. Too few coins
	/// or the limit reached each show a confirm dialog instead.
	/// </summary>
	void OnBuyAnreraTimes(GameObject btn)
	{
        int buyCount = GameData.GetInstance().Player.playerFight != null ? GameData.GetInstance().Player.playerFight.arenaBuyCount : 0;
        if (buyCount < GFormula.runFormula(ConstantData.Frm_ArenaMaxBuyTimes))
		{
			if (GameData.GetInstance().Player.gameCoin >= GFormula.runFormula(ConstantData.Frm_ArenaBuyPrice, buyCount + 1))
			{		       
                string content = LocalizationManager.GetInstance().GetString("${UI_ARENA_17}", (int)GFormula.runFormula(ConstantData.Frm_ArenaBuyPrice, buyCount + 1));
                LegendRoot.GetInstance().PopUserDefinedDialog(new LogicRefreshArenaRivalDialog(content), OnBuyArenaTimesDialogClick);
			}
			else
			{
				LegendRoot.GetInstance().PopConfirmDialog(LocalizationManager.GetInstance().GetString("${UI_WARNING_5}"));
			}
		}
		else
		{
			LegendRoot.GetInstance().PopConfirmDialog(LocalizationManager.GetInstance().GetString("${UI_WARNING_15}"));
		}

	}

	/// <summary>
	/// Only button 1 makes the purchase; every button closes the dialog.
	/// </summary>
	void OnBuyArenaTimesDialogClick(AlertDialog alertDialog, byte whichButton, int dialogId)
	{
        alertDialog.Cancel();
		if(whichButton == 1)          
		{        
			Debug.Log("bingo");       
			mController.BuyArenaBattleTimes();         
		}
	}

	/// <summary>
	/// Saves the formation, then reverses what ShowArenaFormationUI changed: the formation view is
	/// hidden and the main panel and escape button come back.
	/// </summary>
	public void OnFormationBackBtn(GameObject btn)
	{
        mController.SendSaveFormationRequest();
		formationUI.SetActive(false);
		panelUI.SetActive(true);
		escBtn.gameObject.SetActive(true);
	}

	/// <summary>
	/// During cooldown it offers to buy the cooldown off. Otherwise it saves the formation before
	/// attacking. The rival index is sent one-based, so card 0 is sent as 1.
	/// </summary>
	private void OnStartBattleBtn(GameObject btn)
	{
		if (mController.isBattleCD)
		{
			LegendRoot.GetInstance().PopQueryDialog(LocalizationManager.GetInstance().GetString("${UI_WARNING_19}"), OnCoolingDialogClick, -1, string.Empty, string.Empty);
		}
		else
		{
            mController.SendSaveFormationRequest();
			mController.SendAttackArenaEnemy(clickRivalIndex + 1);
		}
	}

	/// <summary>
	/// Swaps from the main panel to the formation view, then draws the rival's team before the
	/// player's.
	/// </summary>
	public void ShowArenaFormationUI(PActorContent rivalInfo)
	{
		panelUI.SetActive(false);
		escBtn.gameObject.SetActive(false);
		formationUI.SetActive(true);
		SetRivalFormation(rivalInfo);
		SetFormation();
	}

	/// <summary>
	/// Extracts the PItem of each equipment entry for the battle-point calculation; an empty list
	/// gives an empty result.
	/// </summary>
	List<PItem> GetPItemListByEquipmentDataList(List<EquipmentData> eList)
	{
		List<PItem> list = new List<PItem>();
		for (int i = 0; i < eList.Count; i++)
		{
			list.Add(eList[i].PItem);
		}

		return list;
	}

	/// <summary>
	/// Records which slot is dragged. A drag is ignored in leader mode or when isGridIsNull reports
	/// the slot empty. The slot's position, sibling index and sorting order are saved, then raised
	/// so it draws above the other slots.
	/// </summary>
	private void BeginDragNowArmyIcon(GameObject obj, Vector2 delta)
	{
		if (isLeaderClicked)
		{
			return;
		}

		for (int i = 0; i < formationItem.Length; i++)
		{
			if (formationItem[i].gameObject == obj)
			{
				dragIndex = i;
				Debug.LogError(dragIndex);
			}
		}

		if(isGridIsNull != null && isGridIsNull(dragIndex))
		{
			return;
		}

		oldAnchorPostion = (obj.transform as RectTransform).anchoredPosition;
		oldSiblingIndex = obj.transform.GetSiblingIndex();
		obj.transform.SetSiblingIndex(100);
		renderSort = obj.GetComponent<Canvas>().sortingOrder;
		obj.GetComponent<Canvas>().sortingOrder = 100;
	}

	private void DragNowArmyIcon(GameObject obj, Vector2 delta)
	{
		if (isLeaderClicked)
		{
			return;
		}

		// The same guards as begin-drag are repeated, so a drag refused at its start never moves
		// the icon.
		if(isGridIsNull != null && isGridIsNull(dragIndex))
		{
			return;
		}
		for (int i = 0; i < formationItem.Length; i++)
		{
			if (formationItem[i].gameObject == obj)
			{
				(obj.transform as RectTransform).anchoredPosition = new Vector2((delta.x - Screen.width / 2) / scaleValue, (delta.y - Screen.height / 2) / scaleValue) - (obj.transform.parent.parent as RectTransform).anchoredPosition;
			}
		}
	}

	private void EndDragNowArmyIcon(GameObject obj, Vector2 delta)
	{
		if (isLeaderClicked)
		{
			return;
		}
		if(isGridIsNull != null && isGridIsNull(dragIndex))
		{
			return;
		}
		// The first other slot the dropped icon overlaps is reported through onExchangeChar. The
		// dragged icon is then always put back, so any swap shows through the redraw, not through
		// the moved icon.
		for (int i = 0; i < formationItem.Length; i++)
		{
			if (obj == formationItem[i].gameObject)
			{
				continue;
			}

			if (IsFormationObjCollider(obj, formationItem[i].gameObject))
			{
				if (onExchangeChar != null)
				{
					onExchangeChar(dragIndex, i);
				}
				break;
			}
		}

		(obj.transform as RectTransform).anchoredPosition = oldAnchorPostion;
		obj.transform.SetSiblingIndex(oldSiblingIndex);
		obj.GetComponent<Canvas>().sortingOrder = renderSort;
    }

	/// <summary>
	/// Two slots overlap when their anchored centres are no farther apart than half the target's
	/// width. For a width of 120, a drag at (100, 0) against a target at (150, 30) is about 58.3
	/// apart, which is within 60. Both rects must share the same parent space for this to hold.
	/// </summary>
	private bool IsFormationObjCollider(GameObject obj1, GameObject obj2)
	{
		RectTransform dragRect = obj1.transform as RectTransform;
		RectTransform acceptRect = obj2.transform as RectTransform;
		if (Vector2.Distance(dragRect.anchoredPosition, acceptRect.anchoredPosition) <= (acceptRect.sizeDelta.x / 2))
		{
			return true;
		}
		return false;
	}
}
