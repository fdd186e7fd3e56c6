/*
 * Fades the attached UI Image toward `alpha` and back, looping without end in yoyo mode. It can
 * optionally start after a random delay drawn between the min and max fields.
 */
using UnityEngine;
using DG.Tweening;

public class AutoAlpha : MonoBehaviour {
    public bool isRandomDelay = false;
    public float ramdomMin = 0;
    public float randomMax = 1;
    public float Duration = 1.2f;
    public float alpha = 0.2f;
    void Start () {
        if (!isRandomDelay)
            gameObject.GetComponent<UnityEngine.UI.Image>().DOFade(alpha, Duration).SetLoops(-1, LoopType.Yoyo);
        else
            gameObject.GetComponent<UnityEngine.UI.Image>().DOFade(alpha, Duration).SetDelay(Random.Range(ramdomMin, randomMax)).SetLoops(-1, LoopType.Yoyo);
    }


    void Update () {

    }
}
