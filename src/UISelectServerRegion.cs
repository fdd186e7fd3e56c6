using Libra.Unity.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 选择服务器界面
/// </summary>
public class UISelectServerRegion : LayoutGroupUGUI
{
    /// <summary>
    /// 服务器类
    /// </summary>
    public class RegionItem
    {
        /// <summary>
        /// 名称
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 服务器地址
        /// 格式 IP@PORT
        /// </summary>
        public string ServerAddress { get; set; }
        /// <summary>
        /// 当前服务器状态
        /// </summary>
        public byte State { get; set; }
        /// <summary>
        /// 当前服务器是否处于维护状态
        /// </summary>
        public bool IsMaintenance { get; set; }
        /// <summary>
        /// 推荐服务器标志
        /// </summary>
        public bool IsRecomend { get; set; }
    }

    /// <summary>
    /// 选择服务器的回调事件
    /// </summary>
    /// <param name="regionItem">当前点击的服务器</param>
    public delegate void VoidDelegate(RegionItem regionItem);
    public VoidDelegate OnSelectServer;      // 选择服务器回调事件

    private List<RegionItem> mServerRegionList;

    /// <summary>
    /// 外部更新服务器列表
    /// </summary>
    /// <param name="serverList"></param>
    public void RrefreshList(List<RegionItem> serverList)
    {
        mServerRegionList = serverList;

        base.StartCoroutine(StartToRefresh());
    }


    /// <summary>
    /// Waits one frame before building the items.
    /// </summary>
    private IEnumerator StartToRefresh()
    {
        yield return 0;
        // The items of an earlier call are removed first, so a second RrefreshList lists each
        // server once.
        ClearAllItems();
        for (int i = 0; i < mServerRegionList.Count; i++)
        {
            var uiItem = CreateItem().GetComponent<UIServerRegionItem>();
            uiItem.SetName(mServerRegionList[i].Name);
            uiItem.SetState(mServerRegionList[i].State);
            if (mServerRegionList[i].IsMaintenance)
            {
                uiItem.SetMaintenance();
            }
            if (mServerRegionList[i].IsRecomend)
            {
                uiItem.SetRecomend();
            }
            // The region item itself is stored as the click parameter.
            AddBtnDelegateEvent(uiItem.gameObject, OnHandleBtnServer, mServerRegionList[i]);
        }
    }

    private void OnHandleBtnServer(GameObject go)
    {
        // The item is the one the button was built from.
        RegionItem item = (RegionItem)GetClickParameter(go);
        if (OnSelectServer!= null)
        {
            OnSelectServer(item);
        }
    }
}
