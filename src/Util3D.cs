using System.IO;
using UE = UnityEngine;
using SimpleFramework;

public class Util3D
{
	public static UE.Vector3 ToVector3(legend.battle.logic.WVec pos)
	{
        // Y is dropped and set to 0, keeping the result on the ground plane.
        return new UE.Vector3(pos.X, 0, pos.Z);
	}

	public static UE.Quaternion ToQuaternion(legend.battle.logic.WRot rot)
	{
		int[] intRot = rot.AsQuarternion();
		// The integer components become the quaternion's components as they are, with no scaling.
		return new UE.Quaternion(intRot[0],intRot[1],intRot[2],intRot[3]);
	}

	public static bool PrefabExist(string prefabPath, string bundlePath = "")
	{
        if (bundlePath == string.Empty)
        {
            bundlePath = prefabPath;
        }

        if (AppConst.UsePackaging)
        {
            // Any exception while opening or listing the bundle is caught and reported as false.
            try
            {
                UE.AssetBundle bundle = Libra.Unity.AssetBundleUtil.LoadBundle(UE.Application.persistentDataPath + AppConst.ArtResourceUrl + "assets@resources@" + bundlePath.ToLower().Replace("/", "@") + ".asset1");
                
                if (bundle != null)
                {
                    string[] allAssets = bundle.GetAllAssetNames();
                    foreach (string path in allAssets)
                    {
                        // Names are compared exactly, so the prefab must sit under the lowercased
                        // assets/resources path with a .prefab extension.
                        if (path == "assets/resources/" + prefabPath.ToLower() + ".prefab")
                        {
                            return true;
                        }
                    }
                }

                return false;
            }
            catch (System.Exception e)
            {
                return false;
            }
        }
        else
        {
            // Outside packaging, existence is checked by actually loading the prefab from
            // Resources.
            UE.GameObject load = UE.Resources.Load(prefabPath) as UE.GameObject;
            if (load != null)
            {
                return true;
            }

            return false;
        }
	}

    public static T CreatePrefabGameObject<T>(string prefabPath, string bundlePath = "") where T : UE.Object
    {
        if (bundlePath == string.Empty)
        {
            bundlePath = prefabPath;
        }

        if (AppConst.UsePackaging)
        {
            UE.AssetBundle bundle = Libra.Unity.AssetBundleUtil.LoadBundle(UE.Application.persistentDataPath + AppConst.ArtResourceUrl + "assets@resources@" + bundlePath.ToLower().Replace("/", "@") + ".asset1");
            // Ends as an instantiated copy, or null when the bundle cannot be loaded.
            T go = null;
            if (bundle != null)
            {
                string[] allAssets = bundle.GetAllAssetNames();
                UE.Debug.Log(allAssets[0]);
                UE.Debug.Log("Assets/Resources/" + prefabPath + ".prefab");
                go = UE.Object.Instantiate(bundle.LoadAsset<T>("Assets/Resources/" + prefabPath + ".prefab"));
            }

            return go;
        }
        else
        {
            // Only a found asset is instantiated; a missing one returns null.
            T load = UE.Resources.Load<T>(prefabPath);
            if (load != null)
            {
                load = UE.Object.Instantiate(load);
            }
            return load;
        }
    }

    public static UE.Material CreateMaterial(string prefabPath, string bundlePath = "")
    {
        if (bundlePath == string.Empty)
        {
            bundlePath = prefabPath;
        }

        if (AppConst.UsePackaging)
        {
            UE.AssetBundle bundle = Libra.Unity.AssetBundleUtil.LoadBundle(UE.Application.persistentDataPath + AppConst.ArtResourceUrl + "assets@resources@" + bundlePath.ToLower().Replace("/", "@") + ".asset1");
            UE.Material go = null;
            if (bundle != null)
            {
                string[] allAssets = bundle.GetAllAssetNames();
                // The material is returned as loaded, with no Instantiate call, in both modes.
                go = (bundle.LoadAsset("assets/resources/" + prefabPath.ToLower() + ".mat") as UE.Material);
            }

            return go;
        }
        else
        {
            UE.Material load = UE.Resources.Load<UE.Material>(prefabPath);
            return load;
        }
    }

    public static T CreatePrefab<T>(string prefabPath, string bundlePath = "") where T : UE.Object
    {
        if (bundlePath == string.Empty)
        {
            bundlePath = prefabPath;
        }

        if (AppConst.UsePackaging)
        {
            UE.AssetBundle bundle = Libra.Unity.AssetBundleUtil.LoadBundle(UE.Application.persistentDataPath + AppConst.ArtResourceUrl + "assets@resources@" + bundlePath.ToLower().Replace("/", "@") + ".asset1");
            T go = null;
            if (bundle != null)
            {
                string[] allAssets = bundle.GetAllAssetNames();
                // Returns component T from the loaded prefab asset itself, not from an instance;
                // the Resources branch likewise returns the asset.
                go = (bundle.LoadAsset("assets/resources/" + prefabPath.ToLower() + ".prefab") as UE.GameObject).GetComponent<T>();
            }

            return go;
        }
        else
        {
            T load = UE.Resources.Load<T>(prefabPath);
            return load;
        }
	}

	public static UE.AudioClip CreateAudioClip(string prefabPath, string bundlePath = "")
	{
		if (bundlePath == string.Empty) 
		{
			bundlePath = prefabPath;			
		}
		
		if(AppConst.UsePackaging)
		{
			UE.AssetBundle bundle = Libra.Unity.AssetBundleUtil.LoadBundle(UE.Application.persistentDataPath + AppConst.ArtResourceUrl + "assets@resources@" + bundlePath.ToLower().Replace ("/", "@") + ".asset1");
			
			UE.AudioClip go = null;
			if (bundle != null)
			{
				string[] allAssets = bundle.GetAllAssetNames();
				// The clip is the first asset in the bundle, whatever its name; the result is null
				// if that asset is not an AudioClip.
				go = bundle.LoadAllAssets()[0] as UE.AudioClip;
			}
			
			return go;
		}
		else
		{
			UE.AudioClip load = UE.Resources.Load(prefabPath, typeof(UE.AudioClip)) as UE.AudioClip;
			return load;
		}
	}

	public static UE.GameObject CreatePrefabGameObject(string prefabPath,string bundlePath = "")
	{
		if (bundlePath == string.Empty) 
		{
			bundlePath = prefabPath;			
		}

		if(AppConst.UsePackaging)
		{
            // Returns null without attempting a load when the bundle file is absent and there is no folder bundle to try.
            if (File.Exists(UE.Application.persistentDataPath + AppConst.ArtResourceUrl + "assets@resources@" + bundlePath.ToLower().Replace("/", "@") + ".asset1") || bundlePath.Contains("/"))
            {
                UE.AssetBundle bundle = File.Exists(UE.Application.persistentDataPath + AppConst.ArtResourceUrl + "assets@resources@" + bundlePath.ToLower().Replace("/", "@") + ".asset1") ? Libra.Unity.AssetBundleUtil.LoadBundle(UE.Application.persistentDataPath + AppConst.ArtResourceUrl + "assets@resources@" + bundlePath.ToLower().Replace("/", "@") + ".asset1") : null;
                if (bundle == null)
                {
                    //strip last folder, try to load folder bundle
                    bundlePath = bundlePath.Remove(bundlePath.LastIndexOf("/"));
                    bundle = Libra.Unity.AssetBundleUtil.LoadBundle(UE.Application.persistentDataPath + AppConst.ArtResourceUrl + "assets@resources@" + bundlePath.ToLower().Replace("/", "@") + ".asset1");
                }
                UE.GameObject go = null;
                if (bundle != null)
                {
                    string[] allAssets = bundle.GetAllAssetNames();
                    // The asset is instantiated before the cast, so go holds a scene copy.
                    go = UE.Object.Instantiate(bundle.LoadAsset("assets/resources/" + prefabPath.ToLower() + ".prefab")) as UE.GameObject;
                }
                else
                {
                    UE.Debug.Log("assetbundle is null. " + prefabPath);
                }
                return go;
            }
            else
            {
                return null;
            }
		}
		else
		{
            // TickCount counts milliseconds, so the log reports load time, instantiate time and
            // their sum in ms.
            int startTS = System.Environment.TickCount;
            
            UE.GameObject load = UE.Resources.Load(prefabPath) as UE.GameObject;
            int middleTS = System.Environment.TickCount;

            if (load != null)
            {
                 load = UE.Object.Instantiate(load);   
            }
            int endTS = System.Environment.TickCount;

            int createInterval = middleTS - startTS;
            int instantiateInterval = endTS - middleTS;
            int totalInterval = endTS - startTS;

            UE.Debug.Log("Create prefab:" + prefabPath + "  duration:" + createInterval + "/" + instantiateInterval + "/" + totalInterval);
			return load;
		}
	}

    public static void DestroyGameObject(UE.GameObject obj, string bundlePath)
    {
        // Unity destroys the object at the end of the frame, while the bundle is unloaded right
        // after this call.
        UE.Object.Destroy(obj);

        if (AppConst.UsePackaging)
        {
            // bundlePath must name the bundle that was loaded, such as the folder path when the
            // fallback was used, because it is turned into the file name by the same rule.
            Libra.Unity.AssetBundleUtil.UnloadBundle(UE.Application.persistentDataPath + AppConst.ArtResourceUrl + "assets@resources@" + bundlePath.ToLower().Replace("/", "@") + ".asset1");
        }
    }

	public static UE.GameObject CreatePrefabGameObject(string prefabPath, UE.Vector3 pos,UE.Quaternion rotation ,string bundlePath = "")
	{
		// Delegates to the loader and applies world position and rotation only to a created
		// object; null passes through.
		UE.GameObject load = CreatePrefabGameObject(prefabPath,bundlePath);
		if(load != null)
		{
			load.transform.position = pos;
			load.transform.rotation = rotation;
		}
		return load;
	}
}
