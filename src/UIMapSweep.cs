/*
 * Sweep dialog that wires the close, once and ten buttons through write-only properties, lists
 * reward items, and forwards background taps to onBG. Each property setter adds a listener rather
 * than replacing one, so assigning twice attaches two handlers.
 */
using System.Collections.Generic;
using Libra.Unity.UI;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using Libra.Unity;
using com.tellaren.legend.net.protocol;

public class UIMapSweep : BaseUGUI
{
    public delegate void OnBG();

    public Button closeBtn;
    public Button onceBtn;
    public Button tenBtn;

    public Text onceEnergyText;
    public Text tenEnergyText;

    public ComIconLayoutGroup m_ItemLayout;

    public Image BG;

    public OnBG onBG;

    public UnityAction onTapEsc
    {
        set
        {
            closeBtn.onClick.AddListener(value);
        }
    }

    public UnityAction onTapOnce
    {
        set
        {
            onceBtn.onClick.AddListener(value);
        }
    }
    public UnityAction onTapTen
    {
        set
        {
            tenBtn.onClick.AddListener(value);
        }
    }

    public void RefreshUI(List<PItem> itemList) {
        // Width is 120 per item and height is fixed at 100. For example, three items give a 360 by
        // 100 group.
        m_ItemLayout.SetLayoutGroupSize(itemList.Count * 120, 100);
        m_ItemLayout.SetIconData(LegendItemIcon.Create(BaseTxtItemData.Create(itemList), false));
        m_ItemLayout.Build(true, false);
    }

    void Awake()
    {
        // The background tap is registered once in Awake. OnBGObj does nothing while onBG is null.
        AddBtnDelegateEvent(BG.gameObject, new EventTriggerListener.VoidDelegate(OnBGObj));
    }

    private void OnBGObj(GameObject obj) {
        if (onBG != null) {
            onBG();
        }
    }
}
