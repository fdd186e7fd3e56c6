/*
 * View for the grid purchase: Refresh fills in the title, the current and next totals and the
 * price for a grid type, and Awake guards the OK button so that onTapOk runs only when the gem
 * count covers that price.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class UIBuyGrid : MonoBehaviour {
    #region editor components
    [SerializeField]
    private Text m_TxtTitle;

    [SerializeField]
    private Text m_TxtCurrentGrid;

    [SerializeField]
    private Text m_TxtNextGrid;

    [SerializeField]
    private ComLabel m_TxtPrice;

    [SerializeField]
    private Button m_BtnOk;

    [SerializeField]
    private Button m_BtnEsc;
    #endregion

    #region ui events
    /// <summary>
    /// Public field replaced by the logic object; the empty default lets the OK guard invoke it
    /// before anything is assigned.
    /// </summary>
    public UnityAction onTapOk = delegate { };

    public UnityAction onTapEsc {
        set {
            m_BtnEsc.onClick.AddListener(value);
        }
    }
    #endregion

    /// <summary>
    /// Set only by Refresh, so before Refresh it is 0 and the OK guard passes for any non-negative
    /// gem count.
    /// </summary>
    private int m_Price;

    #region operations
    public void Refresh(LogicLackGrid.GridType gridType) {
        switch(gridType) {
            case LogicLackGrid.GridType.Character :
                m_TxtTitle.text = LocalizationManager.GetInstance().GetString("${LOC_CONFIRM_9}");
                m_TxtCurrentGrid.text = "" + GameData.GetInstance().GetCharacterGridTotal();
                m_TxtNextGrid.text = "" + GameData.GetInstance().GetNextCharacterGridTotal();
                
                m_Price = GameData.GetInstance().GetBuyCharacterGridPrice();
                
                break;
            case LogicLackGrid.GridType.Item:
            case LogicLackGrid.GridType.Equipment:
                m_TxtTitle.text = LocalizationManager.GetInstance().GetString("${LOC_CONFIRM_17}");
                m_TxtCurrentGrid.text = "" + GameData.GetInstance().GetItemGridTotal();
                m_TxtNextGrid.text = "" + GameData.GetInstance().GetNextItemGridTotal();
                
                m_Price = GameData.GetInstance().GetBuyItemGridPrice();

                break;
        }

        // The label compares the price with the gem count at refresh time, while the OK guard
        // re-reads gems when clicked.
        m_TxtPrice.SetLabelCompare(m_Price, GameData.GetInstance().gem);
    }

    private void Awake() {
        m_BtnOk.onClick.AddListener(delegate {
            // Strictly less-than: with a price of 50, 30 gems shows the warning and exactly 50
            // proceeds to onTapOk.
            if (GameData.GetInstance().gem < m_Price) {
                LegendRoot.GetInstance().PopConfirmDialog(
                    LocalizationManager.GetInstance().GetString("${UI_WARNING_5}"));
            } else {
                onTapOk();
            }
        });
    }
    #endregion
}
