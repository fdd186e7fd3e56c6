/*
 * Spawns floating text prefabs on the battle HUD and animates them with DOTween. A single shared
 * instance builds two AnimationCurves that shape the scale pop. Damage numbers, word pop-ups,
 * centre messages, multi-kill text and speech bubbles each choose a prefab, a parent, a font size
 * and a position. They then start concurrent move, scale and fade tweens. The prefabs are created
 * but never destroyed here. HitkeyFrame is shared state that every hit pop rewrites before
 * rebuilding the hit curve.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 战场上飘字接口
/// </summary>
public class BattlePopText
{
    /// <summary>
    /// Lazily created by GetInstance on first use. The constructor stays public, so other instances
    /// are possible.
    /// </summary>
    public static BattlePopText instance = null;

    /// <summary>
    /// Ease curve for word pops. Its values run above 1, so the 1 to 1.2 scale tween overshoots.
    /// For example, the first key gives 1 + 0.2 × 4.37 ≈ 1.87.
    /// </summary>
    AnimationCurve animationCure = null;
    AnimationCurve hitAnimationCure = null;
      
    /// <summary>
    /// The hit curve's keys are kept so that PopHitText can change the middle key per call and
    /// rebuild hitAnimationCure from them.
    /// </summary>
    Keyframe[] HitkeyFrame = new Keyframe[3];

    public BattlePopText()
    {
        Keyframe[] keyframes = new Keyframe[6];
        keyframes[0].value = 4.37f;
        keyframes[1].value = 2.61f;
        keyframes[2].value = 3.36f;
        keyframes[3].value = 2.18f;
        keyframes[4].value = 2.69f;
        keyframes[5].value = 1.96f;

        keyframes[0].time = 0.097f;
        keyframes[1].time = 0.188f;
        keyframes[2].time = 0.305f;
        keyframes[3].time = 0.455f;
        keyframes[4].time = 0.555f;
        keyframes[5].time = 0.700f;
        animationCure = new AnimationCurve(keyframes);

        HitkeyFrame[0].value = 3.69f;
        HitkeyFrame[1].value = 10.37f;
        HitkeyFrame[2].value = 3.69f;

        HitkeyFrame[0].time = 0.4f;
        HitkeyFrame[1].time = 1f;
        HitkeyFrame[2].time = 2.2f;
        hitAnimationCure = new AnimationCurve(HitkeyFrame);
    }
    public static BattlePopText GetInstance()
    {
        if (instance == null)
        {
            instance = new BattlePopText();
        }
        return instance;
    }

    /// <summary>
    /// 播放受击的数字飘字
    /// </summary>
    public GameObject PopHitText(Vector3 worldPos, string text, bool isCriticalHit)
    {
        // Damage numbers always use font size 20. The root object goes to the private overload,
        // but that overload returns its text child.
        GameObject textObj = SceneManager3D.GetInstance().CreatPerfab("UI/HitText");
        return PopHitText(textObj, worldPos, text, 20, isCriticalHit);
    }

    /// <summary>
    /// 播放受击的文字飘字
    /// </summary>
    public GameObject PopWordText(Vector3 worldPos, string text)
    {
        GameObject textObj = SceneManager3D.GetInstance().CreatPerfab("UI/WordText");
        return PopText(textObj, worldPos, text, 18);
    }

    public GameObject PopWordNumText(Vector3 worldPos, string text)
    {
        GameObject textObj = SceneManager3D.GetInstance().CreatPerfab("UI/WordNumText");
        return PopText(textObj, worldPos, text, 18);
    }


    /// <summary>
    /// 播放文字飘字
    /// </summary>
    GameObject PopText(GameObject textObj, Vector3 worldPos, string text, int fontsize)
    {
        // The text argument is treated as a localization key and replaced with its localized
        // string before display.
        text = LocalizationManager.GetInstance().GetString(text);
        textObj.transform.SetParent(HUDScript.GetInstance().CenterText);
        textObj.GetComponent<Text>().text = text;
        textObj.GetComponent<Text>().fontSize = fontsize;
        textObj.transform.position = HUDScript.GetInstance().GetScreenPos(worldPos);
        textObj.transform.localScale = Vector3.one;
        // This 0.2 s rise of 20 units runs at the same time as the scale tween below, not after
        // it.
        var moveTween = textObj.transform.DOLocalMove(textObj.transform.localPosition + Vector3.up * 20f, 0.2f);
        moveTween.SetEase(Ease.OutElastic);

        textObj.transform.DOScale(new Vector3(1.2f, 1.2f, 1.2f) * 1f, 0.3f).SetEase(animationCure);
        // The shrink to 0.01 is a separate tween started now with a 2 s delay, so it begins after
        // the 0.3 s pop has finished.
        textObj.transform.DOScale(new Vector3(0.01f, 0.01f, 0.01f), 0.3f).SetDelay(2.0f);

        return textObj;
    }

    /// <summary>
    /// 播放受击数字飘字
    /// </summary>
    GameObject PopHitText(GameObject textObj, Vector3 worldPos, string text, int fontsize, bool isCriticalHit)
    {
        textObj.transform.SetParent(HUDScript.GetInstance().CenterText);
        // The prefab must have at least two children: index 1 holds the number Text and index 0
        // the shadow Image.
        GameObject textShow = textObj.transform.GetChild(1).gameObject;
        Text textnum = textShow.GetComponent<Text>();
        textnum.text = text;
        textnum.fontSize = fontsize;

       GameObject shadowBg =  textObj.transform.GetChild(0).gameObject;

        if (isCriticalHit)
        {
            // A critical hit raises the peak key, so the pop grows to about 1 + 0.2 × 23.37 ≈ 5.67
            // instead of 1 + 0.2 × 10.37 ≈ 3.07.
            HitkeyFrame[1].value = 23.37f;
            shadowBg.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
            shadowBg.SetActive(true);
        }
        else
        {
            HitkeyFrame[1].value = 10.37f;
            shadowBg.SetActive(false);
        }
        // The curve is rebuilt from the modified key array so the scale tween below uses the peak
        // value that was just set.
        hitAnimationCure = new AnimationCurve(HitkeyFrame); 
            
        textObj.transform.position = HUDScript.GetInstance().GetScreenPos(worldPos);
        textObj.transform.localScale = Vector3.one;

        
        textObj.transform.DOScale(new Vector3(1.2f, 1.2f, 1.2f) * 1f, 0.3f).SetEase(hitAnimationCure);

        // Rising 40 units and both fades wait 1 s, so the number pops in place first and then
        // drifts up while fading over 0.5 s.
        textObj.transform.DOLocalMove(textObj.transform.localPosition + Vector3.up * 40f, 0.5f).SetDelay(1f);

        textnum.DOFade(0f, 0.5f).SetDelay(1f);

        shadowBg.GetComponent<Image>().DOFade(0f, 0.5f).SetDelay(1f);

        // Returns the number child rather than the root created by the caller.
        return textShow;
    }
    /// <summary>
    /// 弹出文字
    /// </summary>
    /// <param name="text"></param>
    /// <returns></returns>
    public GameObject PopMidText(string text)
    {
        // Unlike the other word pops, this one is created through Util3D and not SceneManager3D.
        GameObject textObj = Util3D.CreatePrefabGameObject("UI/WordText", string.Empty);
        Vector3 screenPos = HUDScript.GetInstance().CenterText.position;
        text = LocalizationManager.GetInstance().GetString(text);
        textObj.transform.SetParent(HUDScript.GetInstance().CenterText);
        textObj.GetComponent<Text>().text = text;
        textObj.GetComponent<Text>().fontSize = 22;
        // Placed exactly at the CenterText anchor, ignoring any world position.
        textObj.transform.position = new Vector3(screenPos.x, screenPos.y, screenPos.z);
        textObj.transform.localScale = Vector3.one;
        textObj.transform.DOScale(new Vector3(1.2f, 1.2f, 1.2f) * 1f, 0.3f).SetEase(animationCure);
        textObj.transform.DOLocalMove(textObj.transform.localPosition + Vector3.up * 80.0f, 0.6f).SetDelay(0.6f);
        textObj.GetComponent<Text>().DOFade(0f, 0.6f).SetDelay(0.6f);
        return textObj;
    }
    /// <summary>
    /// 播放多连击文字
    /// </summary>
    /// <param name="screenPos"></param>
    /// <param name="text"></param>
    public void PopMutilKillText(Vector3 screenPos, string text)
    {
        GameObject textObj = Util3D.CreatePrefabGameObject("UI/MutilKillText", string.Empty);
        textObj.transform.SetParent(MutilKillHUD.GetInstance().CenterText);
        textObj.GetComponent<Text>().text = text;
        // Yellow-orange tint: red 1, green about 0.91, blue about 0.27.
        textObj.GetComponent<Text>().color = new Color(1f, 231 / 255f, 69 / 255f);
        textObj.GetComponent<Text>().fontSize = 28;
        // The incoming point is in screen space and is converted through the HUD canvas camera
        // into a world position for the UI element.
        screenPos = HUDScript.GetInstance().transform.GetComponent<Canvas>().worldCamera.ScreenToWorldPoint(screenPos);
        textObj.transform.position = new Vector3(screenPos.x, screenPos.y, screenPos.z);
        textObj.transform.localScale = Vector3.one;

        Tweener track = textObj.transform.DOLocalMove(textObj.transform.localPosition + Vector3.up * 20f, 0.2f).SetEase(Ease.OutElastic);
        // The second stage starts when the 0.2 s bump ends, so its 80-unit rise is measured from
        // the bumped position.
        track.OnComplete(() =>{
            textObj.transform.DOLocalMove(textObj.transform.localPosition + Vector3.up * 80.0f, 0.6f).SetDelay(1f);
            textObj.GetComponent<Text>().DOFade(0f, 0.8f).SetDelay(1f);
        });

        textObj.transform.DOScale(new Vector3(1.3f, 1.3f, 1.3f) * 1f, 0.5f).SetEase(animationCure);
    }
    /// <summary>
    /// 播放对话泡泡
    /// </summary>
    public void PopBubbleText(Vector2 pos, Transform tf, string text)
    {
        GameObject textObj = Util3D.CreatePrefabGameObject("UI/MutilKillText", string.Empty);
        textObj.GetComponent<Text>().text = text;
        textObj.GetComponent<Text>().color = new Color(1f, 231 / 255f, 69 / 255f);
        textObj.GetComponent<Text>().fontSize = 24;
        (textObj.transform as RectTransform).anchoredPosition = new Vector2(pos.x, pos.y);
        textObj.transform.localScale = Vector3.one;
        // Parenting with worldPositionStays false keeps the anchoredPosition and scale set above
        // as values relative to tf.
        textObj.transform.SetParent(tf, false);

        Tweener track = textObj.transform.DOLocalMove(textObj.transform.localPosition + Vector3.up * 20f, 0.2f).SetEase(Ease.OutElastic);
        track.OnComplete(() =>
        {
            textObj.transform.DOLocalMove(textObj.transform.localPosition + Vector3.up * 80.0f, 0.6f).SetDelay(1f);
            textObj.GetComponent<Text>().DOFade(0f, 0.8f).SetDelay(1f);
        });

        textObj.transform.DOScale(new Vector3(1.3f, 1.3f, 1.3f) * 1f, 0.5f).SetEase(animationCure);
    }
}
