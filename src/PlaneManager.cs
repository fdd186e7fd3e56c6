/*
 * Reveals obj2 and then obj3 on a timer measured from Start, leaving obj1 as it is.
 */
using UnityEngine;
public class PlaneManager : MonoBehaviour {
    public GameObject obj1;
    public GameObject obj2;
    public GameObject obj3;


    private float startTime;


	void Start () {
        startTime = Time.time;
    }
	
	void Update () {
        // After 2.1 s every frame returns early, so neither object is switched on later.
        if (Time.time - startTime >= 2.1f)
        {
            return;
        }
        if (Time.time - startTime >= 0.667f)
        {
            obj2.SetActive(true);
        }
        if (Time.time - startTime >= 1.333f)
        {
            obj3.SetActive(true);
        }
	}
}
