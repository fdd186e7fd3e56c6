/*
 * Checks whether the character and item slots have room, and pops a grid-purchase dialog when one
 * is full. Static dialog handlers send the player either to the character list or item bag, or to
 * the shop. Choosing a character opens its education screen, and closing that screen refreshes the
 * character list kept in a static field.
 */
using System;
using UnityEngine;
using g.formula;
using com.tellaren.legend.net.protocol;
using Libra;

public class GridChecker
{
	static LogicCharacterList m_LogicCharacterList;
	
	/**
	 * 检查角色栏和物品栏是否已满 
	 * 
	 * @return TRUE 格子数足够; FALSE 格子已满
	 */
	public static bool CheckGridNum ()
	{
		// Checks run in order and stop at the first full grid, so only one purchase popup appears,
		// and a full item grid is not reported while the character grid is also full.
		if (!CheckCharacterGrid ()) {
			return false;
		}
		
		if (!CheckItemGrid ()) {
			return false;
		}
		
		return true;
	}
	
	public static bool CheckCharacterGrid ()
	{
		// 检查是否角色栏已满
		if (GameData.GetInstance ().IsCharacterGridNumLacking ()) {
			LegendRoot.GetInstance ().PopPurchaseGrid (LogicLackGrid.GridType.Character);
			return false;
		} else {
			Debug.Log ("角色栏未满");
			return true;
		}
	}
	
	public static bool CheckItemGrid ()
	{
		Debug.Log ("实际数量：" + GameData.GetInstance ().Player.items.Count);
		foreach (var item in GameData.GetInstance().Player.items) {
			Debug.Log("= = = =:" + item.id + " " + item.itemId);
		}
		
		Debug.Log ("基础格子:" + (int)GFormula.runFormula (ConstantData.Frm_Item_Base, new double[0]));
		Debug.Log ("附加：" + GameData.GetInstance ().Player.extendItemGridNum);
		// 检查是否物品栏已满
		if (GameData.GetInstance ().IsItemGridNumLacking ()) {
			LegendRoot.GetInstance ().PopPurchaseGrid (LogicLackGrid.GridType.Item);
			return false;
		} else {
			Debug.Log ("物品栏未满");
			return true;
		}
	}
	
	static void OnCharacterGridDialogClick (AlertDialog alertDialog, byte whichButton, int dialogId)
	{
		alertDialog.Cancel ();
		
		if (whichButton == 1) {
			Debug.Log ("前往角色界面");
			// Kept static so OnCloseCharacterEDU can refresh this same list once the education
			// screen it led to closes.
			m_LogicCharacterList = new LogicCharacterList ();
			m_LogicCharacterList.onSelectCharacter = new UIBaseCharacterList.SelectCharacter (OnSelectCharacter);
			LegendRoot.GetInstance ().ActiveObj (m_LogicCharacterList);
		} else {
			Debug.Log ("前往商店");
			LegendRoot.GetInstance ().PopIAPShop ();
		}
	}
	
	static void OnItemGridDialogClick (AlertDialog alertDialog, byte whichButton, int dialogId)
	{
		alertDialog.Cancel ();
		
		// Button 1 opens the item bag; any other button leads to the shop.
		if (whichButton == 1) {
			Debug.Log ("前往物品界面");
			LegendRoot.GetInstance ().ActiveObj (new LogicItemBag ());
		} else {
			Debug.Log ("前往商店");
			LegendRoot.GetInstance ().PopIAPShop ();
		}
	}
	
	static void OnSelectCharacter (CharacterData charData)
	{
		LogicCharacterEDU logic_char_edu = new LogicCharacterEDU (charData);
		logic_char_edu.onObjDestroy = new Action (OnCloseCharacterEDU);
		
		LegendRoot.GetInstance ().ActiveObj (logic_char_edu);
	}
	
	static void OnCloseCharacterEDU ()
	{
		m_LogicCharacterList.RefreshData ();
	}
}
