/*
 * Moves the object each frame from `from` to `to` along a curved path, then hides it. Start picks
 * random offsets that shift the arc centre away from the midpoint. Update slerps both endpoints
 * around that centre and adds the centre back. Reset then returns the object to the origin.
 */
using UnityEngine;
using System.Collections;

public class ArcMove : MonoBehaviour {
    public Vector3 from;
    public Vector3 to;
    float mF1;
    float mF2;
    float mFloat;

    bool isYes = false;
	// Use this for initialization
	void Start () {
        mF1 = UnityEngine.Random.Range(-5f, 5f);
        mF2 = UnityEngine.Random.Range(0f, 1f);
        isYes = true;
	}
	
	// Update is called once per frame
	void Update () {
        if (isYes) {
            mFloat += Time.deltaTime;
            Vector3 tempCenter = (from + to) * 0.5f;
            tempCenter -= new Vector3(mF2, mF1, 0);

            Vector3 tempFrom = from - tempCenter;
            Vector3 tempTo = to - tempCenter;

            // Slerp clamps the fraction to 1, and mFloat grows by frame time, so the trip takes
            // about one second and ends exactly on `to`.
            transform.localPosition = Vector3.Slerp(tempFrom, tempTo, mFloat);
            transform.localPosition += tempCenter;

            if (transform.localPosition == to) {

                StartCoroutine(Reset());
            }
        }

      
    }


    IEnumerator Reset() {
        yield return new WaitForSeconds(0.2f);
        transform.localPosition = Vector3.zero;
        mFloat = 0;
        gameObject.SetActive(false);
    }
}
