/*
 * Loads scenes and prefabs for the loader interface. A packaging flag and an exclusion list decide
 * whether a scene comes from an asset bundle or from the built-in scene list. LoadSceneAsync and
 * DestroyScene build the bundle path the same way, from persistentDataPath, ArtResourceUrl and the
 * lowercased scene name, so both must change together. Prefab loading and unloading go straight to
 * Util3D and GameObject.Destroy.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.IO;
using Libra.Unity;
using static Libra.Unity.ResourcesLoad;
using SimpleFramework;

public class LegendResourcesLoader : ILoader 
{
    public LegendResourcesLoader() 
    {

    }
    public AsyncOperation LoadSceneAsync(string sceneName)
    {
        // Stays null when the bundle fails to load, so callers can get null back instead of an
        // operation.
        AsyncOperation result = null;
		if(AppConst.UsePackaging && IsUseAssetBundleScene(sceneName))
		{
            AssetBundle bundle = AssetBundleUtil.LoadBundle(UnityEngine.Application.persistentDataPath + AppConst.ArtResourceUrl + "assets@scene@" + sceneName.ToLower() + ".asset1");
            if(bundle != null)
            {
			    // Only the first scene path in the bundle is used, so the bundle must hold at
			    // least one scene or the indexing below throws.
			    string[] sceneNames = bundle.GetAllScenePaths();
			    Debug.Log("scenepath: " + sceneNames[0]);
			    // SceneManager loads by scene name, so a path ending in "Battle.unity" becomes
			    // "Battle".
			    result = SceneManager.LoadSceneAsync(Path.GetFileNameWithoutExtension(sceneNames[0]));
            }
		}
		else 
        {
            result = SceneManager.LoadSceneAsync(sceneName);
        }
        return result;
    }

    public void DestroyScene(string sceneName)
    {
        if(AppConst.UsePackaging)
        {
            AssetBundleUtil.UnloadBundle(UnityEngine.Application.persistentDataPath + AppConst.ArtResourceUrl + "assets@scene@" + sceneName.ToLower() + ".asset1");            
            AssetBundleUtil.UnloadAll();
        }
    }

    public T OnLoadPrefab<T>(string path) where T : UnityEngine.Object
    {
        return Util3D.CreatePrefab<T>(path, string.Empty);
    }

    public GameObject OnLoadPrefabGameObject(string path)
    {
        return Util3D.CreatePrefabGameObject(path, string.Empty);
    }

    public void OnUnloadGameObject(GameObject obj)
    {
        GameObject.Destroy(obj);
    }

    /// <summary>
    /// Returns false only for an exact, case-sensitive match in NotUseAssetBundleSceneName; the
    /// name is not lowercased here, unlike the bundle path.
    /// </summary>
    private bool IsUseAssetBundleScene(string sceneName)
    {
        foreach(string name in ConstantData.NotUseAssetBundleSceneName)
        {
            if(name == sceneName)
            {
                return false;
            }
        }
        return true;
    }
}
