using System.Collections.Generic;
using Legend;
using UnityEngine;

/// <summary>
/// Loads and unloads the character asset bundles by name and keeps their dependency configs.
/// Objects are loaded through Resources under the bundle name and kept until unloaded.
/// </summary>
public class FrAssetBundleManager
{
    public class AssetbundleConfig
    {
        public GlobalDependency m_globalDependency = new GlobalDependency();
    }

    private static FrAssetBundleManager instance;

    private Dictionary<string, AssetbundleConfig> m_AssetbundleConfigs = new Dictionary<string, AssetbundleConfig>();
    private Dictionary<string, FrGameObject> m_Loaded = new Dictionary<string, FrGameObject>();

    public static FrAssetBundleManager GetInstance()
    {
        if (instance == null)
        {
            instance = new FrAssetBundleManager();
        }
        return instance;
    }

    /// <summary>
    /// Dependency config per bundle name.
    /// </summary>
    public Dictionary<string, AssetbundleConfig> AssetbundleConfigs
    {
        get { return m_AssetbundleConfigs; }
    }

    /// <summary>
    /// A name already loaded gives the same object again.
    /// </summary>
    public FrGameObject LoadAssetBundle(string name, bool withDependency)
    {
        FrGameObject obj;
        if (!m_Loaded.TryGetValue(name, out obj))
        {
            obj = new FrGameObject();
            obj.name = name;
            obj.asset = Resources.Load(name);
            obj.isDone = true;
            m_Loaded.Add(name, obj);
        }
        return obj;
    }

    public void UnloadAssetBundle(string name, bool unloadAllLoadedObjects)
    {
        m_Loaded.Remove(name);
    }
}
