/*
 * Fills the event dungeon's main panel with the event period, the time left, two coin counts with
 * their icons, the energy, and the reached floor out of the last floor. The event start and end
 * come from EventManagerReader entry 3 when the component is created. The button properties only
 * add listeners, so each assignment attaches one more.
 */
using System;
using Libra;
using legend.battle.logic;
using g.formula;
using static g.txt.TXTFactory;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine;
using Libra.Unity.UI;

public class UIDungeonActivityMainPanel : MonoBehaviour
{
    public Text activityTimeTxt;
    public Text surplusTimeTxt;
    public Text dungeonActivityCoinTxt;
    public Image dungeonActivityCoinImg;
    public Text treviCoinTxt;
    public Image treviCoinImg;
    public Text energyTxt;
    public Text floorTitleTxt;
    public Text floorTxt;

    public Button shopBtn;
    public Button gotoDungeonActivityBtn;
    public Button activityInfoBtn;
    public Button escBtn;

    /// <summary>
    /// Read once per instance at field initialisation; SetSurplusTime compares endTime with the
    /// network clock on every refresh.
    /// </summary>
    private DateTime startTime = TimeUtil.GetDateTime(EventManagerReader.GetInstance().GetTable(3).event_start_time);
    private DateTime endTime = TimeUtil.GetDateTime(EventManagerReader.GetInstance().GetTable(3).event_end_time);

    /// <summary>
    /// Setter only: each assignment adds a listener, and earlier ones stay attached.
    /// </summary>
    public UnityAction onEscBtn
    {
        set
        {
            this.escBtn.onClick.AddListener(value);
        }
    }

    public UnityAction onShopBtn
    {
        set
        {
            this.shopBtn.onClick.AddListener(value);
        }
    }

    public UnityAction onGotoDungeonActivityBtn
    {
        set
        {
            this.gotoDungeonActivityBtn.onClick.AddListener(value);
        }
    }

    public UnityAction onActivityInfoBtn
    {
        set
        {
            this.activityInfoBtn.onClick.AddListener(value);
        }
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// The coin ids come from formulas. The period text is the prefix, then start and end as MM/dd
    /// HH:mm joined by a dash. The floor text is the current level over the last table's
    /// dungeon_lv, such as 12/50.
    /// </summary>
    public void RefreshUI()
    {
        var dungeonActivityCoinId = GFormula.runIntFormula(ConstantData.Frm_Dungeon_Activty_Shop_Coin_ID);
        var treviCoinId = GFormula.runIntFormula(ConstantData.Frm_Dungeon_Activty_Trevi_Coin_ID);

        this.activityTimeTxt.text = LocalizationManager.GetInstance().GetString("${LOC_DUNGEON_UI_MESSAGE_23}") + startTime.ToString("MM/dd") + " " + startTime.ToString("HH:mm") + "-" + endTime.ToString("MM/dd") + " " + endTime.ToString("HH:mm");
        SetSurplusTime();
        this.dungeonActivityCoinTxt.text = GameData.GetInstance().GetItemNum(dungeonActivityCoinId, GameData.GetInstance().Player.items) + string.Empty;
        PNGs.SetImage(this.dungeonActivityCoinImg, ItemReader.GetInstance().GetTable(dungeonActivityCoinId).icon + string.Empty, true);
        this.treviCoinTxt.text = GameData.GetInstance().GetItemNum(treviCoinId, GameData.GetInstance().Player.items) + string.Empty;
        PNGs.SetImage(this.treviCoinImg, ItemReader.GetInstance().GetTable(treviCoinId).icon + string.Empty, true);
        this.energyTxt.text = EnergyManager.GetEnergy() + string.Empty;
        this.floorTitleTxt.text = LocalizationManager.GetInstance().GetString("${LOC_DUNGEON_UI_MESSAGE_26}") + "/" + LocalizationManager.GetInstance().GetString("${LOC_DUNGEON_UI_MESSAGE_27}");
        this.floorTxt.text = GameData.GetInstance().Player.playerFight.dungeonEvent.dungeonLv + "/" + DungeonEventLevelReader.GetInstance().GetLastTable().dungeon_lv;
    }

    /// <summary>
    /// Rounds the seconds left until endTime and clamps a past end to 0. From one day up it shows
    /// days and hours: 93784 s gives 1 day and 2 hours. Below that, it adds hours only when
    /// non-zero and always shows minutes and seconds: 3725 s gives 1 hour, 2 minutes and 5 seconds,
    /// and 0 s gives 0 minutes and 0 seconds.
    /// </summary>
    private void SetSurplusTime()
    {
        int countTime;
        if (this.endTime < TimeUtil.GetNetworkTime())
        {
            countTime = 0;
        }
        else
        {
            countTime = (int)Math.Round((this.endTime - TimeUtil.GetNetworkTime()).TotalSeconds);
        }
        string tempTime = string.Empty;
        if (countTime / 86400 > 0)
        {
            tempTime += LocalizationManager.GetInstance().GetString("${LOC_DAY}", countTime / 86400);
            tempTime += LocalizationManager.GetInstance().GetString("${LOC_HOUR}", countTime % 86400 / 3600);
        }
        else
        {
            if (countTime / 3600 > 0)
            {
                tempTime += LocalizationManager.GetInstance().GetString("${LOC_HOUR}", countTime / 3600);
            }
            tempTime += LocalizationManager.GetInstance().GetString("${LOC_MIN_SEC}", countTime % 3600 / 60, countTime % 60);
        }
        this.surplusTimeTxt.text = LocalizationManager.GetInstance().GetString("${LOC_OTHER_2}") + " " + tempTime;
    }

}
