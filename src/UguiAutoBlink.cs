/*
 * Makes a UI object pulse by using DOTween in a coroutine loop to fade a CanvasGroup's alpha
 * between alphaMin and alphaMax. Awake adds the CanvasGroup, OnEnable or StartFader start the
 * loop, and StopFade ends it at a chosen alpha.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

//ui自动闪烁
public class UguiAutoBlink : MonoBehaviour
{
    public bool isStop;
    Tweener t1;
    public float time = 1.5f;
    public float hoverTime = 1.0f;
    public float alphaMax = 1;
    public float alphaMin = 0.4f;
    
    void Awake ()
    {
        // Added here so that OnEnable, which Unity runs after Awake, finds the CanvasGroup.
        gameObject.AddComponent<CanvasGroup>();
    }

    public void StartFader()
    {
        CanvasGroup canvasGroup = gameObject.GetComponent<CanvasGroup>();
        canvasGroup.alpha = alphaMin;
        isStop = false;
        StartCoroutine(Fader(canvasGroup));
    }


    void OnEnable()
    {		
        CanvasGroup canvasGroup = gameObject.GetComponent<CanvasGroup>();
        canvasGroup.alpha = alphaMin;
		
        // Unity stops coroutines when the object is deactivated, so enabling it again restarts the
        // loop unless StopFade was called.
        if (!isStop)
            StartCoroutine(Fader(canvasGroup));
    }
	
    void Update ()
    {

    }

    IEnumerator Fader(CanvasGroup temp)
    {
        while (!isStop)
        {
            t1 = temp.DOFade(alphaMax,time)
                        .OnComplete( 
                       ()  =>{
                           temp.DOFade(alphaMin,time).SetDelay(hoverTime);
                       }               
            );
            // Each cycle covers the fade in, the hold and the fade out: 1.5 + 1.0 + 1.5 = 4
            // seconds with the defaults.
            yield return new WaitForSeconds(time + hoverTime + time);
        }
        // Reached when the coroutine next wakes after isStop is set, and the alpha becomes 1 at
        // that point.
        gameObject.GetComponent<CanvasGroup>().alpha = 1;
    }

    public void   StopFade(float alphaValue = 1)
    {
        this.isStop =  true;
        // t1 is set by the first Fader cycle and holds only the fade-up tween. The fade-down
        // started in OnComplete is not killed here.
        t1.Kill();
        gameObject.GetComponent<CanvasGroup>().alpha = alphaValue;
    }
}
