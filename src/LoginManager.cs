/*
 * Bridges the Lua login UI and a C# listener. Launch loads the Lua script and hands this object to
 * Lua, which calls back the public methods. Results go on to the listener, with
 * OnLoginSuccessfully first converting the LuaTable, and the Get methods read device and game data
 * from it. SetListener must run before Lua calls back, or those forwards hit a null listener.
 */
using System;
using System.Collections.Generic;
using LuaInterface;
using SimpleFramework;
using UnityEngine;

internal class LoginManager : LuaBehaviour
{
    private IFrLoginListener m_Listener = null;
    private bool m_IsLaunch = false;

    protected void Awake()
    {
        this.gameObject.name = "FrLoginUI";
    }

    protected void Start()
    {

    }

	protected void OnDestroy()
	{
        
	}

    public void SetListener(IFrLoginListener listener)
    {
        m_Listener = listener;
    }

    public void NotifyOtherPlatformData(int resultId, String platformName, string param)
    {
        CallMethod("NotifyOtherPlatformData", resultId, platformName, param);
    }

    public void Launch(bool ignoreIfAccountExist)
    {
        // The flag stops a second load on this instance. If Lua is not ready, the call does
        // nothing and the flag stays false, so a later call can retry.
        if (!m_IsLaunch)
        {
            if (LuaBehaviour.initialize)
            {
                m_IsLaunch = true;
                LuaManager.DoFile("Game/FrLogin/FrLoginUI");
                CallMethod("LaunchLoginSystem", this, ignoreIfAccountExist);
            }
        }
    }

    public void Destroy()
    {
        CallMethod("DestroyLoginSystem");
    }

    public bool IsInitialize()
    {
        return LuaBehaviour.initialize;
    }

    public void OnLaunchOtherPlatform(string platformName)
    {
        m_Listener.OnLaunchOtherPlatform(platformName);
    }

    public void OnLoginSuccessfully(LuaTable table)
    {
        m_Listener.OnLoginSuccessfully((Dictionary<String, object>)FrConstantAction.TransferTable(table));
    }

    //提供给lua
    public string GetModel()
    {
        return m_Listener.GetModel();
    }

    public string GetOSVer()
    {
        return m_Listener.GetOSVer();
    }

    public string GetGameId()
    {
        return m_Listener.GetGameId();
    }

    public string GetDeviceId()
    {
        return m_Listener.GetDeviceId();
    }

    public string GetOSP()
    {
        return m_Listener.GetOSP();
    }
}
