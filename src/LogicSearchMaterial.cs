/*
 * Controls the popup that shows where an item can be found. Picking an instance in it opens the
 * instance-items popup for that instance.
 */
using UnityEngine;
using Libra.Unity.UI;

public class LogicSearchMaterial : LIBUnityUIObj<UISearchMaterial>
{
    BaseTxtItemData m_ItemData;

    public LogicSearchMaterial( BaseTxtItemData itemData )
    {
        m_ItemData = itemData;
    }

	protected override void OnCreate ()
    {
        base.OnCreate();

        SetPrefab("UI/SearchMaterial/UISearchMaterial");

        UIScript.onTapEsc = Finish;
        UIScript.onSelectInstance = ( InstanceData data )=>{

            LegendRoot.GetInstance().ActiveObj( new LogicInstanceItems(data) );
        };
        // Build runs after the callbacks are assigned, so the view already has them when it is
        // built.
        UIScript.Build(m_ItemData);            
	}
	

	protected override bool GetPop ()
    {
		return true;
	}
}
