/*
 * Wraps the startup loading screen. OnCreate registers the prefab path with the base UI object,
 * while Create separately instantiates the same prefab from Resources and keeps it in obj. Both
 * Close and OnDestroy destroy that copy immediately.
 */
using Libra.Unity.UI;
using SimpleFramework;
using UnityEngine;

/// <summary>
/// 游戏初期数据加载管理类
/// </summary>
public class LogicAssetsLoad : LIBUnityUIObj<UIAssetsLoad>
{
    /// <summary>
    /// 游戏初期数据加载的对象
    /// </summary>
    private GameObject obj;

    protected override void OnCreate()
    {
        base.OnCreate();
        SetPrefab("UpLoad/UIAssetsLoad");
    }

    /// <summary>
    /// 创建界面
    /// </summary>
    public void Create()
    {
        obj = GameObject.Instantiate(Resources.Load("UpLoad/UIAssetsLoad") as GameObject);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        GameObject.DestroyImmediate(obj);
    }

    /// <summary>
    /// 关闭界面
    /// </summary>
    public void Close()
    {
        GameObject.DestroyImmediate(obj);
    }
}
