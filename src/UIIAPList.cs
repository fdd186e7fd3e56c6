/*
 * On Start, wraps each IAP table entry together with the player's charge event info and adds a
 * cloned template item for it. A click refreshes that entry's moon card expiry, then either shows
 * a localized sold-out dialog or passes the data to onItem.
 */
using UnityEngine;
using Libra.Unity.UI;
using UnityEngine.UI;
using UnityEngine.Events;
using static g.txt.TXTFactory;
using System.Collections.Generic;
using legend.battle.logic;

public class UIIAPList : BaseUGUI
{
	public Transform itemParent;
	public GameObject templateObj;
	public delegate void OnItem (IapGoodsData iapGoodsData);
	public OnItem onItem;
	public Button escBtn;

	public UnityAction onEscBtn
	{
		set { escBtn.onClick.AddListener(value); }
	}

	// Use this for initialization
	void Start ()
	{
		// Items appear in the order the IAP reader enumerates its values.
		Dictionary <int, TXTiap>.ValueCollection.Enumerator iter = IapReader.GetInstance ().GetEnumerator ();
		while (iter.MoveNext()) {
			TXTiap iap = iter.Current;
			IapGoodsData iapGoodsData = new IapGoodsData (iap, GameData.GetInstance ().Player.chargeEventInfo);
			SetItem (iapGoodsData);
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void SetItem (IapGoodsData iapGoodsData)
	{
		GameObject ins = GameObject.Instantiate (templateObj)as GameObject;
		ins.SetActive (true);
		ins.transform.SetParent (itemParent);
		ins.transform.localScale = Vector3.one;
		ins.GetComponent<ComIAPItem> ().SetData (iapGoodsData);
		AddBtnDelegateEvent (ins, OnItemEvent);
	}

	void OnItemEvent (GameObject obj)
	{
		// Without an onItem subscriber nothing happens, not even the sold-out dialog.
		// UpdateMoonCardExpired runs first, so any change it makes is in place before soldout is
		// read.
		if (onItem != null) {
			IapGoodsData iapGoodsData = obj.GetComponent <ComIAPItem> ().iapGoodsData;
			iapGoodsData.UpdateMoonCardExpired();
			if (iapGoodsData.soldout) {
				LegendRoot.GetInstance ().PopConfirmDialog (LocalizationManager.GetInstance().GetString("${UI_SHOP_22}"));
				return;
			}
	
			onItem (iapGoodsData);
				}
			}
}
