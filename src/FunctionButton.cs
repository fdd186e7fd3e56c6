/*
 * Wires the attached button to a purchase popup chosen by funcType at click time: gold and gem
 * open the IAP shop, and energy opens the energy purchase.
 */
using UnityEngine;
using Libra;
using UnityEngine.UI;

[RequireComponent (typeof(Button))]
public class FunctionButton : MonoBehaviour
{
	public enum FunctionType
	{
		Gold, // 金币
		Gem, // 幻晶
		Energy, // 耐力
	}
	
	public FunctionType funcType;
	
	void Awake ()
	{
		Button btn = GetComponent<Button> ();
		
		btn.onClick.AddListener (delegate() {
			switch (funcType) {
			case FunctionType.Gem:
			case FunctionType.Gold:
					LegendRoot.GetInstance().PopIAPShop();
				break;
			case FunctionType.Energy:
					LegendRoot.GetInstance().PopPurchaseEnergy();
				break;
			}
		}
		);
	}
}
