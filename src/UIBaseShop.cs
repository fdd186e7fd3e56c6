/*
 * Renders a market shop. Refresh copies ShopData into texts, price icons, backgrounds and the
 * goods grid, and loads the 3D backdrop once. Goods taps reach onPurchaseGoods only while
 * purchaseTimes is above zero, and the refresh button calls onTapRefresh. Update writes the
 * countdown text every frame and fires onAutoRrefresh once when the countdown reports time up; the
 * next Refresh re-arms it.
 */
using Libra;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Libra.Unity.UI;
using Libra.Unity;

public class UIBaseShop : MonoBehaviour
{
    [SerializeField]
    private Transform m_SceneRoot;

    [SerializeField]
    private Button m_BtnEsc;

    [SerializeField]
    private Button m_BtnRefresh;

    [SerializeField]
    private Text m_TxtCountdown;

    [SerializeField]
    private Text m_TxtRefreshPrice;

    [SerializeField]
    private Text m_TxtTitleBg;

    [SerializeField]
    private GameObject m_TimeRefreshPanel;

    [SerializeField]
    private ResFuncScript m_ResFuncScript;

    [SerializeField]
    private Image m_ImgPriceType;

    [SerializeField]
    private Image m_ImgTitleBg;

    [SerializeField]
    private Image m_ImgBg;

    [SerializeField]
    private Image m_ImgLeftShadow;

    [SerializeField]
    private Image m_ImgRightShadow;

    [SerializeField]
    private ComIconLayoutGroup m_Layout;

    [SerializeField]
    private Image m_ImgRefreshPrice;

    /// <summary>
    /// Null until the first Refresh, and Update does nothing while it is null.
    /// </summary>
    private ShopData m_ShopData;
    /// <summary>
    /// Set after onAutoRrefresh fires and cleared by Refresh. It stops the callback from firing
    /// every frame while isTimeUp stays true.
    /// </summary>
    private bool m_IsAutoRrefresh;
    private GameObject m_3DBgPrefab;

    public PurchaseGoods onPurchaseGoods = goodsData => { };

    /// <summary>
    /// Each assignment adds another listener, and earlier ones are kept.
    /// </summary>
    public UnityAction onTapEsc
    {
        set
        {
            m_BtnEsc.onClick.AddListener(value);
        }
    }

    public UnityAction onAutoRrefresh = () => { };

    public UnityAction onTapRefresh = () => { };

    public delegate void PurchaseGoods(GoodsData goodsData);

    public void Refresh(ShopData shopData)
    {
        m_ShopData = shopData;

        m_ResFuncScript.resType = shopData.normalCoinType;
        // Prefixing string.Empty turns the number into text, so a refreshPrice of 50 shows as
        // "50".
        m_TxtRefreshPrice.text = string.Empty + shopData.refreshPrice;
        m_TxtTitleBg.text = shopData.shopTitleText;

        PNGs.SetImage(m_ImgPriceType, shopData.normalPriceIconSpriteName);
        PNGs.SetImage(m_ImgBg, shopData.bgIconSpriteName);
        PNGs.SetImage(m_ImgTitleBg, shopData.titleBgIconSpriteName);
        PNGs.SetImage(m_ImgLeftShadow, shopData.bgShadowIconSpriteName);
        PNGs.SetImage(m_ImgRightShadow, shopData.bgShadowIconSpriteName);
        PNGs.SetImage(m_ImgRefreshPrice, shopData.refreshPriceIconSpriteName);

        var goodsList = shopData.goodsList;
        // A null goods list leaves the previously built grid on screen.
        if (goodsList != null)
        {
            m_Layout.SetIconData(LegendGoodsIcon.CreateViewList(goodsList));
            m_Layout.Build();
        }

        m_IsAutoRrefresh = false;

        // Loaded only on the first Refresh, so later calls keep this backdrop even if
        // shop3DBGPrefabPath differs.
        if (m_3DBgPrefab == null)
        {
            m_3DBgPrefab = ResourcesLoad.LoadAsset(shopData.shop3DBGPrefabPath);
            m_3DBgPrefab.transform.SetParent(m_SceneRoot);
            m_3DBgPrefab.transform.localPosition = Vector3.zero;
            m_3DBgPrefab.transform.localScale = Vector3.one;
        }
    }

    public void SetRefreshTimePanel(bool enable)
    {
        m_BtnRefresh.gameObject.SetActive(enable);
        m_TimeRefreshPanel.gameObject.SetActive(enable);
    }

    private void Awake()
    {
        // Wired once in Awake, so selection and the refresh button work before any Refresh call.
        var comSelect = ComSelect.Build<ComSingleSelectOnlyTap>(gameObject);
        comSelect.onSelect = (iconView) =>
        {
            var goodsData = (GoodsData)iconView.obj;
            // Goods with no purchases left ignore the tap.
            if (goodsData.purchaseTimes > 0)
            {
                onPurchaseGoods(goodsData);
            }
        };
        m_Layout.SetSelectHandler(comSelect);

        m_BtnRefresh.onClick.AddListener(() =>
        {
            onTapRefresh();
        });
    }

    private void Update()
    {
        if (m_ShopData != null)
        {
            var countDownData = m_ShopData.countDownData;
            m_TxtCountdown.text = countDownData.remainingTimeStr;
            if (!m_IsAutoRrefresh && countDownData.isTimeUp)
            {
                onAutoRrefresh();
                m_IsAutoRrefresh = true;
            }
        }
    }
}
