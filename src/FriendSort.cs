/*
 * Sort handler for friend icons. Sort copies each view's FriendData, orders the copies with a
 * comparer chosen by m_SortType, and rebuilds the view list by matching each data object to a view
 * whose obj equals it. All comparers fall back to IdSort, which compares player names. The static
 * isDescending, 1 or -1, scales the comparer results, so changing it in SetSortType affects every
 * FriendSort instance.
 */
using System;
using System.Collections.Generic;

using Libra.Unity.UI;
using UnityEngine;

/// <summary>
/// 好友角色排序
/// </summary>
public class FriendSort : ComIconLayoutGroup.ISortHandler
{
    public enum SortType
    {
        LatsetOnline,    // 最近上线时间
        PlayerLv,    // 玩家等级
        Element,         // 属性
        Lv,              // 等级
    }

    /// <summary>
    /// Static and so shared; 1 keeps the directions given in the comparers and -1 reverses them.
    /// </summary>
    public static int isDescending = 1;//排序方向 [1：降序]

    //因数据被更新到叠加显示框中的缘故, 暴露排序类型以供外部使用
    private SortType m_SortType = FriendSort.SortType.Lv;
    public SortType sortType { get { return m_SortType; } }

    public void SetSortType(SortType sortType, int _isDescending = 1)
    {
        m_SortType = sortType;
        FriendSort.isDescending = _isDescending;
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
        List<FriendData> dataList = new List<FriendData>();
        foreach (var iconView in list)
        {
            // Every view's obj must be FriendData, or the cast throws.
            dataList.Add((FriendData)iconView.obj);
        }

        switch (m_SortType)
        {
            case SortType.LatsetOnline:// 最近上线时间
                dataList.Sort(new LastedOnlineSort());
                break;
            case SortType.PlayerLv: //玩家等级排序
                dataList.Sort(new PlayerLvSort());
                break;
            case SortType.Element:
                dataList.Sort(new ElementSort());
                break;
            case SortType.Lv:
                dataList.Sort(new LvSort());
                break;
        }

        // Each search stops at the first view whose obj equals the sorted data.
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
    }

    public virtual void AddSubView(ComIcon icon, CharacterData charData)
    {

    }

    public class IdSort : IComparer<FriendData>
    {
        public virtual int Compare(FriendData a, FriendData b)
        {
            string aInfo = a.playerName;
            string bInfo = b.playerName;
            // Uses string.Compare, which depends on culture. With isDescending 1 the result is
            // negated, so names come in reverse order.
            return string.Compare(aInfo, bInfo) * -1 * isDescending;
        }
    }

    private class LastedOnlineSort : IdSort
    {
        public override int Compare(FriendData a, FriendData b)
        {
            string aInfo = a.lastLoginTime;
            string bInfo = b.lastLoginTime;

            // Reverses the comparison of the login-time strings. Ties go to the name comparison,
            // which applies isDescending by itself, so the result is only scaled when the times
            // differ.
            int compareResult = string.Compare(aInfo, bInfo) * -1;
            if (compareResult == 0)
            {
                return base.Compare(a, b);
            }
            return compareResult * isDescending;
        }
    }

    private class LvSort : IdSort
    {
        public override int Compare(FriendData a, FriendData b)
        {
            int aInfo = a.avatarCharacter.lv;
            int bInfo = b.avatarCharacter.lv;
            // With isDescending 1, avatar level 30 against 20 returns -1, so the higher level
            // comes first; with -1 it returns 1 and the order flips.
            if (aInfo > bInfo) return -1 * isDescending;
            if (aInfo < bInfo) return 1 * isDescending;
            return base.Compare(a, b);
        }
    }

    private class PlayerLvSort : IdSort
    {
        public override int Compare(FriendData a, FriendData b)
        {
            int aInfo = a.playerLv;
            int bInfo = b.playerLv;
            // Same pattern as LvSort but uses the player's own level.
            if (aInfo > bInfo) return -1 * isDescending;
            if (aInfo < bInfo) return 1 * isDescending;
            return base.Compare(a, b);
        }
    }

    private class ElementSort : IdSort
    {
        public override int Compare(FriendData a, FriendData b)
        {
            int aInfo = (int)a.avatarCharacter.element;
            int bInfo = (int)b.avatarCharacter.element;
            // The reverse of the level comparers: with isDescending 1 the lower element value
            // comes first.
            if (aInfo > bInfo) return 1 * isDescending;
            if (aInfo < bInfo) return -1 * isDescending;
            return base.Compare(a, b);
        }
    }

    
}
