/*
 * Fiend shop view: one layout lists shop materials with owned counts and names, the other lists
 * goods that can be bought. Tapping a goods icon opens a confirmation dialog and, on confirm,
 * raises onPurchaseGoods with the package id. Refresh flushes both layouts after a purchase
 * updates the player data.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Libra;
using Libra.Unity.UI;

public class UIFiendShop : BaseUGUI, ComIconLayoutGroup.IUpdateHandler {

	public delegate void PurchaseGoods (int id);

	[SerializeField]
	private Button escBtn;
	[SerializeField]
	private ComIconLayoutGroup m_ItemLayout;
	[SerializeField]
	private ComIconLayoutGroup m_EquipLayout;

	/// <summary>
	/// No-op defaults let Awake's handlers invoke these before a controller assigns them.
	/// </summary>
	public PurchaseGoods onPurchaseGoods=delegate(int obj) {	};
	public UnityEngine.Events.UnityAction onEsc=delegate() {	};

	void Awake(){

		// Only the goods layout gets this tap handler, so material icons do not open the purchase
		// dialog.
		ComSingleSelectOnlyTap comSelect = ComSelect.Build< ComSingleSelectOnlyTap >(this.gameObject);
		comSelect.onSelect = delegate(IconView iconView) {
			FiendShopGoodsData goodsData=(FiendShopGoodsData)iconView.obj;
			LegendRoot.GetInstance().PopQueryDialog(LocalizationManager.GetInstance().GetString("${UI_WARNING_8}"),delegate(Libra.AlertDialog alertDialog, byte whichButton, int dialogId) {
				// Button 1 confirms; the dialog is cancelled whichever button was pressed.
				if(whichButton == 1){
					onPurchaseGoods(goodsData.PackageID);
				}
				alertDialog.Cancel();
			});
		};
		m_EquipLayout.SetSelectHandler(comSelect);
		escBtn.onClick.AddListener(delegate() {
			onEsc();
		});

	}

	void Update(){

	}
	public void UpdateIconView(Dictionary< IconView, ComIcon > dic){
		foreach(var pair in dic){
			object obj=pair.Key.obj;
			ComIcon comIcon=pair.Value;
			if(obj is BaseTxtItemData) {
				BaseTxtItemData itemData = (BaseTxtItemData)obj;
				// Shows how many of this item the player currently holds.
				comIcon.AddSubView("Num",new LegendSubNumIcon(GameData.GetInstance().GetItemTotalByTemplateId(itemData.itemid),"FFFFFFFF"));
				comIcon.AddSubView("Name", new LegendSubNameIcon(itemData.name));
			}
			if(obj is FiendShopGoodsData){
				(comIcon as ComFiendShopGoods).Refresh( (FiendShopGoodsData)obj);
			}
		}
	}
	
	public void Init(){
		m_ItemLayout.SetIconData (LegendItemIcon.Create(GameData.GetInstance().GetFiendShopMaterialList()));
		m_EquipLayout.SetIconData(LegendFiendGoodsIcon.CreateViewList(GameData.GetInstance().GetFiendShopGoodsList()));
		m_ItemLayout.SetUpdateHandler(this);
		m_ItemLayout.Build(true);
		m_EquipLayout.SetUpdateHandler(this);
		m_EquipLayout.Build(true);

	}
	public void Refresh(){
		m_ItemLayout.Flush ();
		m_EquipLayout.Flush ();
	}
}
