/*
 * View for cumulative recharge and spending rewards. Two toggles switch between the purchase
 * table, reported as type 1, and the cost table, type 2; each reports its choice through
 * onSelectType and updates the description text. The owner then passes the matching table to
 * SetPurchaseList or SetCostRewardData, which lay out one icon per row. A claim on any icon comes
 * back through ReceiveReward to onReceiveReward.
 */
using UnityEngine;
using Libra.Unity.UI;
using UnityEngine.UI;
using System.Collections.Generic;
using g.txt;
using UnityEngine.Events;
using static g.txt.TXTFactory;

public class UIRechargeReward : BaseUGUI
{
    [SerializeField]
    ComIconLayoutGroup m_Layout;
	[SerializeField]
	Button escBtn;
	[SerializeField]
	Toggle costToggle;
	[SerializeField]
	Toggle purchaseToggle;
	[SerializeField]
	Text descTxt;
	
	public TwoParamFunc onReceiveReward; 
	public OneParamFunc onSelectType;
	
	/// <summary>
	/// Each assignment adds another listener instead of replacing the previous one.
	/// </summary>
	public UnityAction onEscBtn {set{ escBtn.onClick.AddListener(value); } }	
	
	// Use this for initialization
	void Start () {
		 

	}
	/// <summary>
	/// The listeners are added before isOn is set, so turning the toggle on raises the purchase
	/// handler. If the toggle is already on, no event fires.
	/// </summary>
	public void ToggleInit(){
		purchaseToggle.onValueChanged.AddListener(HandleTglPurchase);
		costToggle.onValueChanged.AddListener(HandleTglCost);
		purchaseToggle.isOn = true;
	}
	private void HandleTglPurchase(bool isOn){
		if(isOn && onSelectType != null){
			onSelectType(1);
			descTxt.text = LocalizationManager.GetInstance().GetString("${UI_ACH_26}");
		}
	}
	private void HandleTglCost(bool isOn){
		if(isOn && onSelectType != null){
			onSelectType(2);
			descTxt.text = LocalizationManager.GetInstance().GetString("${UI_ACH_27}");
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void SetPurchaseList(Dictionary<int, TXTcumulativepurchase> tableDic){
		List<TXTcumulativepurchase> dataList = new List<TXTcumulativepurchase>();
		// Row order follows the dictionary's enumeration order, not the order of its keys.
		foreach(TXTcumulativepurchase data in tableDic.Values){
			dataList.Add(data);
		}
		var iconList = LegendPurchaseAndCostIcon.Create(dataList, ReceiveReward);
		m_Layout.SetIconData(iconList);
		m_Layout.Build(false, false);
	}
	public void SetCostRewardData(Dictionary<int, TXTcumulativecost> tableDic){
		List<TXTcumulativecost> dataList = new List<TXTcumulativecost>();
		foreach(TXTcumulativecost data in tableDic.Values){
			dataList.Add(data);
		}
		var iconList = LegendPurchaseAndCostIcon.Create(dataList, ReceiveReward);
		m_Layout.SetIconData(iconList);
		m_Layout.Build(false, false);
	}
	public void ReceiveReward(int type, int id){
		Debug.LogError("tyoe"+type+" id"+id);
		if(onReceiveReward != null){
			onReceiveReward(type, id);
		}
	}
	public delegate void OneParamFunc(int type);
	public delegate void TwoParamFunc(int type,int id);

}
