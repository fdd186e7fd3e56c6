/*
 * Shows one key level entry. Refresh reads the level's table row and the player's remaining unlock
 * time. It then either shows the locked state with the key count the level needs, or hides the
 * lock and shows the time left. LegendKeyLevelIcon.OnView calls Refresh with the level id it
 * holds.
 */
using static g.txt.TXTFactory;
using Libra.Unity;
using Libra.Unity.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using legend.battle.logic;

/// <summary>
/// 钥匙关卡
/// </summary>
public class ComKeyLevelItem : global::Libra.Unity.UI.ComIcon
{
    public Image levelImg;
    public Image lockImg;
    public Image maskImg;
    public Image keyImg;
    public Text keyText;
    public Text surplusTimeTxt;
    public Text levelNameTxt;

    public void Refresh(int levelID)
    {
        TXTlevelprop leveProp = LevelPropReader.GetInstance().GetTable(levelID);
        long surplusTime = GameData.GetInstance().GetPropLevelSurplusTime(levelID);
        levelNameTxt.text = LocalizationManager.GetInstance().GetString(leveProp.name);
        // Remaining time of zero or below counts as locked. The lock, mask and key icon then
        // appear together and the timer is hidden.
        if (surplusTime <= 0)
        {
            this.lockImg.gameObject.SetActive(true);
            this.maskImg.gameObject.SetActive(true);
            this.keyImg.gameObject.SetActive(true);
            keyText.text = string.Empty + leveProp.cond_prop_num;
            this.surplusTimeTxt.gameObject.SetActive(false);
        }
        else
        {
            this.lockImg.gameObject.SetActive(false);
            this.maskImg.gameObject.SetActive(false);
            this.keyImg.gameObject.SetActive(false);
            this.surplusTimeTxt.gameObject.SetActive(true);
            // Remaining time is in milliseconds. Hours and minutes are padded to two digits:
            // 5,430,000 ms gives "01:30", and 3,900,000 ms gives "01:05".
            string surplusTimeStr = (surplusTime / 1000 / 3600).ToString("00") + ":" + (surplusTime / 1000 / 60 % 60).ToString("00");
            surplusTimeTxt.text = surplusTimeStr;
        }
    }
}
