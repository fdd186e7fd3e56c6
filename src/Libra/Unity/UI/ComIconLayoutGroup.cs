/*
 * Binds a filtered, sorted list of IconView data to a pool of item GameObjects, each holding a
 * ComIcon, and reuses those items as the list scrolls. SetIconData stores the data and calls Init
 * on every handler. Build filters and sorts it into sortedIconViewList, then BuildList binds
 * either the whole list or, when an IconScrollRect is set, only the window it reports. The scroll
 * rect calls back OnStartIconIndexChange to rebind. Flush refreshes every bound item and passes
 * the icon-to-item map to the sort, select and update handlers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Libra.Unity.UI
{
    public class ComIconLayoutGroup : LayoutGroupUGUI, IconScrollRect.IIconScrollRectListener
    {
        public interface ISelectHandler
        {
            /// <summary>
            /// Called from Flush with only the icon views bound in the current window.
            /// </summary>
            void UpdateIconView(Dictionary<IconView, ComIcon> dic);

            void Init();
        }

        public interface IFilterHandler
        {
            /// <summary>
            /// Returning true drops the view from the sorted list.
            /// </summary>
            bool IsFilter(IconView iconView);

            void Init();
        }

        public interface ISortHandler
        {
            /// <summary>
            /// The returned list replaces sortedIconViewList.
            /// </summary>
            List<IconView> Sort(List<IconView> list);

            void UpdateIconView(Dictionary<IconView, ComIcon> dic);

            void Init();
        }

        public interface IUpdateHandler
        {
            void UpdateIconView(Dictionary<IconView, ComIcon> dic);

            void Init();
        }

        /// <summary>
        /// Pads the list with placeholder views until GetMinIconCount slots are shown.
        /// </summary>
        public interface ISupplementalIcon
        {
            int GetMinIconCount();

            IconView CreateSupplementalIcon();
        }

        [SerializeField] IconScrollRect m_IconScrollRect;

        private ISelectHandler m_Select;
        private IFilterHandler m_Filter;
        private ISortHandler m_Sort;
        private List<IUpdateHandler> m_UpdateList = new List<IUpdateHandler>();
        private ISupplementalIcon m_SupplementalIcon;

        private List<IconView> m_IconViewList;
        private List<IconView> m_SortedIconViewList;

        /// <summary>
        /// -1 means there is no previous window, so the next BuildList binds items in place without
        /// rotating them.
        /// </summary>
        private int m_LastStartIconIndex = -1;

        /// <summary>
        /// Rebuilt on each BuildList and keyed by view, so the same IconView instance appearing
        /// twice in one window makes Add throw.
        /// </summary>
        private Dictionary<IconView, ComIcon> m_IconViewDic = new Dictionary<IconView, ComIcon>();

        public IconScrollRect iconScrollRect
        {
            get
            {
                return m_IconScrollRect;
            }
        }

        public List<IconView> sortedIconViewList { get { return m_SortedIconViewList; } }

        public void SetSelectHandler(ISelectHandler select)
        {
            m_Select = select;
        }

        public void SetFilterHandler(IFilterHandler filter)
        {
            m_Filter = filter;
        }

        public void SetSortHandler(ISortHandler sort)
        {
            m_Sort = sort;
        }

        /// <summary>
        /// Replaces every update handler; passing null just clears them.
        /// </summary>
        public void SetUpdateHandler(IUpdateHandler upd)
        {
            m_UpdateList.Clear();
            if (upd != null)
            {
                m_UpdateList.Add(upd);
            }

        }

        public void ClearUpdateHandler()
        {
            m_UpdateList.Clear();
        }

        public void AddUpdateHandler(IUpdateHandler upd)
        {
            // Null and already-registered handlers are ignored.
            if (upd != null && !m_UpdateList.Contains(upd))
            {
                m_UpdateList.Add(upd);
            }
        }

        public void SetSupplementalIcon(ISupplementalIcon supplementalIcon)
        {
            m_SupplementalIcon = supplementalIcon;
        }

        public void SetIconData(List<IconView> iconViewList)
        {
            // The list is kept by reference and nothing is bound until Build runs.
            m_IconViewList = iconViewList;

            if (m_Select != null)
                m_Select.Init();

            if (m_Filter != null)
                m_Filter.Init();

            if (m_Sort != null)
                m_Sort.Init();

            foreach (var upd in m_UpdateList)
            {
                upd.Init();
            }
        }

        public void Build(bool resetStartIndex = true, bool resetSubIcon = false)
        {
            if (resetStartIndex && m_IconScrollRect != null)
            {
                // Scrolling to the top is optional, but the rotation baseline is always cleared so
                // the full rebuild binds in place.
                m_IconScrollRect.TurnToTop();
            }
            m_LastStartIconIndex = -1;

            SortAndFilterList();
            BuildList(resetSubIcon);
        }

        public void Flush()
        {
            // Items are re-set-up first, and then the handlers run in this order: sort, select,
            // update.
            foreach (var item in m_IconViewDic)
            {
                item.Value.SetupIcon(item.Key);
            }
            if (m_Sort != null)
                m_Sort.UpdateIconView(m_IconViewDic);
            if (m_Select != null)
                m_Select.UpdateIconView(m_IconViewDic);
            foreach (var upd in m_UpdateList)
            {
                upd.UpdateIconView(m_IconViewDic);
            }
        }

        public void SetItemIconLongTouch(bool enable)
        {
            foreach (var item in m_IconViewDic)
            {
                // Only LegendItemIcon views in the current window are changed.
                LegendItemIcon li = item.Key as LegendItemIcon;
                if (li != null)
                    li.enableLongTouchForDetail = enable;
            }
        }

        public void OnStartIconIndexChange()
        {
            // Rebinds the scroll window without re-sorting and keeps the rotation baseline.
            BuildList(false);
        }

        private void SortAndFilterList()
        {
            // A null data list leaves the previous sorted list as it is.
            if (m_IconViewList == null)
                return;

            m_SortedIconViewList = new List<IconView>();
            foreach (var iconView in m_IconViewList)
            {
                m_SortedIconViewList.Add(iconView);
            }

            foreach (var iconView in m_IconViewList)
            {
                if (m_Filter != null && m_Filter.IsFilter(iconView))
                {
                    m_SortedIconViewList.Remove(iconView);
                }
            }

            // The scroll rect gets the filtered count; sorting does not change it.
            if (m_IconScrollRect != null)
                m_IconScrollRect.SetIconTotal(m_SortedIconViewList.Count);

            if (m_Sort != null)
                m_SortedIconViewList = m_Sort.Sort(m_SortedIconViewList);
        }

        private void BuildList(bool resetSubIcon)
        {
            if (m_IconViewList == null)
                return;

            List<IconView> iconViewList = new List<IconView>();
            int deltaIndex = 0;
            if (m_IconScrollRect == null)
            {
                iconViewList = m_SortedIconViewList;
            } if (m_IconScrollRect != null)
            {
                //用视口时，向新数组中入元素，元素从视口逻辑获得
                int startIndex = m_IconScrollRect.startIconIndex;
                // The window is clipped at the list's end: with 23 sorted views, start 20 and 8
                // per screen, 20+8 exceeds 23, so length is 23-20=3.
                int length = (startIndex + m_IconScrollRect.GetMaxIconInScreen() <= m_SortedIconViewList.Count) ? m_IconScrollRect.GetMaxIconInScreen() :
                    m_SortedIconViewList.Count - startIndex;
                for (int i = startIndex; i < startIndex + length; i++)
                {

                    iconViewList.Add(m_SortedIconViewList[i]);
                }

                if (m_LastStartIconIndex > -1)
                {
                    deltaIndex = startIndex - m_LastStartIconIndex;
                }
                // A jump larger than a screen rebinds in place instead of rotating; a large
                // backward jump is clamped to the item count below instead.
                if (deltaIndex > m_IconScrollRect.GetMaxIconInScreen())
                {
                    deltaIndex = 0;
                }
                m_LastStartIconIndex = startIndex;
            }

            //预创建
            int itemCount = GetItemCount();
            // If more views are visible than items exist, the shortfall is created. For example, 8
            // views and 5 items create 3. Items are never removed here.
            int iconCount = iconViewList.Count;
            if (iconCount > itemCount)
            {
                for (int i = iconCount - itemCount; i > 0; i--)
                {
                    CreateItem();
                }
            }

            m_IconViewDic.Clear();

            List<GameObject> itemGameObjList = GetAllItems();

            List<GameObject> temp = new List<GameObject>();

            // Scrolling forward by delta moves the first delta items to the end, in the list and
            // in the hierarchy. With delta 2, items A,B,C,D become C,D,A,B, so objects keep
            // showing the views they already hold.
            if (deltaIndex > 0)
            {
                for (; deltaIndex > 0; deltaIndex--)
                {
                    temp.Add(itemGameObjList[0]);
                    itemGameObjList.RemoveAt(0);
                }

                foreach (var item in temp)
                {
                    itemGameObjList.Add(item);
                    item.transform.SetAsLastSibling();
                }
                temp.Clear();
            }
            else
            {
                // A backward step moves the last -delta items to the front, keeping their order.
                // With delta -3, A,B,C,D becomes B,C,D,A. A delta of 0 leaves the list as it is.
                deltaIndex = Math.Min(-deltaIndex, itemGameObjList.Count);
                for (; deltaIndex > 0; deltaIndex--)
                {
                    temp.Add(itemGameObjList[itemGameObjList.Count - deltaIndex]);
                    itemGameObjList.RemoveAt(itemGameObjList.Count - deltaIndex);
                }


                for (int i = temp.Count - 1; i >= 0; i--)
                {
                    itemGameObjList.Insert(0, temp[i]);
                    temp[i].transform.SetAsFirstSibling();
                }
                temp.Clear();
            }

            // The count is read again because items may have been created above.
            itemCount = GetItemCount();
            int index = 0;
            for (; index < itemCount; index++)
            {
                // Uses the first ComIcon in the item, inactive children included.
                ComIcon item = itemGameObjList[index].GetComponentsInChildren<ComIcon>(true)[0];
                if (resetSubIcon)
                {
                    item.ClearSubView();
                }
                if (index < iconCount)
                {
                    m_IconViewDic.Add(iconViewList[index], item);
                    item.gameObject.SetActive(true);
                }
                else
                {
                    // Items past the visible data are cleared and hidden instead of destroyed.
                    item.ClearIcon();
                    item.gameObject.SetActive(false);
                }
            }

            Flush();
            // Supplemental views fill the slots from iconCount up to the minimum, creating items
            // as needed. With 2 views and a minimum of 5, slots 2 to 4 get placeholders. They are
            // not in the map, so Flush and the handlers never see them.
            if (m_SupplementalIcon != null)
            {
                int minIconCount = m_SupplementalIcon.GetMinIconCount();
                if (itemCount < minIconCount)
                {
                    for (int i = itemCount; i < minIconCount; i++)
                    {
                        CreateItem();
                    }
                }
                if (iconCount < minIconCount)
                {
                    itemGameObjList = GetAllItems();
                    for (int i = iconCount; i < minIconCount; i++)
                    {
                        ComIcon icon = itemGameObjList[i].GetComponentsInChildren<ComIcon>(true)[0];
                        icon.SetupIcon(m_SupplementalIcon.CreateSupplementalIcon());
                        icon.gameObject.SetActive(true);
                    }
                }
            }

            OnRefreshIconFinish();
        }
        /// <summary>
        /// Subclass hook, called at the end of every rebuild.
        /// </summary>
        protected virtual void OnRefreshIconFinish() { }

        private void Awake()
        {
            if (m_IconScrollRect != null)
            {
                // Registers for start-index changes, which call OnStartIconIndexChange.
                m_IconScrollRect.SetRectListener(this);
            }
        }
    }
}
