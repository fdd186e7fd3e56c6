/*
 * Turns cumulative purchase rows or cumulative cost rows into reward icons that share one view
 * component. The constructor that is used sets the type code and fills only the matching table
 * field. OnView shows that table and forwards receive taps, together with the type code, to
 * onReceivBtn. This lets one callback serve both kinds of list.
 */
using System.Collections.Generic;
using UnityEngine;
using Libra.Unity.UI;

/// <summary>
/// カイソー報酬
/// </summary>
public class LegendPurchaseAndCostIcon : IconView
{
    public delegate void TwoIntParamFunc(int type,int id);
    public TwoIntParamFunc onReceivBtn;

    /// <summary>
    /// The type code is set only by the constructors: 1 means purchaseTable is filled, 2 means
    /// costTable is filled. The other table field stays null.
    /// </summary>
    private int type;//1是cumulativepurchase 2是cumulativecost
    private g.txt.TXTFactory.TXTcumulativepurchase purchaseTable;
    private g.txt.TXTFactory.TXTcumulativecost costTable;

    private ComPurchaseAndCost m_ComPurchargeAndCost;
    private LegendPurchaseAndCostIcon(g.txt.TXTFactory.TXTcumulativepurchase table) {
        purchaseTable = table;
        type = 1;
    }
    private LegendPurchaseAndCostIcon(g.txt.TXTFactory.TXTcumulativecost table) {
        costTable = table;
        type = 2;
    }

    void Start () {
		
	}
	
	void Update () {
		
	}

    //表示されたとき呼ばれます。
    public override void OnView(){

        m_ComPurchargeAndCost = comIcon.GetComponentInChildren<ComPurchaseAndCost>();
        // Any type other than 1 takes the cost branch. Only 1 and 2 can be set here.
        if (type == 1)
        {
            m_ComPurchargeAndCost.Show(purchaseTable);
            // The callback is looked up when the tap happens. A null onReceivBtn makes the tap do
            // nothing.
            m_ComPurchargeAndCost.OnReceivBtn = (int id) =>
            {
                if (onReceivBtn != null)
                {
                    // For example, tapping the purchase row with id 7 calls onReceivBtn(1, 7). The
                    // same tap on a cost row gives (2, 7).
                    onReceivBtn(1, id);
                }
            };
        }
        else
        {
            m_ComPurchargeAndCost.Show(costTable);
            m_ComPurchargeAndCost.OnReceivBtn = (int id) =>
            {
                if (onReceivBtn != null)
                {
                    onReceivBtn(2, id);
                }
            };
        }
    }

    //複数データから、まとめて作るときに利用。
    public static List<IconView> Create(List<g.txt.TXTFactory.TXTcumulativepurchase> tableList, LegendPurchaseAndCostIcon.TwoIntParamFunc func) {

        // Makes one purchase icon per row, in list order, and gives each the same callback. An
        // empty list returns an empty list.
        List<IconView> iconList = new List<IconView>();
        foreach (g.txt.TXTFactory.TXTcumulativepurchase j in tableList)
        {
            IconView icon = new LegendPurchaseAndCostIcon(j);
            icon.obj = j;
            (icon as LegendPurchaseAndCostIcon).onReceivBtn = func;
            iconList.Add(icon);
        }
        return iconList;
    }

    //複数データから、まとめて作るときに利用。
    public static List<IconView> Create(List<g.txt.TXTFactory.TXTcumulativecost> tableList, LegendPurchaseAndCostIcon.TwoIntParamFunc func) {

        // Works like the purchase overload, but each icon uses type 2 and shows a cost row.
        List<IconView> iconList = new List<IconView>();
        foreach (g.txt.TXTFactory.TXTcumulativecost j in tableList)
        {
            IconView icon = new LegendPurchaseAndCostIcon(j);
            icon.obj = j;
            (icon as LegendPurchaseAndCostIcon).onReceivBtn = func;
            iconList.Add(icon);
        }
        return iconList;
    }

}
