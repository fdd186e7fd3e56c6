/*
 * Opens the chapter map prefab and copies uiMap and stage into it, so both must be set before
 * OnCreate. Finish re-shows uiMap's Esc button after the base Finish.
 */
using UnityEngine;
using Libra.Unity.UI;

public class LogicChapterMap : LIBUnityUIObj<UIChapterMap>
{
    public UIMap uiMap;
    public int stage;

    // Use this for initialization
    void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    protected override void OnCreate()
    {
        base.OnCreate();

        SetPrefab("UI/Map/UIChapterMap", string.Empty);
		UIScript.onTapEsc = Finish;
        UIScript.uiMap = uiMap;
        UIScript.stage = stage;
    }

    protected override void Finish()
    {
        base.Finish();
        uiMap.btnESC.SetActive(true);
    }
}
