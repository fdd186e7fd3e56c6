/*
 * Shows one in-app purchase offer. SetData fills the labels from the goods data, and a coroutine
 * started in Start calls CheckAndUpdateEvent once a second. That way the description, discount
 * banner and gem count follow any event that starts or ends. The gem count adds event bonus gems
 * to the base gems, except for month cards, which show a fixed amount.
 */
using Libra.Unity.UI;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ComIAPItem : MonoBehaviour
{
    public Text iapName;
    public Text iapDesc;
    public Text numText;
    public Text priceText;
    
    public IapGoodsData iapGoodsData;

    public Image icon;

    /// <summary>
    /// 具有折扣活动的标记
    /// </summary>
    public GameObject discountBanner;

    /// <summary>
    /// Runs while the GameObject is active; deactivating it, as Update does for the gift item,
    /// stops the loop.
    /// </summary>
    IEnumerator Start()
    {
        while (true)
        {
            CheckAndUpdateEvent();
            yield return new WaitForSeconds(1);
        }
    }

    /// <summary>
    /// 检查并跟新运营活动
    /// </summary>
    public void CheckAndUpdateEvent()
    {
        // Does nothing while no goods data has been set.
        if (iapGoodsData != null)
        {
            iapGoodsData.UpdateEventStatus();
            int gemNum = 0;
            if (iapGoodsData.iapEvent != null)
            {
                //如果有运营活动，加上运营活动赠送的钻石
                gemNum = iapGoodsData.iapEvent.extraGem + iapGoodsData.iapEvent.extraGemPay;
                //物品描述信息可能关联运营活动
                iapDesc.text = LocalizationManager.GetInstance().GetString(iapGoodsData.iapEvent.txtIapEvent.event_desc);
                gemNum = iapGoodsData.iapEvent.extraGem + iapGoodsData.iapEvent.extraGemPay;
                discountBanner.SetActive(true);
            }
            else
            {
                iapDesc.text = LocalizationManager.GetInstance().GetString(iapGoodsData.desc);
                discountBanner.SetActive(false);
            }

            if (iapGoodsData.iapType == IapGoodsData.IapType.MonthCard)
            {
                numText.text = "x6000";
            }
            else
            {
                // For example, 300 base gems, 30 paid gems and an event adding 50 and 10 show as
                // x390.
                numText.text = "x" + (iapGoodsData.gem + iapGoodsData.gemPay + gemNum).ToString();
            }
        }

    }

    void Update()
    {
        // Unlike CheckAndUpdateEvent, this reads iapGoodsData without a null check, so SetData
        // must run before the first frame. The two gift ids hide the item once the player's
        // promotion reports buyGrowth.
        if (iapGoodsData.iapid == "com.tellanor.ios.j3.gift01" || iapGoodsData.iapid == "com.tellanor.android.j3.gift01")
        {
            if (gameObject.activeSelf && GameData.GetInstance().Player.PPromotion != null && GameData.GetInstance().Player.PPromotion.buyGrowth)
            {
                gameObject.SetActive(false);
            }
        }
    }

    public void SetData(IapGoodsData iapGoodsData)
    {
        this.iapGoodsData = iapGoodsData;
        this.iapName.text = iapGoodsData.name;
        this.iapDesc.text = LocalizationManager.GetInstance().GetString(iapGoodsData.desc);
        int gemNum = 0;

        if (iapGoodsData.iapEvent != null)
        {
            //如果有运营活动，加上运营活动赠送的钻石
            gemNum = iapGoodsData.iapEvent.extraGem + iapGoodsData.iapEvent.extraGemPay;
            //物品描述信息可能关联运营活动
            this.iapDesc.text = LocalizationManager.GetInstance().GetString(iapGoodsData.iapEvent.txtIapEvent.event_desc);
            discountBanner.SetActive(true);
        }
        else
        {
            discountBanner.SetActive(false);
        }

        if (iapGoodsData.iapType == IapGoodsData.IapType.MonthCard)
        {
            numText.text = "x6000";
        }
        else
        {
            numText.text = "x" + (iapGoodsData.gem + iapGoodsData.gemPay + gemNum).ToString();
        }
        // Price and name are set only here; the once-a-second check does not refresh them.
        this.priceText.text = iapGoodsData.priceTxt;

        if (iapGoodsData.iapid == "com.tellanor.ios.j3.gift01" || iapGoodsData.iapid == "com.tellanor.android.j3.gift01")
        {
            Libra.Unity.UI.PNGs.SetImage(icon, "180205_icon_chengzhangbaochou", true);
            icon.gameObject.transform.localScale = Vector3.one * 1.3f;
        }
    }
}
