/*
 * Drives one level point on the main character map. SetData looks up the level's table row, shows
 * its localized name, then styles the point image by state and wires the image as a button. State
 * -1 shows the image as it is. State 1 shows the finished image, either at once or through the
 * FlagAnimation coroutine, and in the animated case it saves the level id under a key built from
 * the table's type_config1. Other states leave the image untouched. A tap reports the table id and
 * the stored index through rewardBtnEvent.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Libra.Unity.UI;
using g.txt;
using legend.battle.logic;
using g.save;
using DG.Tweening;
using ConstantConfigServer;

public class ComMainCharacterItem : BaseUGUI
{
    public Text levelName;
    public Image pointImg;
    TXTFactory.TXTlevelsp table;
    /// <summary>
    /// Index passed to SetData, handed back unchanged with each tap so the listener knows which
    /// item was pressed.
    /// </summary>
    private int levelIndex;
    public delegate void RewardBtnEvent(int levelID ,int lIndex);
    public RewardBtnEvent rewardBtnEvent;

    public void SetData(int levelID,int state,int index ,bool needFlagAnimation = false)
    {
        levelIndex = index;
        table = LevelSpReader.GetInstance().GetTable(levelID);
        levelName.text = LocalizationManager.GetInstance().GetString(table.name);
        if (state == -1)
        {
            pointImg.gameObject.SetActive(true);
        }
        else if (state == 1)
        {
            if (!needFlagAnimation)
            {
                PNGs.SetImage(pointImg, "place_new_finish", true);
            }
            else
            {
                StartCoroutine(FlagAnimation());
                // The cleared id is saved as soon as the animation starts, not when it ends.
                SaveDataByKeyValue.SetStringWithPid("MainCharacterLevelMaxClearID"+table.type_config1, levelID.ToString());
            }
        }
        AddBtnDelegateEvent(pointImg.gameObject, OnRewardShowBtn);
    }
    /// <summary>
    /// Timeline: the image starts at scale 3 and fully transparent, then waits 1s. It fades in and
    /// shrinks to scale 1 over 0.167s, swaps to the finished sprite, then squashes Y to 0.6,
    /// stretches it to 1.5 and settles at 1 in 0.05s steps, about 1.32s in all.
    /// </summary>
    IEnumerator FlagAnimation()
    {
        pointImg.transform.localScale = new Vector3(3f,3f,1f);
        pointImg.GetComponent<Image>().color = new Color(1f, 1f, 1f,0f);
        pointImg.gameObject.SetActive(true);
        yield return new WaitForSeconds(1f);
        pointImg.DOFade(1f,0.167f);
        pointImg.transform.DOScale(1f,0.167f);
        yield return new WaitForSeconds(0.167f);
        
        PNGs.SetImage(pointImg, "place_new_finish", true);
        pointImg.transform.DOScaleY(0.6f,0.05f);
        yield return new WaitForSeconds(0.05f);
        pointImg.transform.DOScaleY(1.5f, 0.05f);
        yield return new WaitForSeconds(0.05f);
        pointImg.transform.DOScaleY(1f, 0.05f);
    }
    void OnRewardShowBtn(GameObject obj)
    {
        if (rewardBtnEvent != null)
        {
            // Reports table.id, which SetData set before it added this handler.
            rewardBtnEvent(table.id, levelIndex);
        }
    }
}
