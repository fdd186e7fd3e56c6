/*
 * View for the energy-key popup, showing the two key templates side by side. Refresh sets the two
 * icons once and then calls RefreshNum, which the logic object calls again after an item is used
 * or after the shop closes. RefreshNum writes the held counts, relabels each button as buy or use
 * depending on whether any item data exists for its template, and shows the discount label only
 * when a discount was read in Awake and at least one key must be bought.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections.Generic;
using legend.battle.logic;

public class UIBuyEnergy : Libra.Unity.UI.BaseUGUI {

    #region ui events

    [SerializeField]
    private Button m_BtnUseSmall;

    [SerializeField]
    private Button m_BtnUseBig;

    [SerializeField]
    private Button m_BtnEsc;

    public UnityAction onTapPurchase = delegate { };

    /// <summary>
    /// Write-only: each assignment adds another listener to the button instead of replacing the
    /// previous one.
    /// </summary>
    public UnityAction onTapEsc {
        set {
            m_BtnEsc.onClick.AddListener(value);
        }
    }

    public UnityAction onTapUseSmall {
        set {
            m_BtnUseSmall.onClick.AddListener(value);
        }
    }
    public UnityAction onTapUseBig {
        set {
            m_BtnUseBig.onClick.AddListener(value);
        }
    }

    #endregion

    #region editor components
    [SerializeField]
    private Libra.Unity.UI.ComIcon m_ComSmallIcon;

    [SerializeField]
    private Libra.Unity.UI.ComIcon m_ComBigIcon;

    [SerializeField]
    private ComLabel m_TxtCost;

    [SerializeField]
    private Text m_TxtHaveSmallNum;

    [SerializeField]
    private Text m_TxtHaveBigNum;

    [SerializeField]
    private Text m_TxtDiscount;
    #endregion

    private bool m_smallHaveToBuy = false;
    private bool m_bigHavetoBuy = false;
    /// <summary>
    /// Read once in Awake, so a discount that starts or ends while the popup is open is not
    /// reflected.
    /// </summary>
    private bool hasDiscount = false;
    

    #region operations
    public void Refresh()
    {
        m_ComSmallIcon.SetupIcon(
            LegendItemIcon.Create(
            BaseTxtItemData.Create(22001, 1)));
        m_ComBigIcon.SetupIcon(
            LegendItemIcon.Create(
            BaseTxtItemData.Create(22002, 1)));
         RefreshNum();
    }

    public void RefreshNum()
    {
        int smallNum = GameData.GetInstance().GetItemTotalByTemplateId(22001);
        int bigNum = GameData.GetInstance().GetItemTotalByTemplateId(22002);


        // Both lines use the same localized prefix, followed by a space and the count.
        m_TxtHaveSmallNum.text = LocalizationManager.GetInstance().GetString("${UI_CHA_47}") + " " + smallNum.ToString();
        m_TxtHaveBigNum.text = LocalizationManager.GetInstance().GetString("${UI_CHA_47}") + " " + bigNum.ToString();


        List<BaseTxtItemData> list = GameData.GetInstance().GetItemDataByTemplateId(22001);
        if (list.Count > 0)
        {
            ChangeSmallBtnToUse();
            m_smallHaveToBuy = false;
        }
        else
        {
            ChangeSmallBtnToBuy();
            m_smallHaveToBuy = true;
        }

        list = GameData.GetInstance().GetItemDataByTemplateId(22002);
        if (list.Count > 0)
        {
            ChangeBigBtnToUse();
            m_bigHavetoBuy = false;
        }
        else
        {
            ChangeBigBtnToBuy();
            m_bigHavetoBuy = true;
        }

        // Example: with a discount, no small key and some big keys, m_smallHaveToBuy is true and
        // the label shows; with both keys held, it is hidden even with a discount.
        if (!hasDiscount)
        {
            m_TxtDiscount.gameObject.SetActive(false);
        }
        else if (m_smallHaveToBuy == true || m_bigHavetoBuy == true)
        {
            m_TxtDiscount.gameObject.SetActive(true);
        }
        else 
        {    
            m_TxtDiscount.gameObject.SetActive(false);
        }

        
    }

    private void Awake() {
        hasDiscount = EnergyMarketReader.GetInstance().HasDiscount();
    }

    public void ChangeSmallBtnToBuy()
    {
        // The text changed is the first Text found under the button, so the button's child layout
        // decides which label is rewritten.
        m_BtnUseSmall.GetComponentInChildren<Text>().text = LocalizationManager.GetInstance().GetString("${LOC_CONFIRM_19}");
    }

    public void ChangeSmallBtnToUse()
    {
        m_BtnUseSmall.GetComponentInChildren<Text>().text = LocalizationManager.GetInstance().GetString("${UI_EQU_43}");
    }

    public void ChangeBigBtnToBuy()
    {
        m_BtnUseBig.GetComponentInChildren<Text>().text = LocalizationManager.GetInstance().GetString("${LOC_CONFIRM_19}");  
    }

    public void ChangeBigBtnToUse()
    {
        m_BtnUseBig.GetComponentInChildren<Text>().text = LocalizationManager.GetInstance().GetString("${UI_EQU_43}");
    }

    #endregion
}
