/*
 * Repeats a two-second tween that scales the object to 0.25 and fades its first material's
 * _TintColor out.
 */
using UnityEngine;
using DG.Tweening;


public class AutoScaleAndAlpha : MonoBehaviour {
    void Start () {
        gameObject.transform.DOScale(0.25f, 2f).SetLoops(-1);
        gameObject.GetComponent<Renderer>().materials[0].DOFade(0,"_TintColor",2).SetLoops(-1);
    }
	
	void Update () {

    }
}
