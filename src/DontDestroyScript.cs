using UnityEngine;

public class DontDestroyScript : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		 // Done in Awake so the object survives scene loads.
		 DontDestroyOnLoad (gameObject);
	}	
}
