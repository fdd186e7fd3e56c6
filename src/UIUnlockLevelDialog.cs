/*
 * Fills an unlock popup's text according to the unlock type, and makes its positive button destroy
 * the dialog. Hard unlocks format the level name from LevelReader into one message. Chapter
 * unlocks put the highlighted chapter name on its own line above a fixed message. Stage unlocks
 * format the stage name. When the chapter or stage table is null, the text is left unchanged.
 */
using legend.battle.logic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 解锁关卡弹出窗
/// </summary>
public class UIUnlockLevelDialog : MonoBehaviour {

    public Text unlockText;

    [SerializeField]
    private Button m_BtnPositive;

    public void SetData(int levelID, UIUnlockLevelDialogType unlockType)
    {
        if(unlockType == UIUnlockLevelDialogType.UnlockHard)
        {
            string stageName = LocalizationManager.GetInstance().GetString(LevelReader.GetInstance().GetTable(levelID).name);
            // The localized level name is passed as a format argument to the message.
            unlockText.text = LocalizationManager.GetInstance().GetString("${UI_BAT_34}", stageName);
        }
        else if(unlockType == UIUnlockLevelDialogType.UnlockChapter)
        {
            g.txt.TXTFactory.TXTchapter chapterTable = ChapterReader.GetInstance().GetTable(levelID);
            if (chapterTable != null)
            {
				string levelName = LocalizationManager.GetInstance().GetString(chapterTable.name);
                // The chapter name sits between corner brackets in orange, with a line break on
                // each side.
                string title = "\n「<color=#E96638ff>" + levelName + "</color>」\n";
                unlockText.text = title + LocalizationManager.GetInstance().GetString("${UI_BAT_35}");
            }
        }
        else if(unlockType == UIUnlockLevelDialogType.UnlockStage)
        {
			g.txt.TXTFactory.TXTstage stageTable = StageReader.GetInstance().GetTable(levelID);
			if (stageTable != null)
			{
				string stageName = LocalizationManager.GetInstance().GetString(stageTable.name);
				unlockText.text = LocalizationManager.GetInstance().GetString("${UI_BAT_36}", stageName);
			}
		}
        // A listener is added on every SetData call. Pressing the button destroys the dialog
        // immediately.
        m_BtnPositive.onClick.AddListener(() => {
            Object.DestroyImmediate(gameObject);
        });
    }
}
