/*
 * Keeps one static LoginManager on a fresh GameObject and forwards calls to it. Init builds the
 * globals if needed and must run before Launch, NotifyOtherPlatformData or IsInitialize. Clear
 * runs the Lua teardown, destroys the object and nulls the field, so another Init is needed before
 * reuse.
 */
using System;
using SimpleFramework;
using UnityEngine;

public class FrLoginHelper
{
    private static LoginManager k_LoginManager = null;

    public static void Init()
    {
        if (!GlobalGenerator.IsBuild())
        {
            GlobalGenerator.Build();
        }
        GameObject gameObject = new GameObject();
        k_LoginManager = gameObject.AddComponent<LoginManager>();
    }

    public static void Launch(IFrLoginListener listener, bool ignoreIfAccountExist = true)
    {
        k_LoginManager.SetListener(listener);
        k_LoginManager.Launch(ignoreIfAccountExist);
    }

    public static void NotifyOtherPlatformData(int resultId, String platformName, string param)
    {
        k_LoginManager.NotifyOtherPlatformData(resultId, platformName, param);
    }

    public static bool IsInitialize()
    {
        return k_LoginManager.IsInitialize();
    }

    public static void Clear()
    {
        k_LoginManager.Destroy();
        UnityEngine.Object.Destroy(k_LoginManager.gameObject);
        k_LoginManager = null;
    }
}
