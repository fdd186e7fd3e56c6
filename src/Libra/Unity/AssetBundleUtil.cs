/*
 * Caches loaded AssetBundles by path, with a reference count per path. A bundle loaded several
 * times, whether directly or as a dependency, stays loaded until it has been released as often as
 * it was counted. Manifests go into m_ManifestList first. Each load then asks every manifest for
 * the bundle's direct dependencies, loads or counts them from the main bundle's directory, and
 * finally loads or counts the main bundle. UnloadBundle walks the same dependency lists to
 * decrement counts. UnloadAll ignores counts and unloads everything except do-not-destroy entries,
 * which only the synchronous LoadBundle records.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using Object = UnityEngine.Object;

using AssetBundle = UnityEngine.AssetBundle;

namespace Libra.Unity
{
    /// <summary>
    /// AssetBundle加载卸载工具
    /// </summary>
    public class AssetBundleUtil
    {
        /// <summary>
        /// Pairs a loaded bundle with Times. Every load of its path adds one, including loads where
        /// it is needed as a dependency. UnloadSingleBundle removes one and unloads the bundle when
        /// Times reaches zero.
        /// </summary>
        private class AssetBundleHelper
        {
            public int Times { get; set; }
            public UnityEngine.AssetBundle Bundle { get; set; }
        }

        public delegate void VoidDelegate(AssetBundle bundle);
        /// <summary>
        /// Keys are paths. A main bundle is keyed by the path passed in, and a dependency by the
        /// main bundle's directory plus the dependency name. The same bundle reached both ways
        /// shares one entry only when the two strings match exactly.
        /// </summary>
        private static Dictionary<string, AssetBundleHelper> m_BundleDic;
        /// <summary>
        /// Holds the same helper objects as m_BundleDic for the bundles UnloadAll must skip;
        /// nothing in this class removes its entries.
        /// </summary>
        private static Dictionary<string, AssetBundleHelper> m_BundleDicDoNotDestroy;
        /// <summary>
        /// Every manifest here is asked for dependencies, so a bundle named in two manifests has
        /// its dependencies counted once per manifest. UnloadBundle decrements them the same number
        /// of times.
        /// </summary>
        private static List<UnityEngine.AssetBundleManifest> m_ManifestList;

        public static IDoNotDestroyABList doNotDestroyAbList;

        static AssetBundleUtil()
        {
            m_BundleDic = new Dictionary<string, AssetBundleHelper>();
            m_BundleDicDoNotDestroy = new Dictionary<string, AssetBundleHelper>();
            m_ManifestList = new List<UnityEngine.AssetBundleManifest>();
        }
        #region 协程加载卸载方法
        /// <summary>
        /// The manifest is added only when the coroutine's download completes, so bundles loaded
        /// before then get no dependency lookup.
        /// </summary>
        public static void LoadManifest(MonoBehaviour monoScript, string path)
        {
            LoadBundle(monoScript, path, OnGetManifest);
        }

        public static void LoadManifest(string path)
        {
            AssetBundle Bundle = AssetBundle.LoadFromFile(path);
            UnityEngine.AssetBundleManifest manifest = Bundle.LoadAsset("AssetBundleManifest") as UnityEngine.AssetBundleManifest;
            m_ManifestList.Add(manifest);
            Bundle.Unload(false);
        }

        static void OnGetManifest(AssetBundle bundle)
        {
            m_ManifestList.Add((UnityEngine.AssetBundleManifest)bundle.LoadAsset("AssetBundleManifest"));
            bundle.Unload(false);
        }
        private static string GetFileName(string fullPath)
        {
            DirectoryInfo info = new DirectoryInfo(fullPath);
            return info.Name;
        }

        /// <summary>
        /// Strips the last path segment and keeps the trailing separator: "data/ui/main.ab" has
        /// name "main.ab" and returns "data/ui/", to which dependency names are appended. Because
        /// the search is from the end, earlier matching text in the directory is left alone. A name
        /// not found returns the path unchanged.
        /// </summary>
        private static string GetFilePath(string fullPath)
        {
            DirectoryInfo info = new DirectoryInfo(fullPath);
            string name = info.Name;
            int index = fullPath.LastIndexOf(name, StringComparison.Ordinal);
            return index >= 0 ? fullPath.Remove(index, name.Length) : fullPath;
        }

        /// <summary>
        /// Calls Unload(true) on every cached bundle not recorded as do-not-destroy, whatever its
        /// Times, then releases unused assets and runs a garbage collection.
        /// </summary>
        public static void UnloadAll()
        {
            // Keys are gathered first because removing from a Dictionary while enumerating it
            // throws.
            List<string> deletePathList = new List<string>();
            foreach (KeyValuePair<string, AssetBundleHelper> item in m_BundleDic)
            {
                if (!m_BundleDicDoNotDestroy.ContainsKey(item.Key))
                {
                    deletePathList.Add(item.Key);
                }
            }
            foreach (var item in deletePathList)
            {
                m_BundleDic[item].Bundle.Unload(true);
                m_BundleDic.Remove(item);
            }
            Resources.UnloadUnusedAssets();
            System.GC.Collect();
        }

        /// <summary>
        /// Mirrors the loaders: one decrement for the main bundle and one per dependency per
        /// manifest. Example: a bundle loaded twice has Times 2; the first call leaves it at 1 and
        /// still loaded, and the second unloads it.
        /// </summary>
        public static void UnloadBundle(string path)
        {
            UnloadSingleBundle(path);
            foreach (var manifest in m_ManifestList)
            {
                string[] bundleTemp = manifest.GetDirectDependencies(GetFileName(path));
                foreach (var item in bundleTemp)
                {
                    UnloadSingleBundle(GetFilePath(path) + item);
                }
            }
        }

        /// <summary>
        /// StartCoroutine runs the coroutine up to its first yield immediately. When the
        /// dependencies and the bundle are already cached, the callback therefore fires before this
        /// call returns.
        /// </summary>
        public static void LoadBundle(MonoBehaviour monoScript, string path, VoidDelegate callback)
        {
            monoScript.StartCoroutine(LoadSingleBundle(path, callback));
        }

        private static IEnumerator LoadSingleBundle(string path, VoidDelegate callback)
        {
            foreach (var manifest in m_ManifestList)
            {
                string filePath = GetFilePath(path);
                string[] bundleTemp = manifest.GetDirectDependencies(GetFileName(path));
                foreach (var depBundle in bundleTemp)
                {
                    string fullPath = filePath + depBundle;
                    if (m_BundleDic.ContainsKey(fullPath))
                    {
                        m_BundleDic[fullPath].Times += 1;
                        continue;
                    }
                    // Dependencies are fetched one at a time, each download awaited before the
                    // next starts.
                    WWW www = new WWW(fullPath);
                    yield return www;
                    // Checked again after the wait because another coroutine may have cached the
                    // same path meanwhile; a second Dictionary.Add with that key would throw.
                    if (m_BundleDic.ContainsKey(fullPath))
                    {
                        m_BundleDic[fullPath].Times += 1;
                    }
                    else if (string.IsNullOrEmpty(www.error))
                    {
                        AssetBundleHelper helper = new AssetBundleHelper();
                        helper.Times = 1;
                        helper.Bundle = www.assetBundle;
                        m_BundleDic.Add(fullPath, helper);
                    }
                    else
                    {
                        UnityEngine.Debug.LogError("Load Prefab Assetbundles Error : " + www.error);
                    }
                    www.Dispose();
                }
            }

            if (m_BundleDic.ContainsKey(path))
            {
                m_BundleDic[path].Times += 1;
                if (callback != null)
                {
                    callback(m_BundleDic[path].Bundle);
                }
                yield return 0;
            }
            else
            {
                WWW www = new WWW(path);
                yield return www;
                if (m_BundleDic.ContainsKey(path))
                {
                    m_BundleDic[path].Times += 1;
                    if (callback != null)
                    {
                        callback(m_BundleDic[path].Bundle);
                    }
                }
                else if (string.IsNullOrEmpty(www.error))
                {
                    AssetBundleHelper helper = new AssetBundleHelper();
                    helper.Times = 1;
                    helper.Bundle = www.assetBundle;
                    m_BundleDic.Add(path, helper);
                    if (callback != null)
                    {
                        callback(helper.Bundle);
                    }
                }
                else
                {
                    UnityEngine.Debug.LogError("Load Prefab Assetbundles Error : " + www.error);
                    if (callback != null)
                    {
                        // On a failed main load the callback receives null.
                        callback(null);
                    }
                }
                www.Dispose();
            }
            Resources.UnloadUnusedAssets();
        }
        /// <summary>
        /// A path not in the cache is ignored. At zero the bundle is unloaded with Unload(true),
        /// which also destroys objects loaded from it, and its entry is removed.
        /// </summary>
        private static void UnloadSingleBundle(string path)
        {
            if (m_BundleDic.ContainsKey(path))
            {
                m_BundleDic[path].Times -= 1;
                if (m_BundleDic[path].Times == 0)
                {
                    m_BundleDic[path].Bundle.Unload(true);
                    m_BundleDic.Remove(path);
                }
            }
        }
        #endregion

        #region 同步方法，慎用
        /// <summary>
        /// Counts the same way as the coroutine path, but blocks, reads with LoadFromFile and
        /// returns the main bundle, or null if it cannot be loaded. When doNotDestroyAbList reports
        /// the main path, the main bundle and any dependency first loaded by this call are also
        /// recorded as do-not-destroy. A dependency that is already cached is only counted.
        /// </summary>
        public static AssetBundle LoadBundle(string path)
        {
            bool doNotDestroy = false;
            if (doNotDestroyAbList != null)
            {
                doNotDestroy = doNotDestroyAbList.IsDoNotDestroyAssetBundle(path);
            }

            foreach (var manifest in m_ManifestList)
            {
                string filePath = GetFilePath(path);
                string[] bundleTemp = manifest.GetDirectDependencies(GetFileName(path));

                foreach (var depBundle in bundleTemp)
                {
                    string fullPath = filePath + depBundle;
                    if (m_BundleDic.ContainsKey(fullPath))
                    {
                        m_BundleDic[fullPath].Times += 1;
                        continue;
                    }
                    AssetBundle bundle = AssetBundle.LoadFromFile(fullPath);
                    if (bundle != null)
                    {
                        AssetBundleHelper helper = new AssetBundleHelper();
                        helper.Times = 1;
                        helper.Bundle = bundle;

                        m_BundleDic.Add(fullPath, helper);
                        if (doNotDestroy && !m_BundleDicDoNotDestroy.ContainsKey(fullPath))
                        {
                            m_BundleDicDoNotDestroy.Add(fullPath, helper);
                        }
                    }
                    else
                    {
                        UnityEngine.Debug.LogError("Load Prefab Assetbundles Error" + fullPath);
                    }
                }
            }
            AssetBundle mainBundle = null;
            if (m_BundleDic.ContainsKey(path))
            {
                m_BundleDic[path].Times += 1;
                mainBundle = m_BundleDic[path].Bundle;
            }
            else
            {
                //使用file流 相对WWW加载 避免map占用内存较高问题
                mainBundle = AssetBundle.LoadFromFile(path);
                if (mainBundle != null)
                {
                    AssetBundleHelper helper = new AssetBundleHelper();
                    helper.Times = 1;
                    helper.Bundle = mainBundle;

                    m_BundleDic.Add(path, helper);
                    if (doNotDestroy && !m_BundleDicDoNotDestroy.ContainsKey(path))
                    {
                        m_BundleDicDoNotDestroy.Add(path, helper);
                    }
                }
                else
                {
                    UnityEngine.Debug.LogError("Load Prefab Assetbundles Error : " + path);
                }
            }
            return mainBundle;
        }
        #endregion
    }
}
