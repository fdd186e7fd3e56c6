using UnityEngine;

/// <summary>
/// Sits on the asset config loader prefab; bInit turns true once the asset bundle configs are in
/// FrAssetBundleManager.
/// </summary>
public class FrLoadAssetBundleScript : MonoBehaviour
{
    public bool bInit = false;

    void Start()
    {
        FrAssetBundleManager.GetInstance();
        bInit = true;
    }
}
