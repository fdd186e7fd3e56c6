/*
 * Sort handler for equipment icons. Sort copies each view's EquipmentData, orders the copies with
 * a comparer chosen by m_SortType, then rebuilds the view list by matching each sorted data object
 * to a view whose obj equals it. Every comparer derives from BaseSort: it sorts by one integer
 * value, highest first, and breaks ties through IdSort by itemid and then id, both ascending.
 * After the icons refresh, UpdateIconView shows the stat chosen for sorting as a text label with
 * an icon, and adds or removes a "New" badge.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using Libra.Unity.UI;

/// <summary>
/// 装备排序
/// </summary>
public class EquipmentSort : ComIconLayoutGroup.ISortHandler
{
    /// <summary>
    /// Rare, GetTime and Lv add no stat label in UpdateIconView; the other six each show a text
    /// label with a "secondary_attribute" icon.
    /// </summary>
    public enum SortType
    {
        Rare,   // 稀有度
        GetTime,    // 获取时间
        Lv,     // 等级
        Hp,     // 血量
        Str,
        Def,
        Int,
        Res,
        Spd,
    }

    /// <summary>
    /// Defaults to Rare, the first member, until SetSortType is called.
    /// </summary>
    private SortType m_SortType;
	public EquipmentSort()
	{

	}
    public void SetSortType(SortType sortType)
    {
        m_SortType = sortType;
    }

    public void Init()
    {
    }

    /// <summary>
    /// 所有IconView已被实例化但还没有虚拟化可以默认在这里进行排序
    /// </summary>
    /// <param name="icon"></param>
    /// <returns></returns>
    public virtual List<IconView> Sort(List<IconView> list)
    {
        List<EquipmentData> dataList = new List<EquipmentData>();
        foreach (var iconView in list)
        {
            // Every view's obj must be EquipmentData, or the cast throws.
            dataList.Add((EquipmentData)iconView.obj);
        }

        switch (m_SortType)
        {
            case SortType.Rare:// 稀有度
                dataList.Sort(new RareSort());
                break;
            case SortType.GetTime:// 获取时间
                dataList.Sort(new GetTimeSort());
                break;
            case SortType.Lv:// 等级
                dataList.Sort(new LvSort());
                break;

            case SortType.Hp:// 血量
                dataList.Sort(new HpSort());
                break;
            case SortType.Str:// 攻击
                dataList.Sort(new StrSort());
                break;
            case SortType.Def:// 防御
                dataList.Sort(new DefSort());
                break;
            case SortType.Int:// 智力
                dataList.Sort(new IntSort());
                break;
            case SortType.Res:// 抗性
                dataList.Sort(new ResSort());
                break;
            case SortType.Spd:// 速度
                dataList.Sort(new SpdSort());
                break;
        }

        // Rebuilds the view list in sorted data order; each search stops at the first view whose
        // obj equals the data, which makes the rebuild quadratic in the list size.
        List<IconView> ans = new List<IconView>();

        foreach (var data in dataList)
        {
            foreach (var iconView in list)
            {
                if (data.Equals(iconView.obj))
                {
                    ans.Add(iconView);
                    break;
                }
            }
        }
        return ans;
    }

    /// <summary>
    /// 在图标刷新后
    /// </summary>
    /// <param name="dic"></param>
    public void UpdateIconView(Dictionary<IconView, ComIcon> dic)
    {
        foreach (var v in dic)
        {
            IconView iconView = v.Key;
            LegendItemIcon llItemIcon = (LegendItemIcon)((object)iconView);
            EquipmentData itemData = (EquipmentData)iconView.obj;
            // Only feeds the constructor; the label's pos is overwritten below.
            Vector2 pos = new Vector2(0, -15);  // 位置偏移数值被写死了，如果要改变，请修改属性
            LegendSubTxtIcon labelIcon = null;
            string tabTitlIconName = "secondary_attribute_01";
            switch (m_SortType)
            {
                case SortType.Rare:
                    break;
                case SortType.GetTime:
                    break;
                case SortType.Lv:
                    // Lv sorting removes the "Label" sub-view.
                    v.Value.RemoveSubView("Label");
                    break;

                case SortType.Hp:// 血量
                    labelIcon = new LegendSubTxtIcon(itemData.hp, pos);
                    tabTitlIconName = "secondary_attribute_01";
                    break;
                case SortType.Str:// 攻击
                    labelIcon = new LegendSubTxtIcon(itemData.str, pos);
                    tabTitlIconName = "secondary_attribute_02";
                    break;
                case SortType.Def:// 防御
                    labelIcon = new LegendSubTxtIcon(itemData.def, pos);
                    tabTitlIconName = "secondary_attribute_04";
                    break;
                case SortType.Int:// 智力
                    labelIcon = new LegendSubTxtIcon(itemData.inte, pos);
                    tabTitlIconName = "secondary_attribute_03";
                    break;
                case SortType.Res:// 抗性
                    labelIcon = new LegendSubTxtIcon(itemData.res, pos);
                    tabTitlIconName = "secondary_attribute_05";
                    break;
                case SortType.Spd:// 速度
                    labelIcon = new LegendSubTxtIcon(itemData.spd, pos);
                    tabTitlIconName = "secondary_attribute_06";
                    break;
            }
            // Only the six stat types create a label.
            if (labelIcon != null)
            {
                // 偏移数值根据策划需求是写死的
                labelIcon.fontSize = 15;
                labelIcon.pos = new Vector2(8.0f, -15.0f);
                v.Value.AddSubView("Label", labelIcon);
                // The 16-square image goes at the position labelIcon.GetBeforePos(0, 11) returns
                // for the label.
                v.Value.AddSubView("LabelImg", new LegendSubImgIcon("LabelImg", tabTitlIconName, new Vector2(16, 16),labelIcon.GetBeforePos(0,11)));     // 11代表字宽
            }

            // The badge is removed when isNew is false, so a reused ComIcon loses an old one.
            if (itemData.isNew)
            {
                v.Value.AddSubView("New", new LegendSubNewIcon());
            }
            else
            {
                v.Value.RemoveSubView("New");
            }
        }
    }

    /// <summary>
    /// Compares itemid first, then id, both ascending; 0 only when both are equal.
    /// </summary>
    private class IdSort : IComparer<EquipmentData>
    {
        public virtual int Compare(EquipmentData a, EquipmentData b)
        {
            int aItemId = a.itemid;
            int bItemId = b.itemid;
            int aId = a.id;
            int bId = b.id;
            if (aItemId < bItemId) return -1;
            if (aItemId > bItemId) return 1;
            if (aId < bId) return -1;
            if (aId > bId) return 1;
            return 0;
        }
    }

    /// <summary>
    /// Larger values sort first: rare 5 against rare 3 returns -1, so 5 leads; equal values fall
    /// back to IdSort, which puts the lower itemid first.
    /// </summary>
    private abstract class BaseSort : IdSort
    {
        protected abstract int GetValueA(EquipmentData a);

        protected abstract int GetValueB(EquipmentData b);

        public override int Compare(EquipmentData a, EquipmentData b)
        {
            int ar = GetValueA(a);
            int br = GetValueB(b);
            if (ar > br) return -1;
            if (ar < br) return 1;
            return base.Compare(a, b);
        }
    }

    private class RareSort : BaseSort
    {
        protected override int GetValueA(EquipmentData a)
        {
            return (int)a.rare;
        }

        protected override int GetValueB(EquipmentData b)
        {
            return (int)b.rare;
        }
    }

    /// <summary>
    /// Orders by id, highest first.
    /// </summary>
    private class GetTimeSort : BaseSort
    {
        protected override int GetValueA(EquipmentData a)
        {
            return (int)a.id;
        }

        protected override int GetValueB(EquipmentData b)
        {
            return (int)b.id;
        }
    }

    private class LvSort : BaseSort
    {
        protected override int GetValueA(EquipmentData a)
        {
            return (int)a.lv;
        }

        protected override int GetValueB(EquipmentData b)
        {
            return (int)b.lv;
        }
    }

    private class HpSort : BaseSort
    {
        protected override int GetValueA(EquipmentData a)
        {
            return (int)a.hp;
        }

        protected override int GetValueB(EquipmentData b)
        {
            return (int)b.hp;
        }
    }

    private class StrSort : BaseSort
    {
        protected override int GetValueA(EquipmentData a)
        {
            return (int)a.str;
        }

        protected override int GetValueB(EquipmentData b)
        {
            return (int)b.str;
        }
    }

    private class DefSort : BaseSort
    {
        protected override int GetValueA(EquipmentData a)
        {
            return (int)a.def;
        }

        protected override int GetValueB(EquipmentData b)
        {
            return (int)b.def;
        }
    }

    private class IntSort : BaseSort
    {
        protected override int GetValueA(EquipmentData a)
        {
            return (int)a.inte;
        }

        protected override int GetValueB(EquipmentData b)
        {
            return (int)b.inte;
        }
    }

    private class ResSort : BaseSort
    {
        protected override int GetValueA(EquipmentData a)
        {
            return (int)a.res;
        }

        protected override int GetValueB(EquipmentData b)
        {
            return (int)b.res;
        }
    }

    private class SpdSort : BaseSort
    {
        protected override int GetValueA(EquipmentData a)
        {
            return (int)a.spd;
        }

        protected override int GetValueB(EquipmentData b)
        {
            return (int)b.spd;
        }
    }

}
