using System.Collections;
using UnityEngine;

public class TestLoadScene
{
	public int progress;
	private string url;
	private string assetname;

	private static TestLoadScene instance;

	public bool isDone;
	public AssetBundle bundle = null;



	public static TestLoadScene GetInstance()
	{
		if(instance == null)
		{
			instance = new TestLoadScene();
		}

		return instance;
	}

	// Use this for initialization
	void Start ()
	{
	
	}

	public IEnumerator LoadScene(string sceneName)
	{

		isDone = false;
		url = "file://" + @Application.persistentDataPath + @"/assetbundles_iphone/Scene/" + sceneName + ".unity3d";
		assetname = sceneName;
		progress = 0;
		
		Debug.Log ("assetName="+assetname);
		WWW www = new WWW (url);
		
		while (!www.isDone) {
			yield return 0;
		}
		
		
		Debug.Log ("www ok");
		// On error isDone is still set but bundle is null, so callers should poll
		// isDone and then test bundle.
		if (www.error != null) {
			Debug.Log ("下载失败");
			bundle = null;
			isDone = true;
		} else {
			bundle = www.assetBundle;
			isDone = true;
		}
		www.Dispose ();
	}
}
