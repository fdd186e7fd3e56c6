/*
 * A MonoBehaviour, not a GResponse; its Start and Update bodies are empty.
 */
using UnityEngine;

public class PingResponse : MonoBehaviour {
	void Start () {
	
	}
	
	void Update () {
	
	}
}
