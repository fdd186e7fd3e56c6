/*
 * Opens the server selection screen. OnCreate initializes the server list helper, then launches it
 * with the version, game, user and device identifiers and the handler given to the constructor;
 * OnDestroy clears the helper.
 */
using Libra.Unity.UI;
using UnityEngine;

/// <summary>
/// 选服
/// </summary>
public class LogicSelectServerRegion : LIBUnityUIObj<UISelectServerRegion>
{
    ISelectServerRegionHandler m_Handler;

    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="handler">处理器</param>
    public LogicSelectServerRegion(ISelectServerRegionHandler handler)
    {
        this.m_Handler = handler;
    }

    protected override void OnCreate()
    {
        base.OnCreate();
        FrServerListHelper.Init();
        FrServerListHelper.Launch(ConstantData.VERSION, ConstantData.GameID, ConstantData.UID, ConstantData.DeviceId,
            m_Handler);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        FrServerListHelper.Clear();
    }
}
