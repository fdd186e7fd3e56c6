/*
 * Keeps the asset bundles named in characterList in step with a requested list of names.
 * SaveCharacterList runs as a coroutine. It first unloads and drops every cached name missing from
 * the request. It then loads each requested name not yet cached, waiting for each load to finish
 * before recording it.
 */
using Legend;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FrAssetbundleObjCache
{
    private static FrAssetbundleObjCache instance;

    private List<string> characterList = new List<string>();

    public static FrAssetbundleObjCache GetInstance()
    {
        if (instance == null)
        {
            instance = new FrAssetbundleObjCache();
        }
        return instance;
    }

    public IEnumerator SaveCharacterList(List<string> list)
    {
        Debug.Log(characterList.Count);

        for (int i = 0; i < characterList.Count; i++)
        {
            bool isExist = false;
            foreach (string item in list)
            {
                if (item == characterList[i])
                {
                    isExist = true;
                }
            }
            if (!isExist)
            {
                Debug.LogError(i);
                string needUnloadName = characterList[i];
                FrAssetBundleManager.GetInstance().UnloadAssetBundle(needUnloadName, true);
                Debug.Log("remove" + characterList[i]);
                characterList.RemoveAt(i);
                // Stepping i back after RemoveAt stops the element that slid into slot i from
                // being skipped.
                i--;
            }
        }
        for (int i = 0; i < list.Count; i++)
        {

            // 加载是都有重复对象
            bool isExist = false;
            foreach (string item in characterList)
            {
                if (list[i] == item)
                {
                    isExist = true;
                    break;
                }
            }
            if (!isExist)
            {
                FrGameObject prefab = new FrGameObject();
                prefab = FrAssetBundleManager.GetInstance().LoadAssetBundle(list[i], true);

                // The name is added only after its load finishes. Because characterList grows
                // during this loop, a name repeated in the request is loaded once.
                yield return LegendRoot.GetInstance().StartCoroutine(prefab.WaitForDone());
                // 保存模型对象
                characterList.Add(list[i]);
                Debug.Log("add" + list[i]);
            }
        }

        foreach (string item in characterList)
        {
            Debug.Log("内存中：" + item);
        }
        yield return 0;
    }
}
