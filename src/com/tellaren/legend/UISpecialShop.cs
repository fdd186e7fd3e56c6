/*
 * Special-offer shop panel. Refresh pulls the offer and its countdown from GameData, fills the
 * description, discount and price texts, and lists the offer's items in a layout with an
 * ItemCountUpdate handler. Once Refresh has supplied countdown data, Update copies the
 * remaining-time text every frame. The purchase button passes the current offer to
 * onPurchaseGoods. Start shows the appear effect for two seconds, then switches to the loop
 * effect.
 */
using Libra.Unity.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Drarador.Unity.UI;

namespace com.tellaren.legend
{
    public class UISpecialShop : MonoBehaviour
    {
        [SerializeField]
        private Button m_BtnEsc;
        /// <summary>
        /// Adds a listener on each assignment; earlier listeners stay attached.
        /// </summary>
        public UnityAction onTapEsc
        {
            set
            {
                m_BtnEsc.onClick.AddListener(value);
            }
        }

        [SerializeField]
        private Button m_BtnPurhcase;
        [SerializeField]
        private Text m_TxtTime;
        [SerializeField]
        private Text m_ItemDesc;
        [SerializeField]
        private Text m_TxtOff;
        [SerializeField]
        private RichText m_TxtPrevPrice;
        [SerializeField]
        private RichText m_TxtCurPrice;
        [SerializeField]
        private ComIconLayoutGroup m_Layout;
        [SerializeField]
        private GameObject m_ObjAppearEffect;
        [SerializeField]
        private GameObject m_ObjLoopEffect;

        private CountDownData m_CountDownData;
        private IapGoodsData m_IapGoodsData;

        public delegate void PurchaseGoods(IapGoodsData goodsData);
        public PurchaseGoods onPurchaseGoods = delegate (IapGoodsData a) { };

        public void Refresh()
        {
            m_CountDownData = GameData.GetInstance().GetSpecialShopTimeLimit();
            m_IapGoodsData = GameData.GetInstance().GetSpecialShopItem();

            m_ItemDesc.text = LocalizationManager.GetInstance().GetString("${LOC_OTHER_3}",m_IapGoodsData.name);
            m_TxtOff.text = m_IapGoodsData.goodsExtraTxt;
            m_TxtPrevPrice.SetRichText(m_IapGoodsData.priceTxt);
            m_TxtCurPrice.SetRichText(m_IapGoodsData.offPriceTxt);
            m_Layout.SetIconData(LegendItemIcon.Create(m_IapGoodsData.itemList));
            m_Layout.SetUpdateHandler(new ItemCountUpdate());
            m_Layout.Build();

        }


        /// <summary>
        /// m_CountDownData stays null until Refresh, so the timer text is left untouched before
        /// then.
        /// </summary>
        private void Update()
        {
            if(m_CountDownData != null)
            {
                m_TxtTime.text = m_CountDownData.remainingTimeStr;
            }
        }
        private void Awake()
        {
            // Reads m_IapGoodsData at click time rather than when the listener is registered, so
            // it sends whatever the latest Refresh loaded, or null before any Refresh.
            m_BtnPurhcase.onClick.AddListener(()=> {
                onPurchaseGoods(m_IapGoodsData);
            });

            // Both effects start hidden here because Awake runs before Start, which then decides
            // when each one appears.
            m_ObjAppearEffect.SetActive(false);
            m_ObjLoopEffect.SetActive(false);
        }
        private IEnumerator Start()
        {
            m_ObjAppearEffect.SetActive(true);

            yield return new WaitForSeconds(2);

            m_ObjAppearEffect.SetActive(false);
            m_ObjLoopEffect.SetActive(true);
        }
    }
}
