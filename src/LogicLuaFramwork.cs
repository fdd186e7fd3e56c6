/*
 * Runs the resource update screen. OnCreate registers this object as the Lua event listener,
 * cleared again in OnDestroy, and starts a coroutine that raises m_StartUpdate after two seconds.
 * OnUpdate then builds the Lua generator, waits for Lua to initialize and reloads the login
 * localization table; one frame later it reports completion to the handler. Lua events update the
 * progress panel, and a failed download raises m_StartUpdate again once the player confirms, so
 * the same sequence reruns.
 */
using SimpleFramework;
using Libra.Unity.UI;
using System.Collections;

/// <summary>
/// lua框架的入口逻辑类
/// </summary>
public class LogicLuaFramwork : LIBUnityUIObj<UIUpdateResource>, LuaEventSystem.IListener
{
    public interface IUpdateHandler
    {
        void OnUpdateResourceFinish();
    }

    private IUpdateHandler m_Handler;

    public LogicLuaFramwork(IUpdateHandler handler)
    {
        m_Handler = handler;
    }

    /// <summary>
    /// 热更新相关事件的监听器
    /// </summary>
    /// <param name="luaEvent"></param>
    public void OnRecieveEvent(LuaEventSystem.LuaEvent luaEvent)
    {
        switch (luaEvent.eventType)
        {
            case LuaEventSystem.EventType.LoadResVerFinish:                 // 本地版本文件读取完本
                UIScript.SetVisbile(true);
                break;
            case LuaEventSystem.EventType.UpdateSingleFile:                 // 更新单个文件
                break;
            case LuaEventSystem.EventType.UpdateLuaResource:                // 更新lua资源文件
                UIScript.SetFileName(LocalizationManager.GetInstance().GetString("${UI_LOGIN_27}"));
                UIScript.SetDownloadTips(LocalizationManager.GetInstance().GetString("${UI_LOGIN_31}"));
                // args must hold the percent as a boxed float at index 0, and the current size,
                // total size and speed as boxed longs at 1 to 3; any other boxed type makes these
                // unboxing casts throw.
                UIScript.SetFileSize((long)luaEvent.args[1], (long)luaEvent.args[2]);
                UIScript.SetDownloadSpeed((long)luaEvent.args[3]);
                UIScript.SetPercent((float)luaEvent.args[0]);
                break;
            case LuaEventSystem.EventType.ExtractLuaResource:               // 解压lua资源文件
                UIScript.SetFileName(LocalizationManager.GetInstance().GetString("${UI_LOGIN_26}"));
                UIScript.SetDownloadTips(string.Empty);
                UIScript.SetDownloadSpeed(string.Empty);
                UIScript.SetFileSize(string.Empty);
                UIScript.SetPercent((float)luaEvent.args[0]);
                break;
            case LuaEventSystem.EventType.UpdateLuaResourceFailed:          // 下载失败的处理
                LegendRoot.GetInstance().PopConfirmDialog(LocalizationManager.GetInstance().GetString("${UI_LOGIN_2}"), (Libra.AlertDialog alertDialog, byte whichButton, int dialogId) =>
                {
                    alertDialog.Cancel();
                    // Raising the flag makes the next OnUpdate run the build-and-load sequence
                    // again.
                    m_StartUpdate = true;
                });
                break;
        }
    }

    /// <summary>
    /// Set by the startup coroutine or by a retry, then consumed by OnUpdate, which turns it into
    /// m_DoUpdate.
    /// </summary>
    private bool m_StartUpdate = false;
    /// <summary>
    /// Stays set across frames until Lua reports it is initialized, so the load waits without
    /// blocking a frame.
    /// </summary>
    private bool m_DoUpdate = false;

    protected override void OnCreate()
    {
        base.OnCreate();
        SetPrefab("UI/Login/UIUpdateResource");

        // 添加监听器
        LuaEventSystem.SetEventListener(this);
        // 加载本地化数据
        SimpleFramework.AppConst.LoginLocFileName = GetFilePath();

        // 启动更新逻辑
        LegendRoot.GetInstance().StartCoroutine(StartUpdate());
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        // 清除监听器
        LuaEventSystem.SetEventListener(null);

		UnityEngine.Debug.Log ("LogicUpdateResource Destroy");
    }

    protected override void OnUpdate()
    {
        base.OnUpdate();

        // 等到lua框架搭建完成之后，开始资源下载
        if (m_StartUpdate)
        {
            // On a retry, Build is skipped if the generator was already built.
            if(!GlobalGenerator.IsBuild())
            {
                GlobalGenerator.Build();
            }
            m_DoUpdate = true;
            m_StartUpdate = false;
        }

        if (m_DoUpdate && GlobalGenerator.IsLuaInitialized())
        {
            m_DoUpdate = false;

            // 加载本地化数据
            string loginLocFilePath = Util.DataPath + GetFilePath();
            LocalizationManager.GetInstance().LoadCustomTable(loginLocFilePath);

            LegendRoot.GetInstance().StartCoroutine(StartToLoadConstantResource());
        }
    }

    private IEnumerator StartToLoadConstantResource()
    {
        yield return 0;

        // Called one frame after the table load; m_Handler must be non-null here.
        m_Handler.OnUpdateResourceFinish();
    }

    /// <summary>
    /// 获取文件路径名
    /// </summary>
    private string GetFilePath()
    {
        // Relies on LoadOriginalLocUtil.LoadLoginLoc having set ConstantData.LoginLocFileName
        // first; otherwise only the folder is returned.
        return "uLua/lua/Game/" + ConstantData.LoginLocFileName;
    }

    private IEnumerator StartUpdate()
    {
        float waitingForAnimTime = 2.0f;
        yield return new UnityEngine.WaitForSeconds(waitingForAnimTime);

        m_StartUpdate = true;
		UnityEngine.Debug.Log ("LogicUpdateResource Create");
    }
}
