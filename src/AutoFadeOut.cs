/*
 * Changes a UI Image's alpha by delta each frame, keeping the colour channels read once in Start,
 * until alpha leaves 0..1.
 */
using UnityEngine;

public class AutoFadeOut : MonoBehaviour {
	public float delta;
	private float r;
	private float g;
	private float b;
	private float a;
	
	private float defaultDelta = -0.04f;
	// Use this for initialization
	void Start () {
		r = gameObject.GetComponent<UnityEngine.UI.Image>().color.r;
		g = gameObject.GetComponent<UnityEngine.UI.Image>().color.g;
		b = gameObject.GetComponent<UnityEngine.UI.Image>().color.b;
		
		if(delta == 0)delta = defaultDelta;
		
		Debug.Log("delta :"+delta);
	}
	
	// Update is called once per frame
	void Update () {
		// The range is checked before stepping, so alpha overshoots once: 0.02 with delta -0.04
		// becomes -0.02, then updates stop.
		if(gameObject.GetComponent<UnityEngine.UI.Image>().color.a > 1.0f || gameObject.GetComponent<UnityEngine.UI.Image>().color.a < 0.0f)return;
		a = gameObject.GetComponent<UnityEngine.UI.Image>().color.a + delta;
		gameObject.GetComponent<UnityEngine.UI.Image>().color = new Color (r, g, b, a);
		
		
	}
}
