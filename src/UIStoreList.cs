/*
 * Sets up a shared background mask and a store image, reusing scene objects found by name or else
 * creating them from prefabs, then builds one store entry per market table row. Event and
 * collection stores appear only within their open window by network time, yet every row goes into
 * storeDataList. SetPreOpen must be called before Start for a store to open automatically.
 * MoveBigImages detaches and hides the shared objects.
 */
using UnityEngine;
using Libra.Unity.UI;
using UnityEngine.UI;
using UnityEngine.Events;
using static g.txt.TXTFactory;
using System.Collections.Generic;
using legend.battle.logic;
using System;

public class UIStoreList : BaseUGUI
{
	public Transform itemParent;
	public GameObject templateObj;
	public delegate void OnItem (StoreData storeData);
	public OnItem onItem;
	public Button escBtn;
	protected List<StoreData> storeDataList = new List<StoreData> ();
	protected int preOpenId = -1;
	public GameObject bg;
	public GameObject imagePanel;
	GameObject bgObj;
	GameObject imageObj;

	public UnityAction onEscBtn {
		set { escBtn.onClick.AddListener (value); }
	}

	/// <summary>
	/// Detaches both shared objects to the scene root and disables their Images. The next Start can
	/// find them again by name and enables them. It relies on Start having run first, since both
	/// fields are null before that.
	/// </summary>
	public void MoveBigImages ()
	{
		bgObj.transform.parent = null;
		bgObj.GetComponent<Image> ().enabled = false;
		imageObj.transform.parent = null;
		imageObj.GetComponent<Image> ().enabled = false;
	}

	void Start ()
	{
		// GameObject.Find only matches active objects. A fresh clone is renamed so that later
		// lookups find it.
		bgObj = GameObject.Find ("BG_MASK");
		if (bgObj == null) {
			bgObj = Util3D.CreatePrefabGameObject ("UI/System/BgMask", string.Empty);
		}

		bgObj.name = "BG_MASK";
		bgObj.transform.parent = bg.transform;
		// Zero offsets make the mask fill the bg rect when its anchors stretch.
		bgObj.GetComponent<RectTransform> ().offsetMin = Vector3.zero;
		bgObj.GetComponent<RectTransform> ().offsetMax = Vector3.zero;
		bgObj.GetComponent<RectTransform> ().localScale = Vector3.one;
		bgObj.transform.SetAsFirstSibling ();

		imageObj = GameObject.Find ("STORE_IMAGE");
		if (imageObj == null) {
			imageObj = Util3D.CreatePrefabGameObject ("UI/System/StoreImage", string.Empty);
		}

		imageObj.name = "STORE_IMAGE";
		imageObj.transform.parent = imagePanel.transform;
		RectTransform imageRect = imageObj.GetComponent<RectTransform> ();
		imageRect.localPosition = new Vector3 (-235, 0, 0);
		imageRect.pivot = new Vector2 (0.5f, 0.5f);
		imageRect.anchorMin = new Vector2 (1, 0.5f);
		imageRect.anchorMax = new Vector2 (1, 0.5f);
		imageRect.localScale = Vector3.one * 1.12f;
		// Below an aspect of 1.6, for example 4:3 at 1.33, the image moves to x -325 at scale
		// 1.15. A 16:9 screen at 1.78 keeps -235 and 1.12.
		if (Screen.width * 1f / Screen.height < 1.6f) {
			imageRect.localPosition = new Vector3 (-325, 0, 0);
			imageRect.localScale = Vector3.one * 1.15f;
		}
		bgObj.GetComponent<Image> ().enabled = true;
		imageObj.GetComponent<Image> ().enabled = true;

		Dictionary <int, TXTmarketmanager> table = MarketManagerReader.GetInstance ().GetMarketList ();
		using (Dictionary<int, TXTmarketmanager>.ValueCollection.Enumerator iter = table.Values.GetEnumerator()) {
			TXTmarketmanager market = null;
			while (iter.MoveNext()) {
				market = iter.Current;
				StoreData storeData = new StoreData ();
				storeData.Init (market);
				if (storeData.storeType == ShopData.ShopType.Event || storeData.storeType == ShopData.ShopType.Collection) {
					DateTime now = TimeUtil.GetNetworkTime ();
					// Open time is inclusive and close time is exclusive.
					if (now >= storeData.openTime && now < storeData.closeTime) {
						SetItem (storeData);
					}
				} else {
					SetItem (storeData);
				}
				storeDataList.Add (storeData);
			}
		}

		// preOpenId indexes storeDataList, which follows table order and includes hidden stores,
		// not the displayed items. An index outside the list throws.
		if (preOpenId != -1) {
			if (onItem != null) {
				onItem (storeDataList [preOpenId]);
			}
		}
	}

	public void SetPreOpen (int index)
	{
		preOpenId = index;
	}	

	void Update ()
	{
	
	}

	public void SetItem (StoreData sd)
	{
		GameObject ins = GameObject.Instantiate (templateObj) as GameObject;
		ins.SetActive (true);
		ins.transform.SetParent (itemParent);
		ins.transform.localScale = Vector3.one;
		ins.GetComponent<ComStoreItem> ().SetData (sd);
		AddBtnDelegateEvent (ins, OnItemEvent);
	}

	void OnItemEvent (GameObject obj)
	{
		if (onItem != null) {
			// Entries the player's level does not unlock ignore clicks without any message.
			if (GameData.GetInstance ().playerLv < obj.GetComponent <ComStoreItem> ().storeData.unlockLevel) {
				return;
			}
			onItem (obj.GetComponent <ComStoreItem> ().storeData);
		}
	}

}
