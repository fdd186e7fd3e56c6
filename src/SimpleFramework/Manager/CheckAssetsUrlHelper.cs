/*
 * Reads a JSON server list into download-URL entries and files each entry in one of three lookup
 * tables: by device id, by osp joined to osver, or by osp alone. The constructor first narrows the
 * data to the serverlist of the entry whose platform matches AppConst.AppPlatformName. It then
 * builds one UrlContainer per row. Callers query the tables through the three getters, each of
 * which returns null when its key is absent.
 */
using System;
using System.Collections.Generic;
using LitJson;

namespace SimpleFramework.Manager
{
    /// <summary>
    /// 定义UrlContainer类型，表示某个运营商在ios或android平台下设定的服务器下载路径
    /// </summary>
    public class UrlContainer
    {
        public UrlContainer()
        { 
        
        }

        public string commonAssetsUrl { get; set; }//common资源的下载服务器的路径

        public string gameAssetsUrl { get; set; }

        public bool isLocal { get; set; }

        public bool debuginfo { get; set; }
    }

    /// <summary>
    /// 检查资源服务器地址辅助类
    /// </summary>
    public class CheckAssetsUrlHelper
    {
        private Dictionary<string, UrlContainer> m_DeviceIdDic = new Dictionary<string, UrlContainer>();

        private Dictionary<string, UrlContainer> m_OsDic = new Dictionary<string,UrlContainer>();

        private Dictionary<string, UrlContainer> m_DefaultOsDic = new Dictionary<string, UrlContainer>();
     
        public CheckAssetsUrlHelper(JsonData jsonData)
        {
            UnityEngine.Debug.Log("check platform");
            int count = jsonData.Count;
            //找到相应游戏平台
            for (int i = 0; i < count; i++)
            {
                if (jsonData[i]["platform"].Equals(AppConst.AppPlatformName))
                {
                    UnityEngine.Debug.Log("find platform config " + AppConst.AppPlatformName);
                    // Replaces the root with the matching platform's serverlist. The loop stops at
                    // the first match, so later entries for the same platform are ignored.
                    jsonData = jsonData[i]["serverlist"];
                    break;
                }
            }

            count = jsonData.Count;
            for (int j = 0; j < count; j++)
            {
                string deviceid = (string)jsonData[j]["deviceid"];
                string osp = (string)jsonData[j]["osp"];
                string osver = (string)jsonData[j]["osver"];
                string curl = (string)jsonData[j]["curl"];
                string gurl = (string)jsonData[j]["gurl"];
                bool local = (bool)jsonData[j]["local"];
                // debuginfo is optional and defaults to false, while the other five fields are
                // read without a presence check.
                bool debuginfo = false;
                if (jsonData[j].Keys.Contains("debuginfo"))
                {
                    debuginfo = (bool)jsonData[j]["debuginfo"];
                }

                UrlContainer urlContainer = new UrlContainer();
                urlContainer.commonAssetsUrl = curl;
                urlContainer.gameAssetsUrl = gurl;
                urlContainer.isLocal = local;
                urlContainer.debuginfo = debuginfo;

                // Each row goes into exactly one table: a non-empty deviceid takes priority, then
                // a non-empty osver, and otherwise osp alone. Dictionary.Add throws on a duplicate
                // key, so two rows with the same key make construction fail.
                if (!string.IsNullOrEmpty(deviceid))
                {
                    m_DeviceIdDic.Add(deviceid, urlContainer);
                }
                else if (!string.IsNullOrEmpty(osver))
                {
                    // The key is a plain concatenation, so osp "a" with osver "10" is stored as
                    // "a10", and GetOSUrl must be given that same joined string.
                    m_OsDic.Add(osp + osver, urlContainer);
                }
                else
                {
                    m_DefaultOsDic.Add(osp, urlContainer);
                }
            }
        }

        /// <summary>
        /// 返回默认运营商配置的地址
        /// </summary>
        public UrlContainer GetDefaultOSPUrl(string osp) {

            // Returns null instead of throwing for an unknown osp, so callers must check the
            // result for null.
            if (m_DefaultOsDic.ContainsKey(osp))
            {
                return m_DefaultOsDic[osp];
            }
            return null;
        }

        /// <summary>
        /// 返回默认运营商下，os版本对应的地址
        /// </summary>
        public UrlContainer GetOSUrl(string os)
        {
            if (m_OsDic.ContainsKey(os))
            {
                return m_OsDic[os];
            }
            return null;
        }

        /// <summary>
        /// 返回设备对应的服务器下载地址
        /// </summary>
        public UrlContainer GetDeviceIdUrl(string deviceid)
        {
            if (m_DeviceIdDic.ContainsKey(deviceid))
            {
                return m_DeviceIdDic[deviceid];
            }
            return null;
        }

    }
}
