/*
 * Bridges the Lua server-list UI and a C# handler. Launch stores the handler, loads the script and
 * passes this object to Lua. Lua then reports a chosen region, maintenance, a return to login or a
 * needed update through the public methods, which forward to the handler or show a dialog.
 */
using System;
using LuaInterface;
using SimpleFramework;
using UnityEngine;

internal class ServerListManager : LuaBehaviour
{
    private ISelectServerRegionHandler m_SelectServerRegionHandler = null;

    protected void Awake()
    {
        this.gameObject.name = "UIServerList";
    }

    protected void Start()
    {

    }

    protected void OnDestroy()
    {

    }

    public void Destroy()
    {
        CallMethod("DestroyServerList");
    }

    public void Launch(String version, string gameid, string uid, string deviceId, ISelectServerRegionHandler handler)
    {
        this.m_SelectServerRegionHandler = handler;
        LuaManager.DoFile("Game/FrServerList/UIServerList");
        // Unlike the login manager there is no launch guard, so each call reloads the script.
        CallMethod("LaunchServerList", version, gameid, uid, deviceId, this);
    }

    public bool IsInitialize()
    {
        return LuaBehaviour.initialize;
    }

    public void OnDecideServerRegion(LuaTable table)
    {
        this.m_SelectServerRegionHandler.OnDecideServerRegion((System.Collections.Generic.Dictionary<String, object>)FrConstantAction.TransferTable(table));
    }

    public void OnSelectedServerMaintenance(string duration)
    {
        this.m_SelectServerRegionHandler.OnSelectedServerMaintenance(duration);
    }

    public void BackToLogin()
    {
        this.m_SelectServerRegionHandler.OnBackToLogin();
    }

    public void NeedNewVersion()
    {
		Debug.Log("NeedNewVersionNeedNewVersionNeedNewVersionNeedNewVersion");
		LegendRoot.GetInstance().PopConfirmDialog(LocalizationManager.GetInstance().GetString("${UI_LOGIN_57}"), delegate(Libra.AlertDialog alertDialog, byte whichButton, int dialogId)
		{
		    // Only button 1 opens the update link; any other button does nothing here.
		    if (whichButton == 1)
		    {
				Application.OpenURL("https://itunes.apple.com/jp/app/last-epic/idYOUR_APP_ID?l=zh&ls=1&mt=8");
			}
		}, -1, string.Empty);
    }
}
