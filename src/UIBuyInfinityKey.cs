/*
 * View for the infinity-key purchase: Refresh shows the key icon with its value, the cost against
 * current gems and the remaining purchase count, and Awake guards the purchase button.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class UIBuyInfinityKey : Libra.Unity.UI.BaseUGUI {
    #region editor components
    [SerializeField]
    private Button m_BtnPurchase;

    [SerializeField]
    private Button m_BtnEsc;

    [SerializeField]
    private Libra.Unity.UI.ComIcon m_ComIcon;

    [SerializeField]
    private ComLabel m_TxtCost;

    [SerializeField]
    private Text m_TxtPurchaseTimes;
    #endregion

    #region ui events
    /// <summary>
    /// Replaced by the logic object; the empty default lets the guard call it before one is
    /// assigned.
    /// </summary>
    public UnityAction onTapPurchase = delegate { };

    public UnityAction onTapEsc {
        set {
            m_BtnEsc.onClick.AddListener(value);
        }
    }
    #endregion
    
    #region operations
    public void Refresh() {
        int value_ = GameData.GetInstance().GetValueByPurchasingInfinityKey();
        m_ComIcon.SetupIcon(LegendItemIcon.Create(new InfinityKeyData(value_)));
        // The same value feeds both the icon data and the white number overlay added under the key
        // "value".
        m_ComIcon.AddSubView("value", new LegendSubNumIcon(value_, "FFFFFFFF"));
        m_TxtCost.SetLabelCompare(GameData.GetInstance().GetPurchaseInfinityKeyCost(), GameData.GetInstance().gem);
        
        m_TxtPurchaseTimes.text = LocalizationManager.GetInstance().GetString("${LOC_CONFIRM_2}",
            GameData.GetInstance().GetRemainingPurchaseInfinityKeyTimes());
    }

    private void Awake() {
        m_BtnPurchase.onClick.AddListener(delegate {
            // Cost and gems are read again on every click rather than cached from Refresh, so the
            // check follows the current totals.
            if (GameData.GetInstance().gem < GameData.GetInstance().GetPurchaseInfinityKeyCost()) {
                LegendRoot.GetInstance().PopConfirmDialog(
                    LocalizationManager.GetInstance().GetString("${UI_WARNING_5}"));
            } else {
                onTapPurchase();
            }
        });
    }
    #endregion
}
