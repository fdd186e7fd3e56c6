/*
 * Tests the server-list UI on its own: build the globals, wait for Lua, then launch the list with
 * a fixed version, game id and uid. A chosen region is logged, the list is cleared and the role's
 * server is reported. Going back to login only logs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LuaInterface;
using SimpleFramework;
using SimpleFramework.Manager;
using UnityEngine;

public class TestServerList : MonoBehaviour, ISelectServerRegionHandler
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

        //加载区服界面
        FrServerListHelper.Init();

        //进入区服页面
		FrServerListHelper.Launch("100", "1001", "86861", AppConst.DeviceId, this);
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
        FrConstantAction.UpdateRoleInfo("1001", "86861", (int)dic["serverId"], "asbsdd");
    }

    public void OnSelectedServerMaintenance(string maintenanceDuration)
    {
        Debug.Log("服务器维护 " + maintenanceDuration);
    }

    public void OnBackToLogin()
    {
        Debug.Log("返回登陆");
    }
}
