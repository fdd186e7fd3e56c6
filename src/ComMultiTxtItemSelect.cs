/*
 * Selects text items with a count for each item and caps how many distinct items can be chosen.
 * m_IncludedCount maps each selected item to its count. A tap on a weapon, armor, helmet or
 * accessory adds one up to itemData.GetCount(). Other item types open a quantity picker whose
 * result replaces the count. Select redraws an icon from its count through the swappable
 * selectView and gives stackable items a "Delete" sub-view whose tap lowers the count by one.
 * DoMask masks the other icons once the distinct-item limit is reached, and onIncludeFinish runs
 * after each change.
 */
using UnityEngine;
using System.Collections.Generic;
using Libra.Unity.UI;
using UnityEngine.Events;

/////////////////////////默认使用的勾选类型///////////////////////////////////
public class ComMultiTxtItemSelect : ComSelect {

	public delegate bool ItemInclude(BaseTxtItemData itemData);
    public ItemInclude onCheckCanInclude = delegate(BaseTxtItemData itemData) { return true; };


	public delegate void VoidInclude();
	public VoidInclude onIncludeFinish = delegate() { };

    public delegate bool CheckBuyMultipleOverflow(GoodsData goodsData, int num);
    /// <summary>
    /// Handed unchanged to the quantity picker for items that are not equipment; it stays null
    /// unless a caller sets it.
    /// </summary>
    public CheckBuyMultipleOverflow onCheckBuyMultipleOverflow;

    public const int DEFAULT_MULTESELECT_LIMIT = 20;

	//已经被选择的数量的字典，每个页面一个，包含双方每个物品被装备的数量
	private Dictionary<BaseTxtItemData, int> m_IncludedCount = new Dictionary<BaseTxtItemData, int>();

	/// <summary>
	/// Draws the count on each icon: Select calls it on every count change, and OnDestroy calls its
	/// cleanup.
	/// </summary>
	public ISelectItemView selectView = new DefaultSelectItemView();
	
    //装备栏可容纳数
    private int m_SelectLimit = DEFAULT_MULTESELECT_LIMIT;
	/// <summary>
	/// Replaced by each OnIconRefresh; Select, Mask and OnDestroy look icons up here, so a tapped
	/// view must be in the latest dictionary.
	/// </summary>
	private Dictionary<IconView, ComIcon> m_IconViewDic = new Dictionary<IconView, ComIcon>();

    /// <summary>
    /// 是否可以返回到0个
    /// 可以是在选百搭消耗材料的时候用到
    /// </summary>
    public bool enableReturnToZero;

    /// <summary>
    /// The limit counts distinct items, that is dictionary keys, not the sum of their counts.
    /// </summary>
    public int selectLimit
    {
        get
        {
            return this.m_SelectLimit;
        }
        set
        {
            this.m_SelectLimit = value;
            RefreshMask();
        }
    }

	public Dictionary<BaseTxtItemData, int> GetIncludedCount() {
		return m_IncludedCount;
	}


	override protected void OnInit() {
		m_IncludedCount.Clear();
	}

	override protected void OnIconRefresh(Dictionary<IconView, ComIcon> dic) {
		m_IconViewDic = dic;
		foreach (KeyValuePair<IconView, ComIcon> obj in dic) {
            Select(obj.Key);

			ComTapObject comtap = ComTapObject.GetTouch(obj.Value.gameObject);
			// Overwrites the touch-down and long-touch handlers that ComSelect.UpdateIconView just
			// set, so the long-touch routing in the base class does not run for these icons; taps
			// still go through ComSelect.
			comtap.onTouchDown = TouchDownIcon;
			comtap.onLongTouch = LongTouchIcon;

		}
		RefreshMask();
	}

	override protected void OnTapIcon(IconView iconView) {
        Debug.Log("aaa" + m_SelectLimit);
		//判断可以装备几个

		//判断是不是可以批量购买


		BaseTxtItemData itemData = (BaseTxtItemData)iconView.obj;
		if (itemData != null) {
	
			// A missing key means the item is not selected, which is a count of 0.
			int count = m_IncludedCount.ContainsKey (itemData) ? m_IncludedCount [itemData] : 0;
			
			if (itemData.itemType == ConstantItemType.Weapon
				|| itemData.itemType == ConstantItemType.Armor
				|| itemData.itemType == ConstantItemType.Helmet
				|| itemData.itemType == ConstantItemType.Accessory) {

				int max = itemData.GetCount ();
				// Example: with GetCount() of 1 and enableReturnToZero, the first tap sets 1 and
				// the next tap clears the item. Without the flag, a tap at the maximum changes
				// nothing but still raises onIncludeFinish.
				if (count == max && enableReturnToZero) {
					DoMask(false);
					m_IncludedCount.Remove (itemData);
					Select(iconView);
				} else if (count < max) {
					// A new item needs a free slot under the limit; an item already counted can
					// keep rising even at the limit.
					if (m_IncludedCount.Count < m_SelectLimit || m_IncludedCount.ContainsKey(itemData)) {
						if(onCheckCanInclude(itemData)){
							if (!m_IncludedCount.ContainsKey (itemData)) {
								m_IncludedCount.Add (itemData, 0);
							}
							m_IncludedCount [itemData] ++;
							Select(iconView);
						}
						// When the new item fills the last slot, all unselected icons are masked.
						if (m_IncludedCount.Count == m_SelectLimit) {
							DoMask(true);
						}
					}
				} 

				if (onIncludeFinish != null) {
					onIncludeFinish();
				}
			}else{

                // Wraps the item in a gold-priced GoodsData so the buy-quantity panel serves as a
                // count picker. The cost panel is hidden, the minimum is 0, and the picker starts
                // at the current count.
                GoodsData goodsData = new GoodsData(GoodsData.GoodsType.Gold, itemData.price, itemData, 0, (int)itemData.PItem.num);
                LogicBuyMultipleGoods buyGoods = new LogicBuyMultipleGoods(goodsData);

                buyGoods.SetMinNum(0);
                buyGoods.SetCurrentNum(count);
                buyGoods.SetCostPanelEnable(false);

                buyGoods.SetCheckOverflow(this.onCheckBuyMultipleOverflow);
                // The count captured at tap time is what the picked value is compared with.
                buyGoods.BuyGoodsHandle = delegate(int buyNum, GoodsData gData) {

                    // A lower count is always taken; a higher one only within the limit and the
                    // include check, as a tap on equipment. A result of 0 removes the key
                    // afterwards, so zero entries never stay in the dictionary.
                    if (buyNum <= count || ((m_IncludedCount.Count < m_SelectLimit || m_IncludedCount.ContainsKey(itemData)) && onCheckCanInclude(itemData)))
                    {
                        m_IncludedCount[itemData] = buyNum;
                    }
                    // Example with limit 20 and 19 items: picking 3 of a new item adds the 20th
                    // key and masks the others. Picking 0 for a selected item unmasks the icons
                    // and frees its slot.
                    if (buyNum == 0)
                    {
                        DoMask(false);
                        m_IncludedCount.Remove(itemData);
                    }
                    else if (m_IncludedCount.Count >= m_SelectLimit)
                    {
                        DoMask(true);
                    }
                    Select(iconView);
                    if (onIncludeFinish != null)
                    {
                        onIncludeFinish();
                    }
                    // Closes the picker once its result has been applied.
                    buyGoods.Esc();
                };

                LegendRoot.GetInstance().ActiveObj(buyGoods);
			}

		}
	}
	
	override protected void OnDestroy() {
        // The touch teardown in ComSelect runs first; then the counts are dropped and the delete,
        // mask and selectView marks of each icon are removed.
        base.OnDestroy();
		m_IncludedCount.Clear();
		foreach (KeyValuePair<IconView, ComIcon> obj in m_IconViewDic) {
			m_IconViewDic[obj.Key].RemoveSubView("Delete");
			m_IconViewDic[obj.Key].RemoveSubView("Mask");
			selectView.OnDestroySelectView(m_IconViewDic[obj.Key]);
		}
	}

	#region TouchEvent
	private float m_LastTime = 0;
	private void TouchDownIcon(GameObject go) {
		m_LastTime = 0;
	}

	private void LongTouchIcon(GameObject go, float duration) {
		if (duration > m_LastTime) {
			//long touch here
		}
	}

	#endregion TouchEvent

	private void RefreshMask() {
		if (m_IncludedCount.Count >= m_SelectLimit) {
			
			DoMask(true);
		}else{
			DoMask(false);
		}
	}

	//被装备物品的"-"号删除事件
	private void DeleteCount(IconView icon) {
		BaseTxtItemData itemData = (BaseTxtItemData)icon.obj;
		//已经被装备的数量
		int count = m_IncludedCount.ContainsKey (itemData) ? m_IncludedCount [itemData] : 0;
		// A tap when nothing is counted changes nothing but still raises onIncludeFinish. Reaching
		// 0 removes the key, which frees a slot and unmasks icons that pass the include check.
		if (count > 0) {
			m_IncludedCount[itemData]--;
			Select(icon);
			if (m_IncludedCount [itemData] == 0) {
				DoMask(false);
				m_IncludedCount.Remove (itemData);
			}
		} 

		if (onIncludeFinish != null) {
			onIncludeFinish();
		}

	}

	#region Mask

	private void DoMask(bool visible) {
		if (visible) {
			foreach (KeyValuePair<IconView, ComIcon> obj in m_IconViewDic) {
				// At the limit, only counted items stay tappable so their counts can still change;
				// all others are masked with touch off.
				if (m_IncludedCount.ContainsKey(((BaseTxtItemData)(obj.Key.obj)))) {
					Mask(m_IconViewDic[obj.Key], false);
				}else{
					Mask(m_IconViewDic[obj.Key], true);

				}
			}
		}else{
			foreach (KeyValuePair<IconView, ComIcon> obj in m_IconViewDic) {
				
				BaseTxtItemData itemData =(BaseTxtItemData)obj.Key.obj;

				// Below the limit, masking depends only on onCheckCanInclude.
				if(onCheckCanInclude(itemData)){
					Mask(m_IconViewDic[obj.Key], false);
				}else{
					Mask(m_IconViewDic[obj.Key], true);
				}
			}
		}


	}

	private void Mask(ComIcon icon, bool visible) {
		ComTapObject comtap = ComTapObject.GetTouch(icon.gameObject);
		if (visible) {
			icon.AddSubView("Mask", new LegendSubMaskIcon());
			comtap.enableTouch = false;
		}else{
			icon.RemoveSubView("Mask");
			comtap.enableTouch = true;
		}
	}
    #endregion

    private void Select(IconView iconView) {
		BaseTxtItemData itemData = (BaseTxtItemData)iconView.obj;
		ComIcon icon = m_IconViewDic[iconView];

		int count = m_IncludedCount.ContainsKey (itemData) ? m_IncludedCount [itemData] : 0;
		// A count of 0 removes the delete button; non-stackable items never get one.
		if (count == 0) {
			icon.RemoveSubView("Delete");
		}else if(itemData.isCanStack){
			LegendSubDelIcon deliaon = new LegendSubDelIcon(iconView);
			deliaon.onTapDelCount = DeleteCount;
			icon.AddSubView("Delete", deliaon);
		}
		selectView.OnItemSelect(itemData, icon, count);
	}
	
	public class DefaultSelectItemView : ISelectItemView {

		public virtual void OnItemSelect(BaseTxtItemData itemData,ComIcon comIcon, int count) {
			// Stackable items show the count against GetCount(); others show a plain included mark
			// only while the count is above zero.
			if (itemData.isCanStack) {
				comIcon.AddSubView("Include", new LegendSubNumIncludeIcon(count, itemData.GetCount(), "FFFFFFFF", "FFFFFFFF"));
			} else {
				if (count == 0){
					comIcon.RemoveSubView("Include");
				}else{
					comIcon.AddSubView("Include", new LegendSubIncludeIcon());
				}
			}
		}

		public virtual void OnDestroySelectView(ComIcon comIcon) {
			comIcon.RemoveSubView("Include");
		}

	}

	/// <summary>
	/// Lets callers change how selection is drawn; OnItemSelect also receives count 0 when an item
	/// is cleared.
	/// </summary>
	public interface ISelectItemView {
		void OnItemSelect(BaseTxtItemData itemData, ComIcon comIcon, int count);
		
		void OnDestroySelectView(ComIcon comIcon);
	}

}
