/*
 * Displays one growth-reward row: a localized title and description, up to five reward icons, and
 * a claim button whose look and action depend on player state. The first SetData call clones five
 * icon slots from the template. Later calls reuse those slots, fill them in the order gem, money,
 * item1, item2, item3, and hide the rest. The button is grey when the player's level is below the
 * row's level. It is grey with the received label when any growth record already has that level.
 * Otherwise it is green and calls onReceiveBtn with the stored table.
 */
using System;
using System.Collections.Generic;
using Libra.Unity;
using Libra.Unity.UI;
using UnityEngine;
using UnityEngine.UI;

public class ComLevelRewardItem : ComIcon {

    public Text titleTxt;
    public Text descriptionTxt;
    public Button receiveBtn;

    public Transform rewardParentTransForm;
    public GameObject tempelateItem;
    
    private g.txt.TXTFactory.TXTgrowth growthTable;
    private List<GameObject> rewardList = new List<GameObject>();
    
    /// <summary>
    /// Guards the one-time creation of the five pooled slots, so repeated SetData calls on the same
    /// row reuse them instead of adding more children.
    /// </summary>
    private bool isRewardListOver = false;

    public delegate void OneParamFunc(g.txt.TXTFactory.TXTgrowth table);

    /// <summary>
    /// Invoked from the claim button with growthTable as it stands at click time.
    /// </summary>
    public OneParamFunc onReceiveBtn;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

        
    }

    public void SetData(g.txt.TXTFactory.TXTgrowth table) {
        
        if (!isRewardListOver)
        {
            // Five slots covers the five reward kinds checked below (gem, money and three items),
            // so every possible icon has a slot.
            for (int i = 0; i < 5; i++)
            {
                GameObject obj = ResourcesLoad.CloneAsset(tempelateItem);
                obj.transform.SetParent(rewardParentTransForm);
                obj.transform.localScale = Vector3.one;
                rewardList.Add(obj);
            }
            isRewardListOver = true;
        }
        

        // Stored so the click listener reads the table passed to the latest SetData call.
        growthTable = table;

        titleTxt.text = LocalizationManager.GetInstance().GetString(table.title);
        descriptionTxt.text = LocalizationManager.GetInstance().GetString(table.desc);

        //创建icon数据
        List<Libra.Unity.UI.IconView> listIcon = new List<Libra.Unity.UI.IconView>();
        // A zero field means that reward is absent. Icons are appended in fixed order, so with gem
        // 10, money 0 and item1 set, slot 0 holds the gem and slot 1 holds item1.
        if (table.gem != 0)
        {
            var gemData = new GemData(table.gem);
            listIcon.Add(LegendItemIcon.Create(gemData, false));
        }
        if (table.money != 0)
        {
            var moneyData = new MoneyData(table.money);
            listIcon.Add(LegendItemIcon.Create(moneyData, false));
        }
        if (table.item1 != 0)
        {
            // The configured item count is narrowed to short for BaseTxtItemData.Create.
            var item1Data = BaseTxtItemData.Create(table.item1, (short)table.item_num1, false, 0);
            listIcon.Add(LegendItemIcon.Create(item1Data, false));
        }
        if (table.item2 != 0)
        {
            var item2Data = BaseTxtItemData.Create(table.item2, (short)table.item_num2, false, 0);
            listIcon.Add(LegendItemIcon.Create(item2Data, false));
        }
        if (table.item3 != 0)
        {
            var item3Data = BaseTxtItemData.Create(table.item3, (short)table.item_num3, false, 0);
            listIcon.Add(LegendItemIcon.Create(item3Data, false));
        }

        //根据icon数据赋给组件
        for (int i = 0; i < 5; i++)
        {
            // Slots beyond the icon count are hidden. For example, with 2 icons, slots 0 and 1 are
            // shown and slots 2 to 4 are deactivated.
            if (i < listIcon.Count )
            {
                rewardList[i].GetComponent<ComIcon>().SetupIcon(listIcon[i]);
                // Equipment and character icons get no count overlay. Every other icon's data is
                // cast to IItemData to read its count for the white "Num" sub-view.
                if(!(listIcon[i].obj is EquipmentData) && !(listIcon[i].obj is CharacterData)) {
                    rewardList[i].GetComponent<ComIcon>().AddSubView ("Num", new LegendSubNumIcon (((IItemData)listIcon[i].obj).GetCount(), "FFFFFFFF"));

                }
                

                rewardList[i].transform.SetParent(rewardParentTransForm);
                rewardList[i].gameObject.SetActive(true);
            }
            else
            {
                rewardList[i].gameObject.SetActive(false);
            }
        }

        // Listeners are cleared first because the row is reused. Without this, listeners from
        // earlier calls would stay attached alongside new ones.
        receiveBtn.onClick.RemoveAllListeners();
        // The default claim label is reset on every call. Only the already-received case
        // overwrites it below.
        receiveBtn.GetComponentInChildren<Text>().text = LocalizationManager.GetInstance().GetString("${UI_ACH_12}");

        // Reaching the row's level is inclusive: a player at exactly table.level qualifies. Below
        // it, the button stays grey with no listener.
        if (GameData.GetInstance().playerLv >= table.level) {

            bool isReceived = false;

            // A null growths collection counts as nothing received yet. A growth record is matched
            // to this row by level alone.
            if (GameData.GetInstance().Player.growths != null)
            {
                foreach (var item in GameData.GetInstance().Player.growths.Values())
                {
                    if(item.level == table.level)
                    {
                        isReceived = true;
                        break;
                    }
                }
            }

            if (isReceived)
            {
                PNGs.SetImage(receiveBtn.GetComponent<Image>(), "button_greys", true);
                receiveBtn.GetComponentInChildren<Text>().text = LocalizationManager.GetInstance().GetString("${UI_ACH_15}");
            }
            else
            {
                PNGs.SetImage(receiveBtn.GetComponent<Image>(), "button_greene", true);
                receiveBtn.onClick.AddListener(() =>
                {
                    onReceiveBtn(growthTable);
                });
            }
        }
        else
        {
            PNGs.SetImage(receiveBtn.GetComponent<Image>(), "button_greys", true);
        }

    }

}
