/*
 * Shop screen that lists purchasable goods in a ComIconLayoutGroup, filtered by three toggles.
 * Awake installs an IapFilter as the layout's filter and this component as its supplemental-icon
 * source. Taps go through a single-select handler: sold-out goods raise a warning, IAP goods go
 * straight to onPurchaseGoods, and other goods first ask for confirmation. Refresh with a purchase
 * type loads the goods and turns on the matching toggle, whose listener sets the filter and
 * rebuilds.
 */
using Libra;
using Libra.Unity;
using Libra.Unity.UI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace com.tellaren.legend
{
    public class UIIap : MonoBehaviour, ComIconLayoutGroup.ISupplementalIcon
    {
        [SerializeField]
        private Button m_BtnEsc;
        /// <summary>
        /// Each assignment adds another listener to the button rather than replacing the previous
        /// one.
        /// </summary>
        public UnityAction onTapEsc
        {
            set
            {
                m_BtnEsc.onClick.AddListener(value);
            }
        }
        public delegate void PurchaseGoods(IapGoodsData goodsData);
        /// <summary>
        /// An empty default means a purchase tap before any subscriber exists does nothing.
        /// </summary>
        public PurchaseGoods onPurchaseGoods = delegate (IapGoodsData a) { };
        [SerializeField]
        private ComIconLayoutGroup m_Layout;
        [SerializeField]
        private Toggle m_TglGem;
        [SerializeField]
        private Toggle m_TglGold;
        [SerializeField]
        private Toggle m_TglFunction;
        [SerializeField]
        private Animator[] m_AnimClose;
        //金手指次數
        [SerializeField]
        private ComLabel m_LabelGoldFingerTimes;

        /// <summary>
        /// Created in Awake after the toggle listeners are added; those listeners read it only when
        /// a toggle changes.
        /// </summary>
        IapFilter m_IapFilter;

        private class IapFilter : ComIconLayoutGroup.IFilterHandler
        {
            public enum FilterType
            {
                Gem,
                Gold,
                Function
            }
            public FilterType m_FilterType;

            public void Init()
            {
            }
            public void SetFilter(FilterType filterType)
            {
                m_FilterType = filterType;
            }
            /// <summary>
            /// Returns true when the goods' purchase type differs from the one the current filter
            /// keeps. Gem pairs with IAP, Gold with Gold and Function with Function; any other
            /// filter value returns false.
            /// </summary>
            public bool IsFilter(IconView iconView)
            {
                IapGoodsData iapGoodsData = (IapGoodsData)iconView.obj;
                switch (m_FilterType)
                {
                    case FilterType.Gem:
                        return iapGoodsData.purchaseType != IapGoodsData.PurchaseType.IAP;
                    case FilterType.Gold:
                        return iapGoodsData.purchaseType != IapGoodsData.PurchaseType.Gold;
                    case FilterType.Function:
                        return iapGoodsData.purchaseType != IapGoodsData.PurchaseType.Function;
                }
                return false;
            }
        }
        #region ComIconLayoutGroup.ISupplementalIcon
        /// <summary>
        /// Reported to the layout through ISupplementalIcon, together with CreateSupplementalIcon,
        /// which returns empty grid icons.
        /// </summary>
        public int GetMinIconCount()
        {
            return 8;
        }
        public IconView CreateSupplementalIcon()
        {
            return LegendIapGridIcon.CreateEmptyIcon();
        }
        #endregion

        public void SetGoldFingerTimes(int times)
        {
            m_LabelGoldFingerTimes.SetLabel(LocalizationManager.GetInstance().GetString("${UI_SHOP_5}", times));
        }

        /// <summary>
        /// Does not call Build itself; the toggle's onValueChanged listener does. Unity fires that
        /// listener only when isOn actually changes, so no build runs if the matching toggle is
        /// already on.
        /// </summary>
        public void Refresh(IapGoodsData.PurchaseType iapType)
        {
            m_Layout.SetIconData(LegendIapGoodsIcon.CreateViewList(GameData.GetInstance().GetIapGoodsList()));

            switch (iapType)
            {
                case IapGoodsData.PurchaseType.IAP:
                    m_TglGem.isOn = true;
                    break;

                case IapGoodsData.PurchaseType.Gold:
                    m_TglGold.isOn = true;
                    break;
                case IapGoodsData.PurchaseType.Function:
                    m_TglFunction.isOn = true;
                    break;
            }

        }
        /// <summary>
        /// Reloads the goods and rebuilds under whichever filter is already set, without touching
        /// the toggles.
        /// </summary>
        public void Refresh()
        {
            m_Layout.SetIconData(LegendIapGoodsIcon.CreateViewList(GameData.GetInstance().GetIapGoodsList()));
            m_Layout.Build();
        }
        public void PlayClose()
        {
            foreach (Animator anim in m_AnimClose)
            {
                // Sends the Close trigger to each Animator in m_AnimClose and returns without
                // waiting for the animations.
                anim.SetTrigger("Close");
            }
        }
        private void Awake()
        {
            // Each listener acts only when its toggle turns on; the off event of the previously
            // active toggle is ignored.
            m_TglGem.onValueChanged.AddListener((isOn) =>
            {
                if (isOn)
                {
                    m_IapFilter.SetFilter(IapFilter.FilterType.Gem);
                    m_Layout.Build();
                }
            });
            m_TglGold.onValueChanged.AddListener((isOn) =>
            {
                if (isOn)
                {
                    m_IapFilter.SetFilter(IapFilter.FilterType.Gold);
                    m_Layout.Build();
                }
            });
            m_TglFunction.onValueChanged.AddListener((isOn) =>
            {
                if (isOn)
                {
                    m_IapFilter.SetFilter(IapFilter.FilterType.Function);
                    m_Layout.Build();
                }
            });
           
            // The gold-finger label starts hidden; SetGoldFingerTimes only sets its text.
            m_LabelGoldFingerTimes.gameObject.SetActive(false);
            m_IapFilter = new IapFilter();
            m_Layout.SetFilterHandler(m_IapFilter);
            m_Layout.SetSupplementalIcon(this);

            ComSingleSelectOnlyTap onlyTapSelect = ComSelect.Build<ComSingleSelectOnlyTap>(gameObject);
            {
                onlyTapSelect.onSelect = delegate (IconView iconView)
                {
                    IapGoodsData goodsData = (IapGoodsData)iconView.obj;
                    // Sold-out goods show only a confirm dialog with no callback and never reach
                    // onPurchaseGoods.
                    if (goodsData.soldout)
                    {
                        LegendRoot.GetInstance().PopConfirmDialog
                        (
                            LocalizationManager.GetInstance().GetString("${UI_WARNING_68}"),
                            null,
                            -1
                        );
                        return;
                    }
                    else
                    {
                        // IAP goods skip the confirmation. Other purchase types call
                        // onPurchaseGoods only when button 1 is pressed in the query dialog, and
                        // the dialog is cancelled either way.
                        if (goodsData.purchaseType == IapGoodsData.PurchaseType.IAP)
                        {
                            onPurchaseGoods(goodsData);
                        }
                        else
                        {
                            LegendRoot.GetInstance().PopQueryDialog
                            (
                                LocalizationManager.GetInstance().GetString("${UI_WARNING_8}"),
                                delegate (Libra.AlertDialog alertDialog, byte whichButton, int dialogId)
                                {
                                    if (whichButton == 1)
                                    {
                                        onPurchaseGoods(goodsData);
                                    }
                                    alertDialog.Cancel();
                                },
                                -1
                            );
                        }
                    }

                };
            }
            m_Layout.SetSelectHandler(onlyTapSelect);
        }
    }
}
