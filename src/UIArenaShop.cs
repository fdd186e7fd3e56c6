/*
 * Arena shop window with eight item slots taken from the controller's market table. Start fills
 * each slot's item id and maximum count, then hooks the buttons. ItemInit reads mController, so
 * SetController must run before Start. Update rewrites the held arena score every frame.
 */
using UnityEngine;
using Libra.Unity.UI;
using UnityEngine.UI;
using g.txt;
using legend.battle.logic;
using Libra.Unity;
using com.tellaren.legend.net.protocol;
using legend.ConstantEnum;
using g.save;
using g.utils;
using static g.txt.TXTFactory;

public class UIArenaShop : BaseUGUI
{
    [SerializeField]
    private Button escBtn;
    [SerializeField]
    private Button refrehBtn;
    private UIArenaShopController mController;

    [SerializeField]
    private Button[] ItemBtns = new Button[8];
    [SerializeField]
    private Text[] ItemId = new Text[8];
    [SerializeField]
    private Text[] ItemNum = new Text[8];
    [SerializeField]
    private Text[] ItemNeedScore = new Text[8];
    [SerializeField]
    private Text AllScore;
    public void SetController(UIArenaShopController controller)
    {
        mController = controller;
        
    }
	void Start ()
    {
        ItemInit();
        escBtn.onClick.AddListener(OnEsc);
        refrehBtn.onClick.AddListener(OnReresh);
	}
	
	void Update ()
    {
        // Rebuilt every frame, so score changes from a purchase response show up without a
        // separate refresh.
        AllScore.text = "持有积分：" + GameData.GetInstance().Player.arenaScore;
    }

    private void ItemInit()
    {
        for (int i = 0; i < 8; i++)
        {
            TXTarenamarket temp = mController.arenaMarketTable[i];
            ItemId[i].text = "item_id:" + temp.item_id.ToString();
            ItemNum[i].text = "数量:" + temp.item_num_max.ToString();

            AddBtnDelegateEvent(ItemBtns[i].gameObject, OnBuyItem);
        }
    }

    private void OnEsc()
    {
        mController.Esc();
    }
    private void OnReresh()
    {
    }
    /// <summary>
    /// Finds which slot was pressed by comparing GameObjects, then passes that slot index to the
    /// controller.
    /// </summary>
    private void OnBuyItem(GameObject obj)
    {
        for (int i = 0; i < 8; i++)
        {
            if (obj == ItemBtns[i].gameObject)
            {
                mController.BuyItem(i);
                break;
            }
        }
    }
}
