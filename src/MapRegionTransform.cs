/*
 * Holds region transforms and a shadow value the inspector limits to 0-1.
 */
using UnityEngine;

public class MapRegionTransform : MonoBehaviour {

	public Transform[] regionsObj;
	[Range(0f , 1f)]
	public float shadowNum = 0.5f;
}
