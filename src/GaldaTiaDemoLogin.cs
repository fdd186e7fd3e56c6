/*
 * Login scene whose two buttons initialize the IAP utility against different servers, then load
 * the main scene.
 */
using UnityEngine;
using GaldaTia;

public class GaldaTiaDemoLogin : MonoBehaviour {
	private void OnGUI() {
		Rect btnSize = new Rect(Screen.width / 2f - 150f, Screen.height * 0.75f, 300f, 100f);
		if (GUI.Button(btnSize, "Login iap-test 8089")) {
			FrIapUtils.GetInstance().InitUtils(100, "400342491660289", "1.00", 1, "203.0.113.10:8089", "203.0.113.20", false);
			Application.LoadLevel("GaldaTiaDemoMain");
		} else {
			// Reuses the same rect at mid-screen; it is skipped on any pass where the first button
			// is clicked.
			btnSize.y = Screen.height * 0.5f;
			if (GUI.Button(btnSize, "Login 242 8080")) {
				FrIapUtils.GetInstance().InitUtils(100, "400342491660289", "1.00", 1, "192.168.2.242:8080", "203.0.113.20", false);
				Application.LoadLevel("GaldaTiaDemoMain");
			}
		}
	}
}
