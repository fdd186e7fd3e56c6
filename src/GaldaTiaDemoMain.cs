/*
 * Main scene with a single button that loads the store scene.
 */
using UnityEngine;
using GaldaTia;

public class GaldaTiaDemoMain : MonoBehaviour {
	private void OnGUI() {
		Rect storeSize = new Rect(Screen.width / 2f - 150f, Screen.height * 0.25f, 300f, 100f);
		if (GUI.Button(storeSize, "Store")) {
			Application.LoadLevel("GaldaTiaDemoStore");
		}
	}
}
