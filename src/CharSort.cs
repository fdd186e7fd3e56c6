/*
 * Orders, filters and decorates lists of character icons. CharSort copies each IconView's
 * CharacterData into a list and sorts it with the comparer that m_SortType picks. It then maps the
 * sorted data back to icons. UpdateIconView reads the same m_SortType to swap the per-sort label
 * on each ComIcon, and it also refreshes the plus, formation, new, lock, change and level markers.
 * ChangeCharSort runs the base sort, then pulls the current formation and finally the character
 * being changed to the front. CharFilter checks one icon at a time and reports whether its element
 * differs from the chosen one; every path casts IconView.obj straight to CharacterData.
 */
using System.Collections.Generic;
using Libra.Unity;
using Libra.Unity.UI;
using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// Sort used while a character is being swapped: the base order is kept, but formation members and
/// then the changing character are moved ahead of everyone else.
/// </summary>
public class ChangeCharSort : CharSort
{
    public override List<IconView> Sort(List<IconView> list)
    {
        // The base sort returns a new list, so the moves below never reorder the caller's list.
        List<IconView> lstResult = base.Sort(list);
        // Walks the formation slots from last to first; each match is inserted at index 0, so the
        // first slot ends up first. Example: slots [5, 0, 7] move 7 to the front, skip the 0 slot
        // as empty, then move 5 ahead of it, giving [5, 7, ...].
        int i = BattleOriginalInfo.GetInstance().currentFormationCharID.Length - 1;
        while (i >= 0)
        {
            if (BattleOriginalInfo.GetInstance().currentFormationCharID[i] == 0)
            {
                i--;
                continue;
            }
            for (int j = 0; j < lstResult.Count; j++)
            {
                // Only the first icon with that ID is moved, and an ID with no icon in the list is
                // ignored.
                if (BattleOriginalInfo.GetInstance().currentFormationCharID[i] == ((CharacterData)lstResult[j].obj).id)
                {
                    IconView icon = lstResult[j];
                    lstResult.RemoveAt(j);
                    lstResult.Insert(0, icon);
                    break;
                }
            }
            i--;
        }
        // Runs after the formation pass so the changing character lands ahead of the formation
        // members; with ChangingCharacterID 7 and the order above, the result starts [7, 5, ...].
        // If no icon has that ID, this pass changes nothing.
        for (int k = 0; k < lstResult.Count; k++)
        {
            if (BattleOriginalInfo.GetInstance().ChangingCharacterID == ((CharacterData)lstResult[k].obj).id)
            {
                IconView icon = lstResult[k];
                lstResult.RemoveAt(k);
                lstResult.Insert(0, icon);
                break;
            }
        }
        return lstResult;
    }
}

/// <summary>
/// Element filter for the icon layout, checked one icon at a time.
/// </summary>
public class CharFilter : ComIconLayoutGroup.IFilterHandler
{
    public bool IsFilter(IconView iconView)
    {
        return IsFilter((CharacterData)iconView.obj);
    }

    /// <summary>
    /// Returns true when the element differs from the selected one, e.g. a WATER character under
    /// FilterType.Fire. All, and any value not listed, returns false for every character.
    /// </summary>
    protected virtual bool IsFilter(CharacterData charData)
    {
        switch (m_FilterType)
        {
            case FilterType.Fire:
                return charData.element != CharacterElement.FIRE;
            case FilterType.Water:
                return charData.element != CharacterElement.WATER;
            case FilterType.Air:
                return charData.element != CharacterElement.AIR;
            case FilterType.Earth:
                return charData.element != CharacterElement.EARTH;
            case FilterType.Light:
                return charData.element != CharacterElement.LIGHT;
            case FilterType.Darkness:
                return charData.element != CharacterElement.DARKNESS;
            case FilterType.All:
            default:
                return false;
        }
    }

    /// <summary>
    /// ComCharFilterDropdown casts the tapped option index straight to this enum, so member order
    /// must match the option order: 0 is All, 6 is Darkness.
    /// </summary>
    public enum FilterType
    {
        All,
        Fire,
        Water,
        Air,
        Earth,
        Light,
        Darkness,
    }

    public FilterType m_FilterType;

    public void Init()
    {

    }

    public void SetFilter(FilterType filterType)
    {
        m_FilterType = filterType;
    }
}

/// <summary>
/// One m_SortType drives both the order built in Sort and the label chosen in UpdateIconView.
/// </summary>
public class CharSort : ComIconLayoutGroup.ISortHandler
{
    /// <summary>
    /// Ascending by showid. Every stat comparer below falls back to it to break ties.
    /// </summary>
    public class IdSort : IComparer<CharacterData>
    {
        /// <summary>
        /// Equal showid returns 0, and List.Sort is not stable, so such pairs may come out in
        /// either order.
        /// </summary>
        public virtual int Compare(CharacterData a, CharacterData b)
        {
            int id_a = a.showid;
            int id_b = b.showid;

            if (id_a < id_b)
            {
                return -1;
            }
            else if (id_a > id_b)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }
    }

    class RareSort : IdSort
    {
        /// <summary>
        /// Higher rare comes first, and equal rare falls back to ascending showid. Example: rares 3
        /// and 5 put the 5 first; two rare-5 characters with showid 12 and 8 come out 8, then 12.
        /// </summary>
        public override int Compare(CharacterData a, CharacterData b)
        {
            int rare_a = (int)a.rare;
            int rare_b = (int)b.rare;

            if (rare_a > rare_b)
            {
                return -1;
            }
            else if (rare_a < rare_b)
            {
                return 1;
            }
            else
            {
                return base.Compare(a, b);
            }
        }
    }


    class LvSort : IdSort
    {
        /// <summary>
        /// Highest lv first, ties by ascending showid; LvSort is the default sort.
        /// </summary>
        public override int Compare(CharacterData a, CharacterData b)
        {
            int lv_a = a.lv;
            int lv_b = b.lv;

            if (lv_a > lv_b)
            {
                return -1;
            }
            else if (lv_a < lv_b)
            {
                return 1;
            }
            else
            {
                return base.Compare(a, b);
            }
        }
    }

    class HpSort : IdSort
    {
        /// <summary>
        /// Highest maxhp first, ties by ascending showid.
        /// </summary>
        public override int Compare(CharacterData a, CharacterData b)
        {
            int maxhp_a = a.maxhp;
            int maxhp_b = b.maxhp;

            if (maxhp_a > maxhp_b)
            {
                return -1;
            }
            else if (maxhp_a < maxhp_b)
            {
                return 1;
            }
            else
            {
                return base.Compare(a, b);
            }
        }
    }

    class StrSort : IdSort
    {
        /// <summary>
        /// Highest str first, ties by ascending showid.
        /// </summary>
        public override int Compare(CharacterData a, CharacterData b)
        {
            int str_a = a.str;
            int str_b = b.str;

            if (str_a > str_b)
            {
                return -1;
            }
            else if (str_a < str_b)
            {
                return 1;
            }
            else
            {
                return base.Compare(a, b);
            }
        }
    }

    class DefSort : IdSort
    {
        /// <summary>
        /// Highest def first, ties by ascending showid.
        /// </summary>
        public override int Compare(CharacterData a, CharacterData b)
        {
            int def_a = a.def;
            int def_b = b.def;

            if (def_a > def_b)
            {
                return -1;
            }
            else if (def_a < def_b)
            {
                return 1;
            }
            else
            {
                return base.Compare(a, b);
            }
        }
    }

    class IntSort : IdSort
    {
        /// <summary>
        /// Highest inte first, ties by ascending showid.
        /// </summary>
        public override int Compare(CharacterData a, CharacterData b)
        {
            int int_a = a.inte;
            int int_b = b.inte;

            if (int_a > int_b)
            {
                return -1;
            }
            else if (int_a < int_b)
            {
                return 1;
            }
            else
            {
                return base.Compare(a, b);
            }
        }
    }

    class ResSort : IdSort
    {
        /// <summary>
        /// Highest res first, ties by ascending showid.
        /// </summary>
        public override int Compare(CharacterData a, CharacterData b)
        {
            int res_a = a.res;
            int res_b = b.res;

            if (res_a > res_b)
            {
                return -1;
            }
            else if (res_a < res_b)
            {
                return 1;
            }
            else
            {
                return base.Compare(a, b);
            }
        }
    }


    class SpdSort : IdSort
    {
        /// <summary>
        /// Highest spd first, ties by ascending showid.
        /// </summary>
        public override int Compare(CharacterData a, CharacterData b)
        {
            int spd_a = a.spd;
            int spd_b = b.spd;

            if (spd_a > spd_b)
            {
                return -1;
            }
            else if (spd_a < spd_b)
            {
                return 1;
            }
            else
            {
                return base.Compare(a, b);
            }
        }
    }

    public class BpSort : IdSort
    {
        /// <summary>
        /// Highest battlePoint first, ties by ascending showid.
        /// </summary>
        public override int Compare(CharacterData a, CharacterData b)
        {
            int spd_a = a.battlePoint;
            int spd_b = b.battlePoint;

            if (spd_a > spd_b)
            {
                return -1;
            }
            else if (spd_a < spd_b)
            {
                return 1;
            }
            else
            {
                return base.Compare(a, b);
            }
        }
    }

    /// <summary>
    /// ComCharSortDropdown casts both the tapped index and the saved LastCharacterSortIndex to this
    /// enum, so the order must match its options: 0 is Rare, 1 is Bp, 2 is Id, and so on to 9 for
    /// Spd.
    /// </summary>
    public enum SortType
    {
        Rare,
        Bp,
        Id,
        Lv,
        Hp,
        Str,
        Def,
        Int,
        Res,
        Spd,
    }

    SortType m_SortType = SortType.Lv;
    public SortType sortType
    {
        get { return m_SortType; }
    }

    public void SetSortType(SortType sortType)
    {
        m_SortType = sortType;
    }

    public void Init()
    {

    }

    /// <summary>
    /// Builds and returns a new list; the input list is only read.
    /// </summary>
    public virtual List<IconView> Sort(List<IconView> list)
    {
        // change to data list
        List<CharacterData> characterDataList = new List<CharacterData>();
        foreach (var iconView in list)
        {
            characterDataList.Add((CharacterData)iconView.obj);
        }

        // sort
        switch (m_SortType)
        {
            // Every SortType member has a case, so the data is sorted for any value inside the
            // enum.
            case SortType.Rare:
                characterDataList.Sort(new RareSort());
                break;
            case SortType.Id:
                characterDataList.Sort(new IdSort());
                break;
            case SortType.Lv:
                characterDataList.Sort(new LvSort());
                break;
            case SortType.Hp:
                characterDataList.Sort(new HpSort());
                break;
            case SortType.Str:
                characterDataList.Sort(new StrSort());
                break;
            case SortType.Def:
                characterDataList.Sort(new DefSort());
                break;
            case SortType.Int:
                characterDataList.Sort(new IntSort());
                break;
            case SortType.Res:
                characterDataList.Sort(new ResSort());
                break;
            case SortType.Spd:
                characterDataList.Sort(new SpdSort());
                break;
            case SortType.Bp:
                characterDataList.Sort(new BpSort());
                break;
        }

        // find iconview
        List<IconView> lstResult = new List<IconView>();
        // Each sorted entry is matched to the first input icon whose obj Equals it, which yields
        // one icon per data entry in sorted order.
        foreach (var charData in characterDataList)
        {
            foreach (var iconView in list)
            {
                if (charData.Equals(iconView.obj))
                {
                    lstResult.Add(iconView);
                    break;
                }
            }
        }
        return lstResult;
    }

    /// <summary>
    /// Redecorates every icon in the map for the current sort type and battle state. Call it after
    /// SetSortType so the labels match the order Sort produced.
    /// </summary>
    public void UpdateIconView(Dictionary<IconView, ComIcon> dic)
    {
        foreach (KeyValuePair<IconView, ComIcon> pair in dic)
        {
            LegendCharIcon icon = (LegendCharIcon)pair.Key;
            CharacterData charData = (CharacterData)pair.Key.obj;

            Vector2 m_Offest = new Vector2(0, -22);


            LegendSubTxtIcon sub = null;
            string subImg = string.Empty;

            // The four per-sort views are removed first, so switching sort types never leaves the
            // previous type's label behind.
            pair.Value.RemoveSubView("ID");
            pair.Value.RemoveSubView("LabelImg");
            pair.Value.RemoveSubView("Label");
            pair.Value.RemoveSubView("SUBSort");
            switch (m_SortType)
            {
                case SortType.Rare:
                    pair.Value.AddSubView("Label", new LegendSubStarIcon(charData));
                    break;
                case SortType.Id:
                    // Shows showid padded to five digits through the localized format; for
                    // example, showid 42 becomes 00042.
                    LegendSubTxtIcon sub2 = new LegendSubTxtIcon(LocalizationManager.GetInstance().GetString("${UI_CHA_55}", charData.showid.ToString("00000")));
                    sub2.pos = m_Offest;
                    pair.Value.AddSubView("ID", sub2);
                    break;
                // No label here, because the level view is added for every sort type further down.
                case SortType.Lv:
                    break;
                case SortType.Hp:
                    // The offset given here is overwritten below, where every stat label gets the
                    // same position and font size.
                    sub = new LegendSubTxtIcon(charData.maxhp, m_Offest);
                    subImg = "secondary_attribute_01";
                    break;
                case SortType.Str:
                    sub = new LegendSubTxtIcon(charData.str, m_Offest);
                    subImg = "secondary_attribute_02";
                    break;
                case SortType.Def:
                    sub = new LegendSubTxtIcon(charData.def, m_Offest);
                    subImg = "secondary_attribute_04";
                    break;
                case SortType.Int:
                    sub = new LegendSubTxtIcon(charData.inte, m_Offest);
                    subImg = "secondary_attribute_03";
                    break;
                case SortType.Res:
                    sub = new LegendSubTxtIcon(charData.res, m_Offest);
                    subImg = "secondary_attribute_05";
                    break;
                case SortType.Spd:
                    sub = new LegendSubTxtIcon(charData.spd, m_Offest);
                    subImg = "secondary_attribute_06";
                    break;
                case SortType.Bp:
                    sub = new LegendSubTxtIcon(charData.battlePoint, m_Offest);
                    subImg = "icon_battlepower";
                    break;
            }
            // Only the stat sorts, Hp through Spd and Bp, set sub, so Rare, Id and Lv skip this
            // block.
            if (sub != null)
            {
                sub.fontSize = 18;
                sub.pos = new Vector2(8, -18);
                sub.SetName("SUBSort");
                pair.Value.AddSubView("SUBSort", sub);
                if (subImg != String.Empty)
                {
                    // The stat image is added only together with a stat label and is placed
                    // relative to it through GetBeforePos.
                    pair.Value.AddSubView("LabelImg", new LegendSubImgIcon("LabelImg", subImg, new Vector2(20, 20), sub.GetBeforePos(0, 9)));
                }
            }
            int pt = charData.plus;
            int mpt = charData.maxPlus;

            // A positive plus value is shown as text such as +3. Zero or less removes any plus
            // view left from an earlier pass.
            if (pt > 0)
            {
                LegendSubPlusIcon t = new LegendSubPlusIcon("+" + pt, new Vector2(80, 40), new Vector2(-20, -12), 24, Color.yellow, true, Color.black, new Vector2(0,0.5f), new Vector2(0, 0.5f), new Vector2(0, 0.5f));
                pair.Value.AddSubView("PlusT", t);
            }
            else
            {
                pair.Value.RemoveSubView("PlusT");
            }
            if (GameData.GetInstance().IsCharacterInFormation(charData.id))
            {
                
                LegendSubTxtIcon p = new LegendSubTxtIcon(LocalizationManager.GetInstance().GetString("${UI_BAT_39}"));
                p.SetName("P");
                p.pos = new Vector2(0, 70);
                p.fontColor = Color.green;
                pair.Value.AddSubView("P", p);
            }
            else
            {
                pair.Value.RemoveSubView("P");
            }

            //1new cha's NEW icon
            if (charData.isNew == true)
            {
                pair.Value.AddSubView("New", new LegendSubNewIcon());
            }
            else
            {
                pair.Value.RemoveSubView("New");
            }

            //Lock icon
            if (charData.locked == true)
            {
                pair.Value.AddSubView("Lock", new LegendSubLockIcon());
            }
            else
            {
                pair.Value.RemoveSubView("Lock");
            }

            //add the 换 tips
            if (charData.id == BattleOriginalInfo.GetInstance().ChangingCharacterID)
            {
                pair.Value.AddSubView("Unactive", new LegendSubNeedChangeIcon());
            }
            else
            {
                pair.Value.RemoveSubView("Unactive");
            }

            //add the  formation pos tips
            if (BattleOriginalInfo.GetInstance().ChangingCharacterID != -1)
            {
                // Slot numbers appear only while a change is in progress, that is, while
                // ChangingCharacterID is not -1. The slot index i is passed as the number, so a
                // character in the third slot gets 2.
                for (int i = 0; i < BattleOriginalInfo.GetInstance().currentFormationCharID.Length; i++)
                {
                    if (charData.id == BattleOriginalInfo.GetInstance().currentFormationCharID[i])
                    {
                        // Each non-matching slot before the match removes the view; the match then
                        // adds it and stops. A character in no slot ends with the view removed.
                        pair.Value.AddSubView("CurrentFormationSerialNum", new LegendSubCurrentFormationIcon(i));
                        break;
                    }
                    pair.Value.RemoveSubView("CurrentFormationSerialNum");
                }
            }
            else
            {
                pair.Value.RemoveSubView("CurrentFormationSerialNum");
            }

            // lv
            pair.Value.AddSubView("Lv", new LegendSubLevelIcon(charData.lv, charData.isMaxlv));

            AddSubView(pair.Value, charData);
        }
    }

    /// <summary>
    /// Empty in the base class. UpdateIconView calls it last for every icon, so an override can add
    /// views after the standard ones.
    /// </summary>
    public virtual void AddSubView(ComIcon icon, CharacterData charData)
    {

    }
}
