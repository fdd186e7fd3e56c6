using UnityEngine;

/// <summary>
/// Exposes the last awakened instance through a static accessor.
/// </summary>
public class MutilKillHUD : MonoBehaviour {
	private static MutilKillHUD instance;

	public Transform CenterText;

	void Awake()
	{
		instance = this;
	}

	void Destroy()
	{
		instance = null;
	}


	/// <summary>
	/// Returns null before Awake has run.
	/// </summary>
	public static MutilKillHUD GetInstance()
	{
		return instance;
	}
	
	// Use this for initialization
	void Start () {
		

	}

	// Update is called once per frame
	void Update () {
	
	}
}
