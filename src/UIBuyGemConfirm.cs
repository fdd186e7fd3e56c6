/*
 * Fills a confirm dialog for a gem purchase from IapGoodsData and exposes setters that add
 * listeners to the buy and escape buttons. SetData adds any event bonus to the base gem counts. It
 * then shows the total, paid and free counts together with the player's current gems, and for
 * month-card goods it overrides the total and free counts.
 */
using UnityEngine;
using UnityEngine.UI;
using Libra;

public class UIBuyGemConfirm : MonoBehaviour
{
    /// <summary>
    /// 宝石名称
    /// </summary>
    public Text nameText;

    /// <summary>
    /// 宝石数量
    /// </summary>
    public Text numText;

    /// <summary>
    /// 价格
    /// </summary>
    public Text priceText;

    /// <summary>
    /// 拥有数
    /// </summary>
    public Text haveNumText;

    public Text gemPayText;

    public Text gemFreeText;

    /// <summary>
    /// 购买按钮
    /// </summary>
    public Button buyBtn;

    /// <summary>
    /// esc按钮
    /// </summary>
    public Button escBtn;
    protected IapGoodsData m_GoodsData;

    /// <summary>
    /// Each assignment adds another listener; earlier ones stay attached.
    /// </summary>
    public UnityEngine.Events.UnityAction onEscBtn
    {
        set
        {
            escBtn.onClick.AddListener(value);
        }
    }

    public UnityEngine.Events.UnityAction onBuyBtn
    {
        set
        {
            buyBtn.onClick.AddListener(value);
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

    public void SetData(IapGoodsData goodsData)
    {
        m_GoodsData = goodsData;
        int addGem = 0;
        int addPayGem = 0;
        // With no iapEvent both extras stay zero, so the base counts are shown unchanged.
        if (goodsData.iapEvent != null)
        {
            addGem = goodsData.iapEvent.extraGem;
            addPayGem = goodsData.iapEvent.extraGemPay;
        }
        nameText.text = LocalizationManager.GetInstance().GetString(goodsData.name);
        // The total adds all four parts: with gem 100, gemPay 50, extraGem 10 and extraGemPay 5,
        // the total is 165, the paid count 55 and the free count 110.
        numText.text = LocalizationManager.GetInstance().GetString("${UI_SUM_36}", goodsData.gem + goodsData.gemPay + addGem + addPayGem);
        priceText.text = LocalizationManager.GetInstance().GetString(goodsData.priceTxt);
        haveNumText.text = GameData.GetInstance().gem.ToString();

        gemPayText.text = LocalizationManager.GetInstance().GetString("${UI_SUM_36}", goodsData.gemPay + addPayGem);
        gemFreeText.text = LocalizationManager.GetInstance().GetString("${UI_SUM_36}", goodsData.gem + addGem);
        // For a month card the total and free texts are overwritten with 6000 after being
        // computed; the paid text keeps its computed value.
        if (goodsData.iapType == IapGoodsData.IapType.MonthCard)
        {
            numText.text = LocalizationManager.GetInstance().GetString("${UI_SUM_36}", 6000);
            gemFreeText.text = LocalizationManager.GetInstance().GetString("${UI_SUM_36}", 6000);
        }
    }
}
