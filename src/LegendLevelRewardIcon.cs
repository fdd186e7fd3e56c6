/*
 * Turns growth table rows into reward icons. Create makes one icon per row and gives every icon
 * the same receive callback. OnView hands the row to the ComLevelRewardItem inside the shown icon
 * and forwards its receive taps to ReceivBtnEvent.
 */
using System.Collections.Generic;
using UnityEngine;
using Libra.Unity.UI;

/// <summary>
/// レベル報酬
/// </summary>
public class LegendLevelRewardIcon : IconView {

    public delegate void OneParamFunc(g.txt.TXTFactory.TXTgrowth table);
    public OneParamFunc ReceivBtnEvent;

    private g.txt.TXTFactory.TXTgrowth growthTable;
    private ComLevelRewardItem mComLevelRewardItem;

    private LegendLevelRewardIcon(g.txt.TXTFactory.TXTgrowth table) {
        growthTable = table;
    }

    //表示されたとき呼ばれます。
    public override void OnView(){

        mComLevelRewardItem = comIcon.GetComponentInChildren<ComLevelRewardItem>();
        mComLevelRewardItem.SetData(growthTable);
        // The lambda reads ReceivBtnEvent when the button is tapped, so reassigning the callback
        // after OnView still takes effect.
        mComLevelRewardItem.onReceiveBtn = (g.txt.TXTFactory.TXTgrowth table)=>{
            ReceivBtnEvent(table);
        };
    }

    //複数データから、まとめて作るときに利用。
    public static List<IconView> Create(List<g.txt.TXTFactory.TXTgrowth> tableList,LegendLevelRewardIcon.OneParamFunc func) {

        List<IconView> iconList = new List<IconView>();
        foreach (g.txt.TXTFactory.TXTgrowth j in tableList)
        {
            IconView icon = new LegendLevelRewardIcon(j);
            // obj holds the row that this icon represents.
            icon.obj = j;
            (icon as LegendLevelRewardIcon).ReceivBtnEvent = func;
            iconList.Add(icon);
        }
        return iconList;
    }

}
