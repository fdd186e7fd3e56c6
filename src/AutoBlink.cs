using UnityEngine;
using DG.Tweening;

public class AutoBlink : MonoBehaviour {

	/// <summary>
	/// Given in bytes 0..255 as Color32, which converts them to Color's 0..1 per channel.
	/// </summary>
	public Color colorStart = new Color32(92,34,34,255);
	public Color colorEnd = new Color32(131, 27, 27, (18));
	public float duration = 1.5f;
	public string color = string.Empty;
	
	void Start () {
	
	}
	/// <summary>
	/// Update is called once per frame
	/// </summary>
	void Update () {
		// t goes 0→1→0 every 2*duration seconds, so 1.5 gives a 3 s cycle.
		float t = Mathf.PingPong(Time.time, duration )/duration;
		
		// A non-empty name targets that shader colour property instead.
		if (color != string.Empty) {
			gameObject.GetComponent<MeshRenderer> ().materials [0].SetColor (color, Color.Lerp (colorStart, colorEnd, t));
		} else {
			gameObject.GetComponent<MeshRenderer> ().materials [0].color = Color.Lerp (colorStart, colorEnd, t);
		}
		
		
	}
}
