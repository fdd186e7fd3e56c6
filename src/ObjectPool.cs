/*
 * Keeps reusable GameObjects grouped by prefab path, behind one shared static instance, with each
 * group split into objects in use and idle objects. Begin must be called before anything else,
 * because it creates the group dictionary and the parent object for idle copies, placed 1000 units
 * below the origin. Allocate hands out an idle copy or instantiates a new one, and Deallocate or
 * VFXDeallocate returns it. A second dictionary maps each object back to its group, so a return
 * needs only the object. Deallocate by name and ReleaseAll destroy whole groups.
 */
using UnityEngine;

using System.Collections.Generic;

/// <summary>
/// 可用和不可用列表.
/// 用对象池技术.
/// </summary>
public class DualList
{
    /// <summary>
    /// 可用的单位列表.
    /// </summary>
    public List<GameObject> AcitveList = new List<GameObject>();
    /// <summary>
    /// 不可用的单位列表.
    /// </summary>
    public List<GameObject> InactiveList = new List<GameObject>();
}

/// <summary>
/// 对象池.
/// 用对象池技术.
/// </summary>
public class ObjectPool
{
    /// <summary>
    /// 不可用对象的位置.
    /// </summary>
    private static Vector3 sInactivePosition = new Vector3(0, -1000, 0);
    /// <summary>
    /// 对象池字典.
    /// </summary>
    private Dictionary<string, DualList> mPool;

    /// <summary>
    /// 实例对象.
    /// </summary>
    private static ObjectPool mInstance = new ObjectPool();

    /// <summary>
    /// 游戏对象对应的列表.
    /// </summary>
    private Dictionary<GameObject, DualList> mGameObjectToDualList = new Dictionary<GameObject, DualList>();

    /// <summary>
    /// 将要使用的文件夹.
    /// </summary>
    private GameObject mFolder;

    /// <summary>
    /// 初始完成.
    /// </summary>
    public void Begin()
    {
        mPool = new Dictionary<string, DualList>();
        mFolder = new GameObject("Pool");
        mFolder.transform.position = sInactivePosition;
    }

    /// <summary>
    /// 获取对象的实例.
    /// </summary>
    /// <returns></returns>
    public static ObjectPool GetInstance()
    {
        return mInstance;
    }

    /// <summary>
    /// 对象池是否为可用状态.
    /// </summary>
    /// <returns></returns>
    public bool IsEnable()
    {
        // Unity's overloaded null check makes this false before Begin, and false again once the
        // folder object has been destroyed, for example by a scene load.
        return mFolder != null;
    }

    /// <summary>
    /// 设置是否投入使用.
    /// </summary>
    /// <param name="go"></param>
    /// <param name="isUsing"></param>
    void SetInUse(GameObject go, bool isUsing)
    {
        // The Contains checks keep an object from being listed twice. An object the pool never
        // registered has no entry in the map, so the indexer throws KeyNotFoundException.
        if (isUsing)
        {
            mGameObjectToDualList[go].InactiveList.Remove(go);
            if (!mGameObjectToDualList[go].AcitveList.Contains(go))
            {
                mGameObjectToDualList[go].AcitveList.Add(go);
            }
        }
        else
        {
            mGameObjectToDualList[go].AcitveList.Remove(go);
            if (!mGameObjectToDualList[go].InactiveList.Contains(go))
            {
                mGameObjectToDualList[go].InactiveList.Add(go);
            }
        }
    }

    /// <summary>
    /// 预分配资源.
    /// </summary>
    /// <param name="prefab"></param>
    /// <returns></returns>
    public GameObject PreAllocate(string prefab)
    {
        // Only a prefab with no group yet is preloaded, with a single idle copy. Otherwise, or
        // when the prefab is missing, null is returned.
        if (mPool.ContainsKey(prefab))
        {
            return null;
        }
        if (!Util3D.PrefabExist(prefab, string.Empty))
        {
            Debug.LogWarning("Could not find " + prefab);
            return null;
        }
        mPool.Add(prefab, new DualList());
        GameObject go = Util3D.CreatePrefabGameObject(prefab, sInactivePosition, Quaternion.identity, string.Empty);
        go.SetActive(false);
        mPool[prefab].InactiveList.Add(go);
        mGameObjectToDualList[go] = mPool[prefab];
        go.transform.parent = mFolder.transform;
        go.transform.localPosition = Vector3.zero;
        // The AutoDestroyScript component, if present, is turned off on pooled copies, here and in
        // InitObject.
        AutoDestroyScript script = go.GetComponent<AutoDestroyScript>();
        if (script != null)
        {
            script.enabled = false;
        }
        return go;
    }

    /// <summary>
    /// 获取物体.
    /// </summary>
    /// <param name="prefab"></param>
    /// <returns></returns>
    public GameObject Allocate(string prefab)
    {
        if (mPool.ContainsKey(prefab))
        {
            List<GameObject> inactiveList = mPool[prefab].InactiveList;
            // The first idle copy is reused and moved to the in-use list. It keeps whatever
            // position it had when it was returned.
            if (inactiveList.Count > 0)
            {
                GameObject go = inactiveList[0];
                go.SetActive(true);
                SetInUse(go, true);
                return go;
            }
        }
        else
        {
            // The group is added before the prefab check. A missing prefab therefore leaves an
            // empty group, and later PreAllocate calls for that path return null.
            mPool.Add(prefab, new DualList());
        }
        if (!Util3D.PrefabExist(prefab, string.Empty))
        {
            Debug.LogWarning("Could not find " + prefab);
            return null;
        }
        // InitObject registers each new copy straight into the in-use list and parents it under
        // the pool folder.
        GameObject go1 = Util3D.CreatePrefabGameObject(prefab, string.Empty);
        InitObject(prefab, go1);
        return go1;
    }

    /// <summary>
    /// 获取物体.
    /// </summary>
    /// <param name="prefab"></param>
    /// <param name="position"></param>
    /// <param name="rotation"></param>
    /// <returns></returns>
    public GameObject Allocate(string prefab, Vector3 position, Quaternion rotation)
    {
        if (mPool.ContainsKey(prefab))
        {
            List<GameObject> inactiveList = mPool[prefab].InactiveList;
            if (inactiveList.Count > 0)
            {
                GameObject go = inactiveList[0];
                go.transform.position = position;
                go.transform.rotation = rotation;
                go.SetActive(true);
                SetInUse(go, true);
                return go;
            }
        }
        else
        {
            mPool.Add(prefab, new DualList());
        }
        if (!Util3D.PrefabExist(prefab, string.Empty))
        {
            Debug.LogWarning("Could not find " + prefab);
            return null;
        }
        GameObject go1 = Util3D.CreatePrefabGameObject(prefab, position, rotation, string.Empty);
        InitObject(prefab, go1);
        return go1;
    }

    /// <summary>
    /// 初始化对象.
    /// </summary>
    /// <param name="prefab"></param>
    /// <param name="gameobject"></param>
    void InitObject(string prefab, GameObject gameobject)
    {
        gameobject.SetActive(true);
        // Setting the parent keeps the world position, so the new copy stays where it was created
        // while sitting under the folder.
        gameobject.transform.parent = mFolder.transform;
        mPool[prefab].AcitveList.Add(gameobject);
        mGameObjectToDualList[gameobject] = mPool[prefab];
        if (gameobject != null)
        {
            AutoDestroyScript script = gameobject.GetComponent<AutoDestroyScript>();
            if (script != null)
            {
                script.enabled = false;
            }
        }
    }

    /// <summary>
    /// 对象取消使用.
    /// </summary>
    /// <param name="go"></param>
    public void Deallocate(GameObject go)
    {
        if (go != null)
        {
            // The object is hidden, but its world position is not changed, unlike in
            // VFXDeallocate.
            go.transform.parent = mFolder.transform;
            go.SetActive(false);
            SetInUse(go, false);
        }
    }

    //将指定名字的对象删除.
    public void Deallocate(string name)
    {
        if (mPool.ContainsKey(name))
        {
            // Every copy in both lists is destroyed and the group is removed, so a later Allocate
            // with this name starts a fresh group.
            foreach (GameObject go in mPool[name].AcitveList)
            {
                UnityEngine.Object.Destroy(go);
            }
            foreach (GameObject go in mPool[name].InactiveList)
            {
                UnityEngine.Object.Destroy(go);
            }
            mPool.Remove(name);
        }
    }

    /// <summary>
    /// 对象销毁.
    /// </summary>
    /// <param name="go"></param>
    public void VFXDeallocate(GameObject go)
    {
        if (go != null)
        {
            go.transform.parent = mFolder.transform;
            // This local offset is added to the folder's own -1000, which puts the copy 2000 units
            // below the origin in world space. Any RenderQueueScript on it is reset.
            go.transform.localPosition = new Vector3(0, -1000, 0);
            go.SetActive(false);
            SetInUse(go, false);
            RenderQueueScript rqs = go.GetComponent<RenderQueueScript>();
            if (rqs != null)
            {
                rqs.Reset();
            }
        }
    }

    //删除所有对象.
    public void ReleaseAll()
    {
        foreach (DualList list in mPool.Values)
        {
            foreach (GameObject go in list.AcitveList)
            {
                UnityEngine.Object.Destroy(go);
            }
            foreach (GameObject go in list.InactiveList)
            {
                UnityEngine.Object.Destroy(go);
            }
        }
        mPool.Clear();
    }

    //获得对象总数.
    public int GetTotalNum()
    {
        // Counts copies both in use and idle across every group.
        int totalNum = 0;
        foreach (DualList list in mPool.Values)
        {
            totalNum += list.AcitveList.Count;
            totalNum += list.InactiveList.Count;
        }
        return totalNum;
    }

    //获得对象数.
    public int GetActiveItemNum(GameObject go)
    {
        int totalNum = 0;
        // The group is found by the object's name. The count is nonzero only when that name equals
        // a prefab path used as a key; otherwise this returns 0.
        if (mPool.ContainsKey(go.name))
        {
            totalNum += mPool[go.name].AcitveList.Count;
        }
        return totalNum;
    }

    //获得存在对象数.
    public int GetActiveNum(string name)
    {
        if (!mPool.ContainsKey(name))
        {
            return 0;
        }
        DualList list = mPool[name];
        return list.AcitveList.Count;
    }

    /// <summary>
    /// 显示池子.
    /// </summary>
    /// <param name="enable"></param>
    public void DrawPool(bool enable)
    {
        foreach (DualList list in mPool.Values)
        {
            foreach (GameObject go in list.InactiveList)
            {
                // Only the active flags change, and the objects stay in the idle list. Enabling
                // therefore shows idle copies under the folder while Allocate still treats them as
                // free. Shader warm-up runs only on enable.
                go.SetActive(enable);
            }
        }
        if (enable)
        {
            Shader.WarmupAllShaders();
        }
    }
}
