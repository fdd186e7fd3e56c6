/*
 * Lists the instances whose drops contain a given item and forwards a tapped, unlocked instance
 * through onSelectInstance; tapping a locked one shows a warning dialog instead. Awake creates the
 * single-select handler that Build passes to the layout group, so Build needs Awake to have run
 * first.
 */
using UnityEngine;
using UnityEngine.UI;
using Libra.Unity.UI;
using System.Collections.Generic;

public class UISearchMaterial : MonoBehaviour, ComIconLayoutGroup.ISupplementalIcon {
    #region editor components
    [SerializeField]
    private Button m_BtnEsc;

    [SerializeField]
    private ComIconLayoutGroup m_InstanceListLayout;
    #endregion

    #region ui events
    public delegate void InstanceDelegate(InstanceData data);
    public InstanceDelegate onSelectInstance = delegate(InstanceData a) { };

    public UnityEngine.Events.UnityAction onTapEsc {
        set {
            m_BtnEsc.onClick.AddListener(value);
        }
    }
    #endregion

    private ComSingleSelectOnlyTap m_Select;

    public void Build(BaseTxtItemData itemData) {
        List<InstanceData> list = GameData.GetInstance().GetIntancesContainsThisItem(itemData);

        // Icon views come from CreateViewList over the InstanceData list, which the select handler
        // later reads back from each view's obj.
        m_InstanceListLayout.SetIconData(LegendInstanceIcon.CreateViewList(list));
        m_InstanceListLayout.SetSelectHandler(m_Select);
        m_InstanceListLayout.SetSupplementalIcon(this);
        m_InstanceListLayout.Build(true);
    }
    
    /// <summary>
    /// These two methods answer the layout group's ISupplementalIcon calls: a minimum icon count of
    /// 3, and a LegendInstanceGridIcon for each extra icon it creates.
    /// </summary>
    public int GetMinIconCount() {
        return 3;
    }

    public Libra.Unity.UI.IconView CreateSupplementalIcon() {
        return new LegendInstanceGridIcon();
    }

    private void Awake() {
        m_Select = ComSelect.Build<ComSingleSelectOnlyTap>(gameObject, true);

        m_Select.onSelect = delegate(Libra.Unity.UI.IconView iconView) {
            InstanceData data = (InstanceData)iconView.obj;
            if (data.isUnlock) {
                onSelectInstance(data);
            } else {
                LegendRoot.GetInstance()
                    .PopConfirmDialog(LocalizationManager.GetInstance().GetString("${UI_BAT_6}"));
            }
        };
    }
}
