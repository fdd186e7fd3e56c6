/*
 * Drives the full sample flow from account login to server-region choice and role reporting.
 * StartLogin builds the global singletons, waits for Lua, then opens the login UI with this object
 * as listener. Lua calls back through OnLoginSuccessfully, which tears the login UI down and
 * starts StartServerList. The server list then reports back through OnDecideServerRegion,
 * OnSelectedServerMaintenance or OnBackToLogin. Going back to login reruns StartLogin with the
 * saved-account shortcut turned off.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SimpleFramework;
using SimpleFramework.Manager;
using UnityEngine;

/// <summary>
/// 完整登陆示例
/// </summary>
public class FrCompleteLoginTest : MonoBehaviour, IFrLoginListener, ISelectServerRegionHandler
{
    void Start()
    {
        StartCoroutine(StartLogin(true));
    }

    /// <summary>
    /// Runs as a coroutine so the wait for Lua can span frames, since yield return 0 resumes on the
    /// next frame. Start passes true, while OnBackToLogin passes false so the login screen is shown
    /// again.
    /// </summary>
    IEnumerator StartLogin(bool ingoreIfAccountExist)
    {
        //构造全局单例
        GlobalGenerator.Build();

        //等待全局单例构造完成
        while (!GlobalGenerator.IsLuaInitialized())
        {
            yield return 0;
        }

        //加载登陆界面
        FrLoginHelper.Init();

        //启动登陆
        //ingoreIfAccountExist为true时，忽略本地如果已存在登陆数据,可以直接过次登陆,跳过登陆选择界面
        FrLoginHelper.Launch(this, ingoreIfAccountExist);
    }

    public void OnLaunchOtherPlatform(string platformName)
    {
        Debug.Log("Launch platform " + platformName);

        //模拟gc平台登陆
        string gcid = "111111111111111";
        // Hashes the id with a salt appended. The id and hash are sent as JSON, then base64, back
        // into the Lua login flow with result id 0.
        string md5Secret = Libra.Unity.MD5Utils.MD5(gcid + "YOUR_GC_SALT");
        // Doubled braces are literal braces in string.Format, giving {"gcid":"<id>",
        // "md5":"<hash>"}.
        string data = string.Format("{{\"gcid\":\"{0}\", \"md5\":\"{1}\"}}", gcid, md5Secret);
        byte[] bytes = System.Text.Encoding.UTF8.GetBytes(data);
        FrLoginHelper.NotifyOtherPlatformData(0, platformName, Convert.ToBase64String(bytes));
    }

    public void OnLoginSuccessfully(Dictionary<String, object> dic)
    {
        // Each key read below must be present in the converted table, or the dictionary indexer
        // throws KeyNotFoundException.
        Debug.Log("xxxxxxxxxxxxxxxxxxxx " + FrConstantAction.GetServerAddress());
        Debug.Log("============== name " + dic["name"]);
        Debug.Log("============== signature " + dic["signature"]);
        Debug.Log("============== token " + dic["token"]);
        Debug.Log("============== otherId " + dic["otherId"]);
        Debug.Log("============== deviceId " + dic["deviceId"]);
        Debug.Log("============== id " + dic["id"]);
        Debug.Log("============== email " + dic["email"]);
        Debug.Log("============== roleInfo " + dic["roleInfo"]);
        Debug.Log("============== serverId " + dic["serverId"]);
        Debug.Log("============== json " + dic["accountJson"]);
        if (dic["serversId"] != null)
        {
            // These casts work because TransferTable turns nested Lua tables into List<object> for
            // array-like tables and Dictionary<String, object> for keyed ones.
            List<object> serversId = (List<object>)dic["serversId"];
            foreach(object serverId in serversId)
            {
                Debug.Log("================ serverid " + serverId);
            }
        }
        if (dic["roleInfo"] != null)
        {
            List<object> roleInfos = (List<object>)dic["roleInfo"];
            foreach (Dictionary<String, object> roleInfo in roleInfos)
            {
                // GetType shows whether serverid came through as Int32 or stayed Double after
                // conversion.
                Debug.Log("================ content " + roleInfo["content"] + " serverid " + roleInfo["serverid"] + " " + roleInfo["serverid"].GetType());
            }
        }

        //Clear后账号登陆数据会被清除
        FrLoginHelper.Clear();

        //进入区服流程
        StartCoroutine(StartServerList(dic["id"] + ""));
    }

    public string GetGameId()
    {
        return "1001";
    }

    public string GetModel()
    {
        return "TestModel";
    }

    public string GetOSVer()
    {
        return AppConst.OSVer;
    }

    public string GetDeviceId()
    {
        return AppConst.DeviceId;
    }

    public string GetOSP()
    {
        return AppConst.OSP;
    }

    IEnumerator StartServerList(string uid)
    {
        Debug.Log("StartServerList");
        FrServerListHelper.Init();

        while (!FrServerListHelper.IsInitialize())
        {
            yield return 0;
        }

        //进入区服页面
        FrServerListHelper.Launch("1.00", GetGameId(), uid, AppConst.DeviceId, this);
    }

    public void OnDecideServerRegion(Dictionary<String, object> dic)
    {
        Debug.Log("serverId " + dic["serverId"]);
        Debug.Log("gameAddress " + dic["gameAddress"]);
        Debug.Log("battleAddress " + dic["battleAddress"]);
        Debug.Log("assetsAddress " + dic["assetsAddress"]);
        Debug.Log("chatAddress " + dic["chatAddress"]);
        Debug.Log("iapAddress " + dic["iapAddress"]);

        //清除区服登陆页面
        FrServerListHelper.Clear();

        //上报角色服务器信息
        FrConstantAction.UpdateRoleInfo(this.GetGameId(), "86861", (int)dic["serverId"], "asbsdd");
    }

    public void OnSelectedServerMaintenance(string maintenanceDuration)
    {
        Debug.Log("服务器维护 " + maintenanceDuration);
    }

    public void OnBackToLogin()
    {
        //清除区服登陆页面
        FrServerListHelper.Clear();
        //重新进入登陆页面
        StartCoroutine(StartLogin(false));
    }
}
