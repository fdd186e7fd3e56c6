/*
 * Records its start time, which nothing else here reads.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopTextScript : MonoBehaviour {
	protected float startTime;

	void Start () {
		startTime = Time.time;
	}
	
	void Update () {
	
	}
}
