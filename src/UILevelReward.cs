/*
 * View for level growth rewards. SetLevelRewardList copies the table rows into a list, builds
 * icons wired to ReceiveReward and lays them out. ReceiveReward forwards the chosen row to
 * receiveRewardEvent when a handler is set.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections.Generic;
using Libra.Unity.UI;
using static g.txt.TXTFactory;
using legend.battle.logic;
public class UILevelReward : BaseUGUI
{
    [SerializeField] private ComIconLayoutGroup m_Layout;
    [SerializeField] Button escBtn;

    /// <summary>
    /// The setter only adds a listener, so assigning twice leaves both handlers on the button.
    /// </summary>
    public UnityAction onEscBtn
    { set { escBtn.onClick.AddListener(value); } }

    public delegate void OneParamFunc(TXTgrowth table);
    public OneParamFunc receiveRewardEvent;

	// Use this for initialization
	void Start ()
    {
    }
	
	// Update is called once per frame
	void Update ()
    {
        
    }

    public void SetLevelRewardList(Dictionary<int, TXTgrowth> tableDic)
    {
        List<TXTgrowth> rewardList = new List<TXTgrowth>();

        // The icon order follows the dictionary's value enumeration, with no sorting applied.
        foreach(TXTgrowth table in tableDic.Values)
        {
            rewardList.Add(table);
        }

        List<IconView> iconList = LegendLevelRewardIcon.Create(rewardList, ReceiveReward);

        m_Layout.SetIconData(iconList);
        // The layout is built only after the icon data has been set, so every call replaces what
        // the layout shows with the new icons.
        m_Layout.Build(false, false);
    }

    public void ReceiveReward(TXTgrowth table)
    {
        // With no subscriber the tap is ignored rather than raising an error.
        if(receiveRewardEvent != null)
        {
            receiveRewardEvent(table);
        }
    }
}
