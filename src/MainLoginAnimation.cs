/*
 * Plays the title intro. It wires the skip button to LegendRoot's download skip, starts music,
 * scales and rotates the background in, slides four images and the logo into place in turn, spawns
 * the ui_logo prefab, then pulses the touch button.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;

public class MainLoginAnimation : MonoBehaviour {

    public UnityEngine.UI.Image bg;
    public UnityEngine.UI.Image c1;
    public UnityEngine.UI.Image c2;
    public UnityEngine.UI.Image c3;
    public UnityEngine.UI.Image c4;
    public UnityEngine.UI.Image logo;

    public UnityEngine.UI.Image touchBtn;

	public UnityEngine.UI.Button skipBtn;

	IEnumerator Start()
	{
		skipBtn.onClick.AddListener (delegate() {
			LegendRoot.GetInstance().SkipDownLoadRes();
		});
		AudioManager.GetInstance().PlayMusicFromResourcesLoad("BeforeRes/M3");
		float duration = 0.3f;
		// The steps run on a fixed schedule. With duration 0.3, bg starts at 0.2s, c1 at 0.4s, c2
		// at 0.7s, c3 at 1.2s, c4 at 1.5s and the logo at 1.8s.
		yield return new WaitForSeconds(0.2f);
		bg.gameObject.SetActive(true);
		bg.rectTransform.DOScale(1, 0.5f);
		bg.rectTransform.DORotate(Vector3.zero, 0.5f);
		yield return new WaitForSeconds(0.2f);
        c1.rectTransform.DOAnchorPos(new Vector2(324, -26), duration);
		yield return new WaitForSeconds(duration);
        c2.rectTransform.DOAnchorPos(new Vector2(-301, 39), duration);
		yield return new WaitForSeconds(duration + 0.2f);
        c3.rectTransform.DOAnchorPos(new Vector2(272, -156), duration);
		yield return new WaitForSeconds(duration);
        c4.rectTransform.DOAnchorPos(new Vector2(-201, -72), duration);
		yield return new WaitForSeconds(duration);
		AudioManager.GetInstance().PlaySoundFromResourcesLoad("BeforeRes/E20-2");
        logo.rectTransform.DOAnchorPos(new Vector2(-7, 58), duration);

        UnityEngine.GameObject obj = UnityEngine.Resources.Load("BeforeRes/ui_logo") as UnityEngine.GameObject;
        UnityEngine.GameObject obj1 = UnityEngine.Object.Instantiate<UnityEngine.GameObject>(obj);

        yield return new WaitForSeconds(duration);
        // Each cycle fades alpha to 1 over one second, then back to 0, so one cycle takes 2
        // seconds. The loop never exits on its own and ends only when this object is disabled or
        // destroyed.
        while (true)
        {
            touchBtn.DOColor(new Color(1, 1, 1, 1), 1f);
            yield return new WaitForSeconds(1f);
            touchBtn.DOColor(new Color(1, 1, 1, 0), 1f);
            yield return new WaitForSeconds(1f);
        }
	}
    public void EnableTouchBtn(bool bYes)
    {
        touchBtn.gameObject.SetActive(bYes);
    }
	void Update()
	{

    }
}
