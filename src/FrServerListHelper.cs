/*
 * Keeps one static ServerListManager on a fresh GameObject and forwards calls to it. Init must
 * come before Launch and IsInitialize. Clear tears down the Lua list, destroys the object and
 * nulls the field, so any further Launch needs another Init.
 */
using System;
using SimpleFramework;
using UnityEngine;

public class FrServerListHelper
{
    private static ServerListManager k_ServerListManager = null;

    public static void Init()
    {
        if (!GlobalGenerator.IsBuild())
        {
            GlobalGenerator.Build();
        }
        GameObject gameObject = new GameObject();
        k_ServerListManager = gameObject.AddComponent<ServerListManager>();
    }

    public static void Launch(string version, string gameid, string uid, string deviceId, ISelectServerRegionHandler handler)
    {
        k_ServerListManager.Launch(version, gameid, uid, deviceId, handler);
    }

    public static bool IsInitialize()
    {
        return k_ServerListManager.IsInitialize();
    }

    public static void Clear()
    {
        k_ServerListManager.Destroy();
        UnityEngine.Object.Destroy(k_ServerListManager.gameObject);
        k_ServerListManager = null;
    }
}
