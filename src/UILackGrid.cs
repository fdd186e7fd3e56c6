/*
 * Pairs a popup controller with its view for when a character or item grid is short of space. The
 * controller loads the UILackGrid prefab and wires three buttons: Esc finishes, Manager opens the
 * character, equipment or item list for the stored GridType, and Extend opens LogicBuyGrid for the
 * same type. The view's Refresh writes the used/total count and the localized texts for that type.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class LogicLackGrid : Libra.Unity.UI.LIBUnityUIObj<UILackGrid> {
    /// <summary>
    /// Item and Equipment show the same item grid counts and buy the same item grid, but Manager
    /// opens a different screen for each.
    /// </summary>
    public enum GridType {
        Character       = 0,
        Item            = 1,
        Equipment       = 2,
    }

    private GridType m_GridType;

    public LogicLackGrid(GridType gridType) {
        m_GridType = gridType;
    }

    protected override void OnCreate() {
        base.OnCreate();

        SetPrefab("UI/UILackGrid");

        UIScript.onTapEsc = new UnityAction(Finish);
        UIScript.onTapManager = new UnityAction(delegate {
            Libra.LIBObj obj = null;
            switch(m_GridType) {
                case GridType.Character:
                    obj = new LogicCharacterEDUList();
                    break;
                case GridType.Equipment:
                    obj = new LogicEquipmentBag();
                    break;
                case GridType.Item:
                    obj = new LogicItemBag();
                    break;
            }
            LegendRoot.GetInstance().ActiveObj(obj);
        });
        UIScript.onTapExtend = new UnityAction(delegate {
            LegendRoot.GetInstance().ActiveObj(new LogicBuyGrid(m_GridType));
        });
    }

    /// <summary>
    /// Because this runs on each update rather than once, counts changed by the opened bag or buy
    /// screen show up without extra callbacks.
    /// </summary>
    protected override void OnUpdate() {
        base.OnUpdate();
        UIScript.Refresh(m_GridType);
    }

    protected override bool GetPop() {
        return true;
    }
}

public class UILackGrid : MonoBehaviour {
    #region editor components
    [SerializeField]
    private Text m_TxtTitle;

    [SerializeField]
    private Text m_TxtTips1;

    [SerializeField]
    private Text m_TxtTips2;

    [SerializeField]
    private Text m_TxtManager;

    [SerializeField]
    private Text m_TxtExtend;

    [SerializeField]
    private Text m_TxtGridNum;

    [SerializeField]
    private Button m_BtnManager;

    [SerializeField]
    private Button m_BtnExtend;

    [SerializeField]
    private Button m_BtnEsc;
    #endregion
    
    #region ui events
    /// <summary>
    /// Setter-only properties: each assignment adds one more listener to the button, so assigning
    /// twice makes the button run both.
    /// </summary>
    public UnityAction onTapManager {
        set {
            m_BtnManager.onClick.AddListener(value);
        }
    }

    public UnityAction onTapExtend {
        set {
            m_BtnExtend.onClick.AddListener(value);
        }
    }

    public UnityAction onTapEsc {
        set {
            m_BtnEsc.onClick.AddListener(value);
        }
    }
    #endregion
    
    #region operations
    /// <summary>
    /// Example for Character: 48 characters in a 50-slot grid shows "48/50"; the extend label uses
    /// the same text key as the UIBuyGrid title for that type.
    /// </summary>
    public void Refresh(LogicLackGrid.GridType gridType) {
        switch(gridType) {
            case LogicLackGrid.GridType.Character:
                m_TxtGridNum.text = GameData.GetInstance().GetCharacterTotal() + "/" + GameData.GetInstance().GetCharacterGridTotal();
                m_TxtTitle.text = LocalizationManager.GetInstance().GetString("${LOC_CONFIRM_13}");
                m_TxtTips1.text = LocalizationManager.GetInstance().GetString("${LOC_CONFIRM_14}");
                m_TxtTips2.text = LocalizationManager.GetInstance().GetString("${LOC_CONFIRM_15}");
                m_TxtManager.text = LocalizationManager.GetInstance().GetString("${LOC_CONFIRM_16}");
                m_TxtExtend.text = LocalizationManager.GetInstance().GetString("${LOC_CONFIRM_9}");
                break;
            case LogicLackGrid.GridType.Item:
            case LogicLackGrid.GridType.Equipment:
                m_TxtGridNum.text = GameData.GetInstance().GetItemTotal() + "/" + GameData.GetInstance().GetItemGridTotal();
                m_TxtTitle.text = LocalizationManager.GetInstance().GetString("${LOC_CONFIRM_4}");
                m_TxtTips1.text = LocalizationManager.GetInstance().GetString("${LOC_CONFIRM_5}");
                m_TxtTips2.text = LocalizationManager.GetInstance().GetString("${LOC_CONFIRM_7}");
                m_TxtManager.text = LocalizationManager.GetInstance().GetString("${LOC_CONFIRM_8}");
                m_TxtExtend.text = LocalizationManager.GetInstance().GetString("${LOC_CONFIRM_17}");
                break;
        }
    }
    #endregion
}
