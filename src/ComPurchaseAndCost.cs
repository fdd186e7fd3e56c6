/*
 * Displays one cumulative-purchase or cumulative-cost reward row: a title, the threshold number,
 * reward icons arranged by m_Layout, and a claim button. Both Show overloads follow the same path.
 * They collect icons from non-zero reward fields and pass them to the layout with a fresh
 * ItemCountUpdate handler before building it. They then set the button from GameData. The purchase
 * overload compares Player.chargeMoney with need_gem_pay and checks cumulativepurchaseReward. The
 * cost overload compares consumeGem with cost_gem and checks cumulativecostReward. An unmet
 * threshold gives a grey button, an id already claimed gives grey with the received label, and
 * otherwise the button is orange and passes the row id to OnReceivBtn.
 */
using System.Collections.Generic;
using legend.battle.logic;
using Libra.Unity;
using Libra.Unity.UI;
using UnityEngine;
using UnityEngine.UI;

public class ComPurchaseAndCost : ComIcon
{

    public Text tiltleTxt;
    public Text rewardConditionTxt;
    public Button receiveBtn;

    [SerializeField]
    private ComIconLayoutGroup m_Layout;

    /// <summary>
    /// Each overload stores its own table here, so its click listener reads that table's id at
    /// click time.
    /// </summary>
    private g.txt.TXTFactory.TXTcumulativecost costTable;
    private g.txt.TXTFactory.TXTcumulativepurchase purchaseTable;

    public delegate void OneIntParamFunc(int id);

    /// <summary>
    /// The same callback serves both overloads and receives only the row id.
    /// </summary>
    public OneIntParamFunc OnReceivBtn;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {


    }

    public void Show(g.txt.TXTFactory.TXTcumulativepurchase table)
    {

        purchaseTable = table;

        //创建icon数据
        List<Libra.Unity.UI.IconView> listIcon = new List<Libra.Unity.UI.IconView>();

        tiltleTxt.text = LocalizationManager.GetInstance().GetString("${UI_ACH_22}");
        // The threshold is shown as a bare number; concatenating with string.Empty converts it to
        // text.
        rewardConditionTxt.text = string.Empty + table.need_gem_pay;

        if (table.reward_gold != 0)
        {
            var moneyData = new MoneyData(table.reward_gold);
            listIcon.Add(LegendItemIcon.Create(moneyData, false));
        }
        // Free and paid gem rewards are merged into one gem icon. For example, reward_gem 50 plus
        // reward_gem_pay 30 shows a single icon of 80.
        if (table.reward_gem != 0 || table.reward_gem_pay != 0)
        {
            var gemData = new GemData(table.reward_gem + table.reward_gem_pay);
            listIcon.Add(LegendItemIcon.Create(gemData, false));
        }
        if (table.reward_character != 0)
        {
            // The character reward is built with count 1, Self ownership and no extra data. In
            // this overload it gets no count overlay.
            var characterData = new CharacterData(table.reward_character, (short)1, CharacterOwnership.Self, 0, (sbyte[])null, false);
            var icon = LegendCharIcon.Create(characterData, false);
            listIcon.Add(icon);
        }
        if (table.reward_item_1 != 0)
        {
            // Items follow gold, gems and character in slot order 1 to 5, each count narrowed to
            // short.
            var item1Data = BaseTxtItemData.Create(table.reward_item_1, (short)table.reward_item_1_num, false, 0);
            listIcon.Add(LegendItemIcon.Create(item1Data, false));
        }

        if (table.reward_item_2 != 0)
        {
            var item2Data = BaseTxtItemData.Create(table.reward_item_2, (short)table.reward_item_2_num, false, 0);
            listIcon.Add(LegendItemIcon.Create(item2Data, false));
        }
        if (table.reward_item_3 != 0)
        {
            var item3Data = BaseTxtItemData.Create(table.reward_item_3, (short)table.reward_item_3_num, false, 0);
            listIcon.Add(LegendItemIcon.Create(item3Data, false));
        }
        if (table.reward_item_4 != 0)
        {
            var item3Data = BaseTxtItemData.Create(table.reward_item_4, (short)table.reward_item_4_num, false, 0);
            listIcon.Add(LegendItemIcon.Create(item3Data, false));
        }
        if (table.reward_item_5 != 0)
        {
            var item3Data = BaseTxtItemData.Create(table.reward_item_5, (short)table.reward_item_5_num, false, 0);
            listIcon.Add(LegendItemIcon.Create(item3Data, false));
        }

        // Handlers are cleared before a new ItemCountUpdate is added, so repeated Show calls on
        // the same row do not pile up handlers. Build then lays out the icons just set.
        m_Layout.SetIconData(listIcon);
        m_Layout.ClearUpdateHandler();
        m_Layout.AddUpdateHandler(new ItemCountUpdate());
        m_Layout.Build(true, false);

        // Listeners are removed because the row can be shown again. The label is reset to the
        // default claim text, which only the claimed case replaces.
        receiveBtn.onClick.RemoveAllListeners();
        receiveBtn.GetComponentInChildren<Text>().text = LocalizationManager.GetInstance().GetString("${UI_ACH_12}");

        // Logs the player's charge total at error level on every Show.
        Debug.LogError("GameData.GetInstance().Player.chargeMoney :" + GameData.GetInstance().Player.chargeMoney);

        // The threshold is inclusive: chargeMoney 100 against need_gem_pay 100 qualifies.
        if (GameData.GetInstance().Player.chargeMoney >= table.need_gem_pay)
        {

            bool isReceived = false;

            // A linear scan of claimed ids; any match with this row's id marks it as received.
            foreach (var item in GameData.GetInstance().Player.cumulativepurchaseReward)
            {
                if (table.id == item)
                {
                    isReceived = true;
                    break;
                }
            }

            if (isReceived)
            {
                PNGs.SetImage(receiveBtn.GetComponent<Image>(), "button_greys", true);
                receiveBtn.GetComponentInChildren<Text>().text = LocalizationManager.GetInstance().GetString("${UI_ACH_15}");
            }
            else
            {
                PNGs.SetImage(receiveBtn.GetComponent<Image>(), "button_orangee", true);
                receiveBtn.onClick.AddListener(() =>
                {
                    // Reads purchaseTable at click time rather than capturing the parameter.
                    OnReceivBtn(purchaseTable.id);
                });
            }
        }
        else
        {
            PNGs.SetImage(receiveBtn.GetComponent<Image>(), "button_greys", true);
        }
    }


    /// <summary>
    /// Mirrors the purchase overload. It differs in the title key, in comparing cost_gem against
    /// consumeGem, in using the cumulativecostReward list, and in adding a count overlay to the
    /// character icon.
    /// </summary>
    public void Show(g.txt.TXTFactory.TXTcumulativecost table)
    {

        costTable = table;

        //创建icon数据
        List<Libra.Unity.UI.IconView> listIcon = new List<Libra.Unity.UI.IconView>();

        tiltleTxt.text = LocalizationManager.GetInstance().GetString("${UI_ACH_30}");
        rewardConditionTxt.text = string.Empty + table.cost_gem;

        if (table.reward_gold != 0)
        {
            var moneyData = new MoneyData(table.reward_gold);
            listIcon.Add(LegendItemIcon.Create(moneyData, false));
        }
        if (table.reward_gem != 0 || table.reward_gem_pay != 0)
        {
            var gemData = new GemData(table.reward_gem + table.reward_gem_pay);
            listIcon.Add(LegendItemIcon.Create(gemData, false));
        }
        if (table.reward_character != 0)
        {
            var characterData = new CharacterData(table.reward_character, (short)1, CharacterOwnership.Self, 0, (sbyte[])null, false);
            var icon = LegendCharIcon.Create(characterData, false);
            // Unlike the purchase overload, the character icon shows reward_character_num as a
            // white count overlay.
            icon.comIcon.AddSubView("Num", new LegendSubNumIcon(table.reward_character_num, "FFFFFFFF"));
            listIcon.Add(icon);
        }
        if (table.reward_item_1 != 0)
        {
            var item1Data = BaseTxtItemData.Create(table.reward_item_1, (short)table.reward_item_1_num, false, 0);
            listIcon.Add(LegendItemIcon.Create(item1Data, false));
        }

        if (table.reward_item_2 != 0)
        {
            var item2Data = BaseTxtItemData.Create(table.reward_item_2, (short)table.reward_item_2_num, false, 0);
            listIcon.Add(LegendItemIcon.Create(item2Data, false));
        }
        if (table.reward_item_3 != 0)
        {
            var item3Data = BaseTxtItemData.Create(table.reward_item_3, (short)table.reward_item_3_num, false, 0);
            listIcon.Add(LegendItemIcon.Create(item3Data, false));
        }
        if (table.reward_item_4 != 0)
        {
            var item3Data = BaseTxtItemData.Create(table.reward_item_4, (short)table.reward_item_4_num, false, 0);
            listIcon.Add(LegendItemIcon.Create(item3Data, false));
        }
        if (table.reward_item_5 != 0)
        {
            var item3Data = BaseTxtItemData.Create(table.reward_item_5, (short)table.reward_item_5_num, false, 0);
            listIcon.Add(LegendItemIcon.Create(item3Data, false));
        }

        m_Layout.SetIconData(listIcon);
        m_Layout.ClearUpdateHandler();
        m_Layout.AddUpdateHandler(new ItemCountUpdate());
        m_Layout.Build(true, false);

        receiveBtn.onClick.RemoveAllListeners();
        receiveBtn.GetComponentInChildren<Text>().text = LocalizationManager.GetInstance().GetString("${UI_ACH_12}");

        Debug.LogError("GameData.GetInstance().Player.consumeGem :" + GameData.GetInstance().Player.consumeGem);

        // Inclusive check: consumeGem equal to cost_gem already unlocks the claim.
        if (GameData.GetInstance().Player.consumeGem >= table.cost_gem)
        {

            bool isReceived = false;

            foreach (var item in GameData.GetInstance().Player.cumulativecostReward)
            {
                if (table.id == item)
                {
                    isReceived = true;
                    break;
                }
            }

            if (isReceived)
            {
                PNGs.SetImage(receiveBtn.GetComponent<Image>(), "button_greys", true);
                receiveBtn.GetComponentInChildren<Text>().text = LocalizationManager.GetInstance().GetString("${UI_ACH_15}");
            }
            else
            {
                PNGs.SetImage(receiveBtn.GetComponent<Image>(), "button_orangee", true);
                receiveBtn.onClick.AddListener(() =>
                {
                    // Reads costTable at click time, so the id is from the latest cost Show.
                    OnReceivBtn(costTable.id);
                });
            }
        }
        else
        {
            PNGs.SetImage(receiveBtn.GetComponent<Image>(), "button_greys", true);
        }
    }

}
