/*
 * Shows a character's level and experience gain, then animates the bar from the old state to the
 * new one. SetCharacter must come first: it stores both snapshots and sets the starting fill
 * through SetExpValue. PlayExpAnimation then starts ModifyExpValue, which sweeps the fill and
 * plays one level-up pulse per level gained. It also updates the level badge on a child ComIcon.
 */
#region

using System.Collections;
using System.Collections.Generic;
using static g.txt.TXTFactory;
using legend.battle.logic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Libra.Unity.UI;

#endregion

public class ComCharWithExpBar : MonoBehaviour
{
    public Text txtLevel;
    public bool noLvTxt = false;
    [SerializeField] private Text m_TxtExpDelta;
    [SerializeField] private GameObject m_ObjExpValue;
    [SerializeField] private int ExpBarMaxLenth;
    [SerializeField] private GameObject m_LvUpTxtImg;
    [SerializeField] private GameObject m_LvUpHighLightImg;

    [SerializeField] private GameObject barObj;
    /// <summary>
    /// expValue and expMax record the fill set by SetExpValue. ModifyExpValue starts its sweep from
    /// that fraction.
    /// </summary>
    private int expValue = 0;
    private int expMax;
    #region P
    public CharacterData newCharacter { get; set; }
    public CharacterData oldCharacter { get; set; }

    public com.tellaren.legend.net.protocol.PItem dataItem { get; set; }

    public int dataSkillId { get; set; }

    #endregion

    public void SetCharacter(CharacterData oldChar, CharacterData newChar)
    {
        newCharacter = newChar;
        oldCharacter = oldChar;
        if (txtLevel != null)
            txtLevel.text = !noLvTxt ? LocalizationManager.GetInstance().GetString("${UI_CHA_27}") + oldCharacter.lv : string.Empty + oldCharacter.lv;
        if (m_TxtExpDelta != null)
            m_TxtExpDelta.text = "+" + GetExpDelta();
        Debug.Log("old lv:" + oldCharacter.lv + " exp:" + oldCharacter.exp);
        Debug.Log("new lv:" + newCharacter.lv + " new:" + newCharacter.exp);
        SetExpValue(oldCharacter.exp, oldCharacter.maxExp);
    }

    /// <summary>
    /// With a level gain, the delta adds what was missing to fill each passed level, then adds the
    /// new exp. Old level 5 with 30 exp, new level 7 with 10 exp, and maximums of 100 and 150 give
    /// (100-30) + (150-0) + 10 = 230.
    /// </summary>
    private int GetExpDelta()
    {
        int result = 0;
        int lvDelta = newCharacter.lv - oldCharacter.lv;
        if (lvDelta > 0)
        {
            int expTemp = oldCharacter.exp;
            int lvTemp = oldCharacter.lv;
            while (lvDelta > 0)
            {
                // Each level's maximum comes from the level table column chosen by the new
                // character's exp_type.
                int maxExp = GetMaxExp(lvTemp, CharacterReader.GetInstance().GetTable(newCharacter.characterId).exp_type);
                result += (maxExp - expTemp);
                lvDelta--;
                expTemp = 0;
                lvTemp++;
            }
            result += newCharacter.exp;
        }
        else
        {
            result = newCharacter.exp - oldCharacter.exp;
        }
        return result;
    }

    /// <summary>
    /// Types 0 to 5 pick the matching column. Any other type returns 0.
    /// </summary>
    private int GetMaxExp(int lv, sbyte expType)
    {
        TXTlvup lvTable = LVUPReader.GetInstance().GetTable(lv);
        switch (expType)
        {
            case 0:
                return lvTable.exp_0;
            case 1:
                return lvTable.exp_1;
            case 2:
                return lvTable.exp_2;
            case 3:
                return lvTable.exp_3;
            case 4:
                return lvTable.exp_4;
            case 5:
                return lvTable.exp_5;
            default:
                return 0;
        }
    }

    public void SetExpValue(int value, int max)
    {
        expValue = value;
        expMax = max;
        m_ObjExpValue.GetComponent<Image>().fillAmount = (value * (1f) / max);
    }

    /// <summary>
    /// Languages other than "Chinese" swap in the alternate level-up text sprite. Both paths then
    /// resize the image to its sprite.
    /// </summary>
    public void PlayExpAnimation()
    {
        switch (LocalizationManager.GetInstance().currentLanguage)
        {
            case "Chinese":
                break;
            default:
                PNGs.SetImage(m_LvUpTxtImg.GetComponent<Image>(), "levelup_jp", true);
                break;
        }
        m_LvUpTxtImg.GetComponent<Image>().SetNativeSize();
        StartCoroutine(ModifyExpValue());
    }

    public IEnumerator ModifyExpValue()
    {
        // Moves the bar to the end of its sibling list so its scale pulse draws above the other
        // siblings.
        barObj.transform.SetAsLastSibling();
        float value = (float)newCharacter.exp;
        int lv = newCharacter.lv;
        int targetMaxExp = (int)newCharacter.maxExp;
        Debug.Log(value);
        int lvDelta = lv - oldCharacter.lv;
        // Pulse and pause durations are divided by the number of levels gained. Gaining 2 levels
        // halves each one, so the total pause time stays about the same.
        float speedZoom = 1.0f * Time.timeScale;
        if (lvDelta > 0)
        {
            speedZoom = 1.0f / lvDelta * Time.timeScale;
        }
        float speed = 0;
        // Speed is the total fill distance to travel, times 0.025 per frame, so the sweep takes
        // about 40 frames however many levels are gained. With 2 levels, 30/100 old and 10/200
        // new, the distance is 2 - 0.3 + 0.05 = 1.75 and the speed is 0.04375.
        if (lvDelta > 0)
        {
            speed = (lvDelta - (oldCharacter.exp * (1f) / oldCharacter.maxExp) + (value) / targetMaxExp);
        }
        else
        {
            speed = (value / targetMaxExp) - (oldCharacter.exp * (1f) / oldCharacter.maxExp);
        }
        speed = speed * 0.025f;
        float temp = expValue * (1f) / expMax;
        float result = value * (1f) / targetMaxExp;

        while (lvDelta > 0)
        {
            while (temp < 1)
            {
                m_ObjExpValue.GetComponent<Image>().fillAmount = (temp);
                temp = temp + speed;
                yield return 0;
            }
            m_ObjExpValue.GetComponent<Image>().fillAmount = (1);
            barObj.transform.DOScale(1.2f, 0.15f * speedZoom);
            m_LvUpHighLightImg.GetComponent<Image>().DOFade(1f, 0.15f * speedZoom);
            // The text pop-in only runs while the text is fully transparent, so it plays on the
            // first level gained. Later levels only wait.
            if (m_LvUpTxtImg.GetComponent<Image>().color.a == 0)
            {
                m_LvUpTxtImg.GetComponent<Image>().DOFade(1f, 0.15f * speedZoom);
                m_LvUpTxtImg.transform.DOScale(1.2f, 0.15f * speedZoom);
                m_LvUpTxtImg.transform.DOLocalMoveY(15f, 0.15f * speedZoom).SetRelative();
                yield return new WaitForSeconds(0.15f * speedZoom);
                m_LvUpTxtImg.transform.DOScale(0.8f, 0.05f * speedZoom);
                yield return new WaitForSeconds(0.05f * speedZoom);
                m_LvUpTxtImg.transform.DOScale(1f, 0.05f * speedZoom);
                yield return new WaitForSeconds(0.05f * speedZoom);
            }
            else
            {
                yield return new WaitForSeconds(0.15f * speedZoom);
            }
            barObj.transform.DOScale(1f, 0.15f * speedZoom);
            m_LvUpHighLightImg.GetComponent<Image>().DOFade(0, 0.15f * speedZoom);
            yield return new WaitForSeconds(0.15f * speedZoom);
            temp = 0;
            lvDelta--;
            ComIcon ci = GetComponentInChildren<ComIcon>();
            // lvDelta has already been decremented, so going from 5 to 7 shows 6 on the first pass
            // and 7 on the second. A ComIcon must exist among the children.
            ci.AddSubView("lv", new LegendSubLevelIcon(newCharacter.lv - lvDelta, newCharacter.isMaxlv));
            m_ObjExpValue.GetComponent<Image>().fillAmount = (0);
        }
        // Speed is added before the fill is written, so the last frame can pass the target by up
        // to one step.
        while (temp < result)
        {
            temp = temp + speed;
            m_ObjExpValue.GetComponent<Image>().fillAmount = (temp);
            yield return 0;
        }
        m_LvUpTxtImg.GetComponent<Image>().DOFade(0f, 0.15f * speedZoom);

        if (txtLevel != null)
            txtLevel.text = string.Empty + newCharacter.lv;


    }
}
