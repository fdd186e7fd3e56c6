/*
 * Shows the shortest login flow: build the globals, wait for Lua, open the login UI with this
 * object as listener, and log the account data that comes back. Lua calls the Get methods to learn
 * the game, device and OS. It reports results through OnLoginSuccessfully and
 * OnLaunchOtherPlatform.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SimpleFramework;
using SimpleFramework.Manager;
using UnityEngine;

/// <summary>
/// 最简登陆示例
/// </summary>
public class FrLoginTest : MonoBehaviour, IFrLoginListener
{
    IEnumerator Start()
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
        //ignoreIfAccountExist为true时，如果本地已存在登陆数据，会忽略登陆界面直接调用OnLoginSuccessfully
        FrLoginHelper.Launch(this, true);
    }

    public void OnLoginSuccessfully(Dictionary<String, object> dic)
    {
        // The keys read here must be present in the converted table. serversId and roleInfo arrive
        // as List<object>, with each role entry a Dictionary<String, object>, because
        // TransferTable converts nested tables.
        Debug.Log("============== name " + dic["name"]);
        Debug.Log("============== signature " + dic["signature"]);
        Debug.Log("============== token " + dic["token"]);
        Debug.Log("============== otherId " + dic["otherId"]);
        Debug.Log("============== deviceId " + dic["deviceId"]);
        Debug.Log("============== id " + dic["id"]);
        Debug.Log("============== email " + dic["email"]);
        Debug.Log("============== roleInfo " + dic["roleInfo"]);
        Debug.Log("============== serverId " + dic["serverId"]);
        if (dic["serversId"] != null)
        {
            List<object> serversId = (List<object>)dic["serversId"];
            foreach (object serverId in serversId)
            {
                Debug.Log("================ serverid " + serverId);
            }
        }
        if (dic["roleInfo"] != null)
        {
            List<object> roleInfos = (List<object>)dic["roleInfo"];
            foreach (Dictionary<String, object> roleInfo in roleInfos)
            {
                // GetType shows whether serverid came through as Int32 or stayed Double.
                Debug.Log("================ content " + roleInfo["content"] + " serverid " + roleInfo["serverid"] + " " + roleInfo["serverid"].GetType());
            }
        }

        //Clear后账号登陆数据会被清除
        FrLoginHelper.Clear();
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
        // Appends a fixed suffix, so the device id Lua sees here differs from AppConst.DeviceId.
        return AppConst.DeviceId + "216sg52sd";
    }

    public string GetOSP()
    {
        return AppConst.OSP;
    }

    public void OnLaunchOtherPlatform(string platformName)
    {
        // Only logs; unlike the complete sample it never calls NotifyOtherPlatformData.
        Debug.Log("Launch platform " + platformName);
    }
}
