/*
 * Runs the city hub HUD. It routes taps on menu buttons and on 3D buildings to handlers assigned
 * from outside, and keeps the "new" badges in sync with game data. Button handlers are attached
 * through write-only properties, while building taps arrive through the ITapObjectListener
 * callback. Awake registers with every TapObjectScript in the scene, and OnDestroy unregisters
 * from that same array. Several buildings are gated behind a player level computed by a formula;
 * below that level a warning dialog appears instead of the handler running. A coroutine started in
 * Start polls GameData once per second for as long as the component lives and toggles badges and a
 * few buttons.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Libra.Unity;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using legend.battle.logic;
using g.formula;

public class HUDCityFunction : MonoBehaviour, ITapObjectListener
{
	[SerializeField]
	private Button m_BtnCharacter;

	[SerializeField]
	private Button m_BtnEquipment;

	[SerializeField]
	private Button m_BtnItem;

	[SerializeField]
	private Button m_BtnQuest;

	[SerializeField]
	private Button m_BtnCollection;

	[SerializeField]
	private Button m_BtnFriend;

	[SerializeField]
	private Button m_BtnFiendBtn;

	[SerializeField]
	private Button m_BtnStartTaskBtn;

	[SerializeField]
	private GameObject m_GoCharacterNewSign;

	[SerializeField]
	private GameObject m_GoEquipmentNewSign;

	[SerializeField]
	private GameObject m_GoItemNewSign;

	[SerializeField]
	private GameObject m_GoQuestNewSign;

	[SerializeField]
	private GameObject m_GoFriendNewSign;

    [SerializeField]
    private GameObject m_GoCostAndPurchaseNewSign;

    [SerializeField]
    private GameObject m_GoLevelRewardNewSign;

    [SerializeField]
	private Button m_BtnGift;

	[SerializeField]
	private GameObject m_GoGifitNewSign;

	[SerializeField]
	private GameObject m_StartTaskNewSign;

	[SerializeField]
    private Button m_BtnDungeonActivity;

    [SerializeField]
    private Button m_BtnCostAndPurchargeReward;

    [SerializeField]
    private Button activityLevelBtn;

    /// <summary>
    /// Filled in Awake; SetTouch and OnDestroy rely on this array and have nothing to act on if
    /// Awake has not run.
    /// </summary>
    private TapObjectScript[] m_TapBuilding;

	/// <summary>
	/// Building tap handlers start as empty delegates, so OnTapObject can invoke them even if no
	/// owner assigned one.
	/// </summary>
	public UnityAction onTapMap = delegate
	{
	};

	public UnityAction onTapArena = delegate
	{
	};

	public UnityAction onTapDrawCard = delegate
	{
	};

	public UnityAction onTapDungeon = delegate
	{
	};

	public UnityAction onTapInfinity = delegate
	{
	};

	public UnityAction onTapFormation = delegate
	{
	};

	public UnityAction onTapSmithy = delegate
	{
	};

	public UnityAction onTapActivity = delegate
	{
	};

	public UnityAction onTapMailBox = delegate
	{
	};

	public UnityAction onTapShop = delegate
	{
	};

	public UnityAction onTapChallengeArena = delegate
	{
	};

	/// <summary>
	/// Each assignment adds another listener to the button rather than replacing the previous one,
	/// so setting a property twice makes both handlers run on each click.
	/// </summary>
	public UnityAction onTapItem
	{
		set
		{
			this.m_BtnItem.onClick.AddListener(value);
		}
	}

	public UnityAction onTapEquipment
	{
		set
		{
			this.m_BtnEquipment.onClick.AddListener(value);
		}
	}

	public UnityAction onTapCharacter
	{
		set
		{
			this.m_BtnCharacter.onClick.AddListener(value);
		}
	}

	public UnityAction onTapQuest
	{
		set
		{
			this.m_BtnQuest.onClick.AddListener(value);
		}
	}

	public UnityAction onTapCollection
	{
		set
		{
			this.m_BtnCollection.onClick.AddListener(value);
		}
	}

	public UnityAction onTapFriend
	{
		set
		{
			this.m_BtnFriend.onClick.AddListener(value);
		}
	}

	public UnityAction onTapGift
	{
		set
		{
			this.m_BtnGift.onClick.AddListener(value);
		}
	}

	public UnityAction onTapFiend
	{
		set
		{
			this.m_BtnFiendBtn.onClick.AddListener(value);
		}
	}

	public UnityAction onTapStartTask
	{
		set
		{
			this.m_BtnStartTaskBtn.onClick.AddListener(value);
		}
	}

	public UnityAction onDungeonActivity
	{
		set
		{
			this.m_BtnDungeonActivity.onClick.AddListener(value);
		}
	}

    public UnityAction onActivityLevelBtn
    {
        set
        {
            this.activityLevelBtn.onClick.AddListener(value);
        }
    }

    /// <summary>
    /// Each badge property reads the badge object's own activeSelf flag and sets that flag, so the
    /// visible state is the only stored state.
    /// </summary>
    public bool signCostAndPurchaseRewardNewEnable
    {
        get
        {
            return this.m_GoCostAndPurchaseNewSign.activeSelf;
        }
        set
        {
            this.m_GoCostAndPurchaseNewSign.SetActive(value);
        }
    }

    public bool signLevelRewardNewEnable
    {
        get
        {
            return this.m_GoLevelRewardNewSign.activeSelf;
        }
        set
        {
            this.m_GoLevelRewardNewSign.SetActive(value);
        }
    }

    public UnityAction onCostAndPurchargeReward
    {
        set
        {
            this.m_BtnCostAndPurchargeReward.onClick.AddListener(value);
        }
    }

	public bool signGiftNewEnable
	{
		get
		{
			return this.m_GoGifitNewSign.activeSelf;
		}
		set
		{
			this.m_GoGifitNewSign.SetActive(value);
		}
	}

	public bool signCharacterNewEnable
	{
		get
		{
			return this.m_GoCharacterNewSign.activeSelf;
		}
		set
		{
			this.m_GoCharacterNewSign.SetActive(value);
		}
	}

	public bool signEquipmentNewEnable
	{
		get
		{
			return this.m_GoEquipmentNewSign.activeSelf;
		}
		set
		{
			this.m_GoEquipmentNewSign.SetActive(value);
		}
	}
	public bool signItemNewEnable
	{
		get
		{
			return this.m_GoItemNewSign.activeSelf;
		}
		set
		{
			this.m_GoItemNewSign.SetActive(value);
		}
	}

	public bool signQuestNewEnable
	{
		get
		{
			return this.m_GoQuestNewSign.activeSelf;
		}
		set
		{
			this.m_GoQuestNewSign.SetActive(value);
		}
	}

	public bool signFriendNewEnable
	{
		get
		{
			return this.m_GoFriendNewSign.activeSelf;
		}
		set
		{
			this.m_GoFriendNewSign.SetActive(value);
		}
	}

	/// <summary>
	/// Turns the building TapObjectScript components on or off as a group, for example to block
	/// building taps while a window is open.
	/// </summary>
	public void SetTouch(bool enable)
	{
		TapObjectScript[] tapBuilding = this.m_TapBuilding;
		for (int i = 0; i < tapBuilding.Length; i++)
		{
			TapObjectScript tapObjectScript = tapBuilding[i];
			tapObjectScript.enabled = enable;
		}
	}

	public void OnTapObject(TapObjectScript script)
	{
		// The sound plays for every tap, including taps on objects whose tag matches none of the
		// branches below.
		AudioManager.GetInstance().PlaySound("Audio/UISFX/ME5");
		if (script.IsThisBuildingTag("Building_MainTask"))
		{
			this.onTapMap();
		}
		else if (script.IsThisBuildingTag("Building_Arena"))
		{
			// For each gated building, the unlock level comes from a formula constant. If the
			// formula gives 10, a level 9 player sees UI_WARNING_44 with 10 filled in, and a level
			// 10 player reaches the handler.
			int arenaLevel = GFormula.runIntFormula(ConstantData.Frm_Tournament_Unlock_Level, new int[0]);
			if (GameData.GetInstance().playerLv < arenaLevel)
			{
				LegendRoot.GetInstance().PopConfirmDialog(LocalizationManager.GetInstance().GetString("${UI_WARNING_44}", arenaLevel), null, -1, string.Empty);
			}
			else
			{
				this.onTapArena();
			}
		}
		else if (script.IsThisBuildingTag("Building_DrawCard"))
		{
			this.onTapDrawCard();
		}
		else if (script.IsThisBuildingTag("Building_Dungeon"))
		{
			int dungeonLevel = GFormula.runIntFormula(ConstantData.Frm_Dungeon_Unlock_Level, new int[0]);
			if (GameData.GetInstance().playerLv < dungeonLevel)
			{
				LegendRoot.GetInstance().PopConfirmDialog(LocalizationManager.GetInstance().GetString("${UI_WARNING_44}", dungeonLevel), null, -1, string.Empty);
			}
			else
			{
				this.onTapDungeon();
			}
		}
		else if (script.IsThisBuildingTag("Building_Unlimit"))
		{
			int infinityLevel = GFormula.runIntFormula(ConstantData.Frm_Infinitylevel_Unlock_Level, new int[0]);
			if (GameData.GetInstance().playerLv < infinityLevel)
			{
				LegendRoot.GetInstance().PopConfirmDialog(LocalizationManager.GetInstance().GetString("${UI_WARNING_44}", infinityLevel), null, -1, string.Empty);
			}
			else
			{
				this.onTapInfinity();
			}
		}
		else if (script.IsThisBuildingTag("Building_Formation"))
		{
			this.onTapFormation();
		}
		else if (script.IsThisBuildingTag("Building_Smithy"))
		{
			int forgeLevel = GFormula.runIntFormula(ConstantData.Frm_Forge_Unlock_Level, new int[0]);
			if (GameData.GetInstance().playerLv < forgeLevel)
			{
				LegendRoot.GetInstance().PopConfirmDialog(LocalizationManager.GetInstance().GetString("${UI_WARNING_44}", forgeLevel), null, -1, string.Empty);
			}
			else
			{
				this.onTapSmithy();
			}
		}
		else if (script.IsThisBuildingTag("Building_Daily"))
		{
			this.onTapActivity();
		}
		else if (script.IsThisBuildingTag("Building_MailBox"))
		{
			this.onTapMailBox();
		}
		else if (script.IsThisBuildingTag("Building_Shop"))
		{
			this.onTapShop();
		}
		else if (script.IsThisBuildingTag("Building_ChallengeArena"))
		{
			int challengeLevel = GFormula.runIntFormula(ConstantData.Frm_Challenge_Arena_Unlock_Level, new int[0]);
			if (GameData.GetInstance().playerLv < challengeLevel)
			{
				LegendRoot.GetInstance().PopConfirmDialog(LocalizationManager.GetInstance().GetString("${UI_WARNING_44}", challengeLevel), null, -1, string.Empty);
			}
			else
			{
				this.onTapChallengeArena();
			}
		}
	}

	private bool IsCollectionOpen()
	{
		// Availability depends only on the start and end times of event table entry 1.
		string eventStartTime = EventManagerReader.GetInstance().GetTable(1).event_start_time;
		string eventEndTime = EventManagerReader.GetInstance().GetTable(1).event_end_time;
		return GameData.GetInstance().IsWithinTheTimeSpan(eventStartTime, eventEndTime);
	}

	private void Awake()
	{
		// Unity's FindObjectsOfType returns only active objects, so buildings that are inactive at
		// this point never get this listener.
		this.m_TapBuilding = UnityEngine.Object.FindObjectsOfType<TapObjectScript>();
		TapObjectScript[] tapBuilding = this.m_TapBuilding;
		for (int i = 0; i < tapBuilding.Length; i++)
		{
			TapObjectScript tapObjectScript = tapBuilding[i];
			tapObjectScript.AddListener(this);
		}
		// Five badges start hidden. The gift, purchase reward, level reward and start-task badges
		// keep their scene state until the first poll.
		this.m_GoCharacterNewSign.SetActive(false);
		this.m_GoEquipmentNewSign.SetActive(false);
		this.m_GoItemNewSign.SetActive(false);
		this.m_GoQuestNewSign.SetActive(false);
		this.m_GoFriendNewSign.SetActive(false);
		// The collection button is only ever switched on here; if the event is not open, it keeps
		// whatever state the scene gave it.
		if (this.IsCollectionOpen())
		{
			this.m_BtnCollection.gameObject.SetActive(true);
		}

	}

	private void OnDestroy()
	{
		TapObjectScript[] tapBuilding = this.m_TapBuilding;
		for (int i = 0; i < tapBuilding.Length; i++)
		{
			TapObjectScript tapObjectScript = tapBuilding[i];
			tapObjectScript.RemoveListener(this);
		}
	}

	private IEnumerator Start()
	{
		// Never exits, so the polling continues until the component is destroyed or disabled.
		while (true)
		{
			GameData gameData = GameData.GetInstance();
			if (gameData.IsHasNewCharacterGet() != this.signCharacterNewEnable)
			{
				this.signCharacterNewEnable = gameData.IsHasNewCharacterGet();
			}
			if (gameData.IsHasNewEquipmentGet() != this.signEquipmentNewEnable)
			{
				this.signEquipmentNewEnable = gameData.IsHasNewEquipmentGet();
			}
			if (gameData.IsHasNewItemGet() != this.signItemNewEnable)
			{
				this.signItemNewEnable = gameData.IsHasNewItemGet();
			}
			// The quest badge combines achievements and daily tasks with OR. The guard rewrites it
			// whenever either flag differs from the current badge. For example, with achievements
			// true, daily tasks false and the badge on, the badge is set again to true.
			if (gameData.isHasAchievementFinish != this.signQuestNewEnable || gameData.IsHasDailyTaskFinish() != this.signQuestNewEnable)
			{
				this.signQuestNewEnable = (gameData.isHasAchievementFinish || gameData.IsHasDailyTaskFinish());
			}
			if (gameData.isHasNewFriendAgree != this.signFriendNewEnable || gameData.isHasNewFriendAdded != this.signFriendNewEnable)
			{
				this.signFriendNewEnable = (gameData.isHasNewFriendAgree || gameData.isHasNewFriendAdded);
			}
            if(gameData.WhetherThereIsCumulativeReward() != this.signCostAndPurchaseRewardNewEnable)
            {
                this.signCostAndPurchaseRewardNewEnable = gameData.WhetherThereIsCumulativeReward();
            }
            if(gameData.WhetherThereIsLevelReward() != this.signLevelRewardNewEnable)
            {
                this.signLevelRewardNewEnable = gameData.WhetherThereIsLevelReward();
            }

			if (GameData.GetInstance().IsHasNewMailToRead() != this.signGiftNewEnable)
			{
				this.signGiftNewEnable = GameData.GetInstance().IsHasNewMailToRead();
			}
			bool hasStartTaskReward = gameData.HasFinishStartTaskButNotGotReward();
			if (hasStartTaskReward)
			{
				this.m_StartTaskNewSign.SetActive(true);
			}
			else
			{
				this.m_StartTaskNewSign.SetActive(false);
			}
			StartTaskData startTaskFinalReward = GameData.GetInstance().GetStartTaskFinalReward();
			// Once the final start-task reward has been collected the button is hidden, and this
			// loop never shows it again.
			if (startTaskFinalReward.GetQuestState() == ConstantQuestState.RewardGot)
			{
				this.m_BtnStartTaskBtn.gameObject.SetActive(false);
			}
            // The level reward button is shown from buyGrowth only while its container is
            // inactive; once shown, later polls leave it alone. Without promotion data it is
            // hidden on every pass.
            if (GameData.GetInstance().Player.PPromotion != null)
            {
                if (!activityLevelBtn.transform.parent.gameObject.activeSelf)
                {
                    bool activity = GameData.GetInstance().Player.PPromotion.buyGrowth;
                    ShowLevelRewardBtn(activity);
                }
            }
            else
            {
                ShowLevelRewardBtn(false);
            }
			yield return new WaitForSeconds(1f);
		}
	}

    public void ShowLevelRewardBtn(bool bValue)
    {
        // Toggles the button's parent object, so everything grouped under that parent is shown or
        // hidden with it.
        activityLevelBtn.transform.parent.gameObject.SetActive(bValue);
    }
}
