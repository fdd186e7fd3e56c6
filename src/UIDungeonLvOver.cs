/*
 * Plays the dungeon level-up screen. Start shows the previous and current dungeon level and runs
 * one coroutine that animates the title, the frame and the level texts in fixed steps. Only at the
 * end of that coroutine does the layer become clickable, so a tap then calls closeHandle.
 */
using Libra.Unity.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIDungeonLvOver : BaseUGUI
{
    public delegate void NoParamFunc();

    public GameObject uiLayer;

    public Text oldLvTxt;
    public Text newLvTxt;

    public NoParamFunc closeHandle;

    //title animation variable
    [SerializeField]
    private Image titleImg;

    public Image[] imageTitle;

    public GameObject[] imageTitleEffectObj;

    public GameObject frameImg;

    public Text dungeonLvTxtTitle;

    public Image lvDeltaImg;

    public GameObject bottomTips;

    /// <summary>
    /// One step is 1/24 s, so 3 * speedUnit is 0.125 s.
    /// </summary>
    private float speedUnit = 1.0f / 24;

    // Use this for initialization
    void Start()
    {
        // The old level is the current level minus one; no stored previous value is read.
        oldLvTxt.text = (GameData.GetInstance().Player.playerFight.dungeon.dungeonLv - 1).ToString();
        newLvTxt.text = GameData.GetInstance().Player.playerFight.dungeon.dungeonLv.ToString();
        StartCoroutine(UIAnimation());
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnUiLayer(GameObject obj)
    {
        if (closeHandle != null)
        {
            closeHandle();
        }
    }

    /// <summary>
    /// For Chinese, each title piece plays in turn and the next waits for it; every other language
    /// hides the pieces and shows a single title image instead.
    /// </summary>
    IEnumerator UIAnimation()
    {
        switch (LocalizationManager.GetInstance().currentLanguage)
        {
            case "Chinese": {
                    for (int i = 0; i < imageTitle.Length; i++)
                    {
                        yield return StartCoroutine(TitleImageAnimation(i, new Vector2(imageTitle[i].GetComponent<RectTransform>().anchoredPosition.x, imageTitle[i].GetComponent<RectTransform>().anchoredPosition.y)));
                    }
                    break;
                }
            default: {
                    for (int i = 0; i < imageTitle.Length; i++)
                    {
                        imageTitle[i].gameObject.SetActive(false);
                    }
                    PNGs.SetImage(titleImg, "title_challenge_jp", true);
                    titleImg.SetNativeSize();
                    titleImg.gameObject.SetActive(true);
                    break;
                }
        }

        yield return new WaitForSeconds(3 * speedUnit);
        // The frame opens from zero height to full over three steps, and the following wait
        // outlasts that tween by one step.
        frameImg.transform.localScale = new Vector3(1, 0, 1);
        frameImg.SetActive(true);

        frameImg.transform.DOScaleY(1.0f, 3 * speedUnit);
        yield return new WaitForSeconds(4 * speedUnit);

        yield return new WaitForSeconds(3 * speedUnit);
        dungeonLvTxtTitle.gameObject.SetActive(true);

        yield return new WaitForSeconds(1 * speedUnit);
        // The old level, the arrow image and the new level fade in two steps apart.
        oldLvTxt.DOFade(1.0f, 2 * speedUnit);
        yield return new WaitForSeconds(2 * speedUnit);
        lvDeltaImg.DOFade(1.0f, 2 * speedUnit);
        yield return new WaitForSeconds(2 * speedUnit);
        newLvTxt.DOFade(1.0f, 2 * speedUnit);

        yield return new WaitForSeconds(2 * speedUnit);
        bottomTips.gameObject.SetActive(true);
        // The close handler is added only here, so taps during the animation do nothing.
        AddBtnDelegateEvent(uiLayer,OnUiLayer);
    }

    /// <summary>
    /// Each piece starts at seven times its size, offset 200 units per index from the origin, and
    /// spins a full turn while shrinking to half size and flying back to pos; it then pops to
    /// double size and returns to normal.
    /// </summary>
    IEnumerator TitleImageAnimation(int index, Vector2 pos) {
        imageTitle[index].transform.localScale = new Vector3(7, 7, 7);
        imageTitle[index].GetComponent<RectTransform>().anchoredPosition = Vector2.zero + new Vector2(index*200,0);
        imageTitle[index].gameObject.SetActive(true);
        imageTitle[index].transform.DORotate(new Vector3(0, 0, 360), 7 * speedUnit, RotateMode.FastBeyond360);
        imageTitle[index].transform.DOScale(0.5f, 7 * speedUnit);
        imageTitle[index].transform.DOLocalMove(pos, 7 * speedUnit);

        yield return new WaitForSeconds(7 *speedUnit);
        imageTitleEffectObj[index].SetActive(true);
        imageTitle[index].transform.DOScale(2.0f, 2 * speedUnit);

        // The coroutine ends here, 9 steps (0.375 s) in, so the final shrink overlaps the start of
        // the next piece.
        yield return new WaitForSeconds(2 * speedUnit);
        imageTitle[index].transform.DOScale(1.0f, 2 * speedUnit);
    }
}
