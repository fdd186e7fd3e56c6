/*
 * Runs the first resource update at startup. Init stores the two logic objects and starts
 * StartDownLoad. StartDownLoad points the FileUpdateManager singleton at the bundle address and
 * polls it every frame until download and uncompress both report done, or until skip is set.
 * CheckTime runs alongside it and shows a loading prefab if three seconds pass without completion.
 * When polling ends, the updater and any progress view are torn down, the bundle manifest is
 * optionally loaded, completion is marked, the loading prefab is destroyed, and control returns
 * through legame.ActivateLevelLoadFinish.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using SimpleFramework;

public class AssetBundleDownLoad : MonoBehaviour {

	/// <summary>
	/// Set from outside by LogicEnterGame.SkipDownLoadRes. It is checked once per frame inside the
	/// polling loop, so the loop exits on the frame after it becomes true.
	/// </summary>
	public bool skip = false;
	public LogicEnterGame legame;
	public LogicLogin llogin;
	/// <summary>
	/// Static, so the review-server override made in StartDownLoad stays in effect for the rest of
	/// the process.
	/// </summary>
	public static string AssetBundleAddress = "http://j3patch.calrodor.example/game_assets/main_assets_android/";
	private float startTime;
	/// <summary>
	/// Read by CheckTime. Once it is true, the delayed loading prefab is no longer created.
	/// </summary>
	private bool downComplete = false;
	private GameObject downloadLoading;

	void Start () {
	
	}

	/// <summary>
	/// Writes every TextAsset under Resources/Config to ConstantData.LoginConfigPath as name.bytes,
	/// creating the folder first. FileMode.Create truncates an existing file, so repeated calls
	/// overwrite rather than append.
	/// </summary>
	void CopyLocalConfig()
	{
		string configPath = ConstantData.LoginConfigPath;
		if(!Directory.Exists(configPath))
		{
			Directory.CreateDirectory(configPath);
		}
		Object[] configObjs=Resources.LoadAll("Config/",typeof(TextAsset));
		for(int i=0;i<configObjs.Length;++i)
		{
			Stream sw = File.Open(configPath+configObjs[i].name+".bytes",FileMode.Create);
			TextAsset t =configObjs[i] as TextAsset;
			sw.Write(t.bytes,0,t.bytes.Length);
			sw.Flush();
			sw.Close();	
		}
	}


	public void Init(LogicEnterGame legame,LogicLogin llogin)
	{
		this.llogin = llogin;
		this.legame = legame;
		StartCoroutine(StartDownLoad());
	}

	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// Creates the prefab only when more than 3 seconds have passed since startTime, the update is
    /// unfinished and no prefab exists yet. It breaks right after creating it, so at most one is
    /// made.
    /// </summary>
    IEnumerator CheckTime()
    {
        while (true)
        {
            if (Time.time - startTime > 3 &&!downComplete && downloadLoading == null)
            {
                GameObject downResLoading = Resources.Load("BeforeRes/DownLoadLoading") as GameObject;
                downloadLoading = (GameObject)Instantiate(downResLoading);
				break;
            }
            yield return 0;
        }
    }
	IEnumerator StartDownLoad()
	{
		if(AppConst.IsReviewServer)
		{
			AssetBundleAddress = "http://j3patch.calrodor.example/game_assets/main_assets_android_review/";
		}
        // startTime must be set before CheckTime starts, because its 3-second test measures from
        // this value.
        startTime = Time.time;
		StartCoroutine(CheckTime());


        bool isAlreadyShowUploadUI = false;
        LogicAssetsLoad logicAssetsLoad=null;

        FileUpdateManager fileUpdateInstance = FileUpdateManager.GetInstance();
        fileUpdateInstance.Init(AssetBundleAddress,"AssetBundleDownLoad", "assTest");
        fileUpdateInstance.StartUpdate ();
        Debug.Log ("start ********************************");
        Debug.Log ("down:" + fileUpdateInstance.GetDownIsDone ());
        Debug.Log ("uncompress" + fileUpdateInstance.GetunCompressIsDone ());
        // Both flags must be true to leave the loop. The progress view is created at most once, on
        // the first frame the updater reports work to do.
        while(!fileUpdateInstance.GetDownIsDone() || !fileUpdateInstance.GetunCompressIsDone() )
        {
            if (! isAlreadyShowUploadUI)
            {
                if(fileUpdateInstance.IsNeedUpload() || fileUpdateInstance.IsNeedUncompress())
                {
                    isAlreadyShowUploadUI = true;
					Debug.LogError("12312312313131231231231231313123131231313");
					logicAssetsLoad = new LogicAssetsLoad();
					logicAssetsLoad.Create();
                }
            }
            if (skip)
            {
                break;
            }
            yield return 0;
        }
        // Also runs after a skip, so the updater is torn down even when the download never
        // finished.
        fileUpdateInstance.DestroyObj();

        if (logicAssetsLoad != null)
        {
            logicAssetsLoad.Close();
        }

        if (AppConst.UsePackaging)
        {
            Libra.Unity.AssetBundleUtil.doNotDestroyAbList = new LegendDoNotDestroyAbList();
            // The manifest path ends in "assTest", the same name passed to Init above.
            Libra.Unity.AssetBundleUtil.LoadManifest(Application.persistentDataPath + AppConst.ArtResourceUrl + "assTest");
        }
        // downComplete is set before the destroy, so CheckTime cannot create the prefab after this
        // point.
        downComplete = true;
		Destroy (downloadLoading);
        legame.ActivateLevelLoadFinish();
    }

}
