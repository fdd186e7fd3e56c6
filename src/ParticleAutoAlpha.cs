/*
 * Fades the particle system's start-color alpha toward endValue over roughly time seconds, one
 * step per frame in a coroutine. MyStart sets the first alpha, either the system's own or
 * startValue scaled down from 0–255. It then works out the per-frame step and launches
 * ModifyAlpha. Setting isReplay makes Update clear the flag and run MyStart again.
 */
using UnityEngine;
using System.Collections;

public class ParticleAutoAlpha : MonoBehaviour {
    public bool needModifyStartValue = false;// 是否使用startValue作为起始透明度
    private float start;// 粒子默认的起始透明度

    [Range(0f, 255f)]
    public int startValue;
    [Range(0f, 255f)]
    public int endValue;

    public float time = 1f;

    private ParticleSystem particleSystem;
    private int allClips;
    private float delta;

    public bool isReplay = false;

    #region Unity生命周期
    void Start() {
        particleSystem = GetComponent<ParticleSystem>();
        start = particleSystem.startColor.a;

        MyStart();
    }


    IEnumerator ModifyAlpha() {
        while (allClips > 0) {
            if (isReplay) {
                yield break;
            }

            particleSystem.startColor = new Color(particleSystem.startColor.r, particleSystem.startColor.g,
                                                 particleSystem.startColor.b, particleSystem.startColor.a + delta);
            yield return 0;

            allClips--;
        }
    }

    void Update() {
        if (isReplay) {
            isReplay = false;

            MyStart();
        }
    }
    #endregion

    #region CustomFunc

    public void MyStart() {
        float my_f;
        if (needModifyStartValue) my_f = (float)startValue / 255f;
        else my_f = start;
        particleSystem.startColor = new Color(particleSystem.startColor.r, particleSystem.startColor.g,
                                                 particleSystem.startColor.b, my_f);
        // The step count assumes frames arrive at Application.targetFrameRate; with time 1 and a
        // target of 60, each of 60 frames adds one sixtieth of the gap to the end alpha.
        allClips = (int)(time * Application.targetFrameRate);
        delta = ((float)endValue / 255f - particleSystem.startColor.a) / allClips;
        StartCoroutine(ModifyAlpha());
    }

    // Restarts the fade with the values set on the component.
    public void f() {
        MyStart();
    }


    #endregion

}
