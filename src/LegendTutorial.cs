/*
 * Runs scripted tutorials: a subclass fills commandList, and each step is handed to OnGotoCommand,
 * which performs it and later calls NextStep to move on. A step advances at once, advances from a
 * UI callback such as a dialog closing or a tap on an overlay, or starts a coroutine on LegendRoot
 * that polls a condition each frame behind a TutorialMask overlay. CheckUI and CheckScene steps
 * branch by jumping to the first command whose sign matches. While a tutorial runs, tap and camera
 * input are blocked through static flags that OnStart sets and OnEnd clears, and the class acts as
 * its own handler for tutorial start, finish and prerequisite checks.
 */
using Drarador.Unity.UI;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;
using System.Collections.Generic;
using Libra.Unity;
using Libra.Unity.UI;
using legend;
using legend.battle.logic;

public abstract class LegendTutorial : BaseTutorial, BaseTutorial.IHandler
{
    /// <summary>
    /// Registers itself as the handler, so the IHandler methods below receive this tutorial's id as
    /// a byte and cast it back to TutorialType.
    /// </summary>
    public LegendTutorial (TutorialType tutorialType, bool skipPrevFinish = false) : base ((byte)tutorialType, skipPrevFinish) {
        SetHandler (this);
    }
    

	/// <summary>
	/// Bounds of dialog line ranges; each _Start is derived from the previous _End, e.g. SenLin
	/// 8..16, KuangDong 17..20, JieDao 21..24. Static initializers run in textual order, so moving
	/// a pair above the field it reads would make it read 0.
	/// </summary>
	protected static int Dialog_SenLin_Start = 8;
	protected static int Dialog_SenLin_End = Dialog_SenLin_Start + 8;

	protected static int Dialog_KuangDong_Start = Dialog_SenLin_End + 1;
	protected static int Dialog_KuangDong_End = 20;

	protected static int Dialog_JieDao_Start = Dialog_KuangDong_End + 1;
	protected static int Dialog_JieDao_End = 24;

	protected static int Dialog_ShenDian_Start = Dialog_JieDao_End + 1;
	protected static int Dialog_ShenDian_End = 61;

	public static int Dialog_JieDao2_Start = Dialog_ShenDian_End + 1;
	protected static int Dialog_JieDao2_End = 64;

	protected static int Dialog_SenLin2_Start = Dialog_JieDao2_End + 1;
	protected static int Dialog_SenLin2_End = 90;

	public static int Dialog_ZhaoHuan_Start = Dialog_SenLin2_End + 1;
	protected static int Dialog_ZhaoHuan_End = 114;

	/// <summary>
	/// This start skips three values: 114 + 4 = 118, so the Formation range is 118..130.
	/// </summary>
	public static int Dialog_Formation_Start = Dialog_ZhaoHuan_End + 4;
	protected static int Dialog_Formation_End = 130;

	public static int Dialog_FirstBattle_Start = Dialog_Formation_End + 1;
	protected static int Dialog_FirstBattle_End = 173;

	/// <summary>
	/// Likewise 173 + 8 = 181, giving Edu 181..189; Edu_LevelUp then covers 190..200 and StoryEnd
	/// 201..224.
	/// </summary>
	protected static int Dialog_Edu_Start = Dialog_FirstBattle_End + 8;
	protected static int Dialog_Edu_End = 189;

	protected static int Dialog_Edu_LevelUp = Dialog_Edu_End + 1;
	protected static int Dialog_Edu_LevelUpEnd = 200;

	protected static int Dialog_StoryEnd_Start = Dialog_Edu_LevelUpEnd + 1;
	protected static int Dialog_StoryEnd_End = 224;
	

	/// <summary>
	/// Static switches shared by every instance; they start false and keep their value across
	/// tutorials until something resets them.
	/// </summary>
	public static bool SkipToDrawCard = false;

	public static bool SkipToFirstBattle = false;

	public static bool SkipFirstBattle = false;

	public static bool SkipToEndStory = false;

	public static bool SkipEndStory = false;

    /// <summary>
    /// Each IHandler member casts the byte id back to TutorialType and delegates to
    /// TutorialManagerHelper.
    /// </summary>
    public bool IsPreviousFinsh (byte tutorialId) {
        return TutorialManagerHelper.IsPreviousFinsh ((TutorialType)tutorialId);
    }

    public void StartTutorial (byte tutorialId) {
        TutorialManagerHelper.StartTutorial ((TutorialType)tutorialId);
    }

    public void FinishTutorial (byte tutorialId) {
        TutorialManagerHelper.FinishTutorial ((TutorialType)tutorialId);
    }

    /// <summary>
    /// Subclasses overriding this must call base, or tap and camera input would not be blocked
    /// during the tutorial.
    /// </summary>
    public override void OnStart () {
        base.OnStart ();
        TapObjectScript.TutorialBlock = true;
        MouseCameraScript.TutorialBlock = true;
    }

    /// <summary>
    /// Calling base here is what lifts the input block; an override that skips it leaves tap and
    /// camera input blocked after the tutorial ends.
    /// </summary>
    public override void OnEnd () {
        base.OnEnd ();
        TapObjectScript.TutorialBlock = false;
        MouseCameraScript.TutorialBlock = false;
    }

    /// <summary>
    /// Both keys are wrapped as "${key}" before lookup, so passing "LOC_A" looks up "${LOC_A}"; the
    /// content becomes a single-entry array for DialogData.
    /// </summary>
    protected string BuildDialogStr (string avatar, string name, string content) {
        string nameStr = LocalizationManager.GetInstance ().GetString("${" + name + "}");
        string contentStr = LocalizationManager.GetInstance ().GetString("${"+ content + "}");
        return DialogData.BuildDialogStr(avatar, nameStr, new string[]{contentStr});
    }

    /// <summary>
    /// Builds one dialog with the fixed speaker label LOC_TUTORIAL_CHARACTER_001 and avatar
    /// "character_0", with one localized string per key in the given order, each formatted with the
    /// name of the player's first character. Unlike GetFingerTipes it reads character[0] without
    /// checking Count, so the player must already have a character.
    /// </summary>
    protected string BuildGuideDialogStr(params string[] contents)
    {
        int length = contents.Length;
        CharacterData characterData = new CharacterData(GameData.GetInstance().Player.character[0], CharacterOwnership.Self, null);
        string name = characterData.name;
        string nameStr = LocalizationManager.GetInstance().GetString("${LOC_TUTORIAL_CHARACTER_001}");
	    string[] strs = new string[length];

	    for (int i = 0; i < length; i++)
	    {
            strs[i] = LocalizationManager.GetInstance().GetString("${" + contents[i] + "}", name);
	    }

        return DialogData.BuildDialogStr("character_0", nameStr, strs);
    }

    /// <summary>
    /// Falls back to an empty name when the player has no characters, so tip text can be built
    /// before one exists.
    /// </summary>
    protected string GetFingerTipes (string loc) {
        string name = string.Empty;
        if (GameData.GetInstance().Player.character.Count > 0)
        {
            CharacterData characterData = new CharacterData(GameData.GetInstance().Player.character[0], CharacterOwnership.Self, null);
            name = characterData.name;
        }
        return LocalizationManager.GetInstance ().GetString ("${" + loc + "}", name);
    }

    /// <summary>
    /// Narrows the base command type and forwards to the virtual overload; subclasses override that
    /// overload.
    /// </summary>
    protected override void OnGotoCommand (BaseTutorialCommand command) {
        
        OnGotoCommand ((TutorialData.Command)command);
    }

    /// <summary>
    /// Args are read by position and unboxed to exact types, so a step must be built with matching
    /// values: WaitTime needs a boxed float such as 0.4f, and a boxed double would fail the cast.
    /// Command types with no case here, such as Custom, do nothing, which leaves advancing to the
    /// subclass.
    /// </summary>
    protected virtual void OnGotoCommand (TutorialData.Command command) {
        switch (command.commandType) {
            case TutorialData.Command.CommandType.Dialog:
                {
                    string dialogStr = (string)command.args[0];
                    Debug.Log ("Pop DialogBox " + dialogStr);
                    // NextStep is the dialog's close callback, so the sequence resumes only when
                    // the box is dismissed.
                    LegendRoot.GetInstance ().PopDialogBox (dialogStr, NextStep);
                    break;
                }
            case TutorialData.Command.CommandType.Click:
                {
                    int anchor = (int)command.args[0];
                    int posX = (int)command.args[1];
                    int posY = (int)command.args[2];
                    string tips = (string)command.args[3];
                    Debug.Log ("Click Pos (anchor:" + anchor + ", x:" + posX + ", y:" + posY + ", tips:" + tips + ")");
                    // Each click step adds its script to a fresh TutorialClick overlay; the
                    // callback removes that overlay before advancing.
                    UITutorialClickScript clickScript = UIRootScript.InstallUIPrefab ("UI/Tutorial/TutorialClick").AddComponent<UITutorialClickScript> ();
                    clickScript.SetClickPos (anchor, posX, posY);
                    clickScript.onClick = () => {
                        UIRootScript.UninstallUIPrefab (clickScript.gameObject);
                        NextStep ();
                    };
                    break;
                }
            case TutorialData.Command.CommandType.ClickCom:
                {
                    string uiName = (string)command.args[0];
                    string comPath = (string)command.args[1];
                    string tips = (string)command.args[2];
                    Debug.Log ("Click Com:" + comPath + ", tips:" + tips);
                    UITutorialClickComScript clickComScript = UIRootScript.InstallUIPrefab ("UI/Tutorial/TutorialClick").AddComponent<UITutorialClickComScript> ();
                    clickComScript.SetClickCom (uiName, comPath, tips);
                    clickComScript.onClick = () => {
                        UIRootScript.UninstallUIPrefab (clickComScript.gameObject);
                        NextStep ();
                    };
                    break;
                }
            case TutorialData.Command.CommandType.ClickBuilding:
                {
                    string name = (string)command.args[0];
                    string tips = (string)command.args[1];
                    Debug.Log ("Click building:" + name + ", tips:" + tips);
                    UITutorialClickBuildingScript clickBuildingScript = UIRootScript.InstallUIPrefab ("UI/Tutorial/TutorialClick").AddComponent<UITutorialClickBuildingScript> ();
                    clickBuildingScript.SetTargetBuilding (name, tips);
                    clickBuildingScript.onClick = () => {
                        UIRootScript.UninstallUIPrefab (clickBuildingScript.gameObject);
                        NextStep ();
                    };
                    break;
                }
            case TutorialData.Command.CommandType.LoadPrefab:
                {
                    string prefabPath = (string)command.args[0];
                    Debug.Log ("Load Prefab " + prefabPath);
                    // The prefab at prefabPath supplies its own TapToNextTutorialScript, whose tap
                    // callback removes the prefab and advances.
                    TapToNextTutorialScript closePrefabScript = UIRootScript.InstallUIPrefab (prefabPath).GetComponent<TapToNextTutorialScript> ();
                    closePrefabScript.onTapNextStep = () => {
                        UIRootScript.UninstallUIPrefab (closePrefabScript.gameObject);
                        NextStep ();
                    };
                    break;
                }
            case TutorialData.Command.CommandType.CheckUI:
                {
                    string uiName = (string)command.args[0];
                    string sign = (string)command.args[1];
                    bool isExist = UIRootScript.SearchUI(uiName) != null;
                    Debug.Log ("Check UI " + uiName + " exist " + isExist);
                    CheckGoto (isExist, sign);
                    break;
                }
            case TutorialData.Command.CommandType.CheckScene:
                {
                    string sceneName = (string)command.args[0];
                    string sign = (string)command.args[1];
                    // The scene is checked once here, while WaitScene polls every frame.
                    bool isIn = (Application.loadedLevelName.Equals (sceneName));
                    Debug.Log ("Check Scene " + sceneName + " is in " + isIn);
                    CheckGoto (isIn, sign);
                    break;
                }
            case TutorialData.Command.CommandType.WaitUI:
                {
                    string uiName = (string)command.args[0];
                    bool create = (bool)command.args[1];
                    Debug.Log ("Wait UI " + uiName);
                    // Coroutines run on LegendRoot's instance. StartCoroutine runs the body up to
                    // its first yield at once, so a condition that already holds calls NextStep
                    // before this switch returns.
                    LegendRoot.GetInstance ().StartCoroutine (StartToWaitingForUI (uiName, create));
                    break;
                }
            case TutorialData.Command.CommandType.WaitScene:
                {
                    string sceneName = (string)command.args[0];
                    Debug.Log ("Wait Scene " + sceneName);
                    LegendRoot.GetInstance ().StartCoroutine (StartToWaitingForScene (sceneName));
                    break;
                }
            case TutorialData.Command.CommandType.WaitTime:
                {
                    float time = (float)command.args[0];
                    Debug.Log ("Wait time " + time);
                    LegendRoot.GetInstance ().StartCoroutine (StartToWaitingTime (time));
                    break;
                }
            case TutorialData.Command.CommandType.WaitForScreenFadeout:
                {
                    Debug.Log ("Wait Screen Fadeout");
                    LegendRoot.GetInstance ().StartCoroutine (StartToWaitingForSceenFadeout ());
                    break;
                }

	        case TutorialData.Command.CommandType.Story:
		        {
			        var startLine = (int) command.args[0];
			        var endLine = (int)command.args[1];
			        Debug.Log("Pop StoryDialogBox " + startLine + "end:" + endLine);
			        LegendRoot.GetInstance().PopStoryTutorialDialogBox(startLine, endLine, NextStep);
			        break;
		        }

			case TutorialData.Command.CommandType.PlayBgm:
				{
					var name = (string)command.args[0];
					Debug.Log("PlayBgm" + name);
					AudioManager.GetInstance().PlayMusic(name);
					// Advances immediately, without waiting on the music.
					NextStep();
					break;
				}
        }
    }

    /// <summary>
    /// Loops while (SearchUI(uiName) == null) == create: with create true it waits until the UI
    /// appears, and with false until it is gone. Each yield of 0 waits one frame.
    /// </summary>
    IEnumerator StartToWaitingForUI (string uiName, bool create) {
        float startTime = Time.time;
        GameObject maskObj = UIRootScript.InstallUIPrefab("UI/Tutorial/TutorialMask");
        while (UIRootScript.SearchUI (uiName) == null == create) {
            yield return 0;
        }
		// don't show UI due to wait too short
		var waitTime = Time.time - startTime;
		var limitTime = 0.4f;
		// When the wait took 0.4s or less it holds a further span equal to the elapsed time, e.g.
		// 0.1s elapsed gives another 0.1s, before the mask comes off.
		if (waitTime <= limitTime)
		{
			yield return new WaitForSeconds(waitTime);
		}

        UIRootScript.UninstallUIPrefab (maskObj);
        NextStep ();
    }

    /// <summary>
    /// The mask stays up until the active scene's name equals sceneName exactly.
    /// </summary>
    IEnumerator StartToWaitingForScene (string sceneName) {
        GameObject maskObj = UIRootScript.InstallUIPrefab("UI/Tutorial/TutorialMask");
        while (!UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.Equals(sceneName)) {
            yield return 0;
        }
        UIRootScript.UninstallUIPrefab (maskObj);
        NextStep ();
    }

    /// <summary>
    /// WaitForSeconds counts scaled game time, so the mask lasts time seconds of game time.
    /// </summary>
    IEnumerator StartToWaitingTime (float time) {
        GameObject maskObj = UIRootScript.InstallUIPrefab("UI/Tutorial/TutorialMask");
        yield return new WaitForSeconds(time);
        UIRootScript.UninstallUIPrefab (maskObj);
        NextStep ();
    }

    /// <summary>
    /// fadeout records whether at least one frame was spent waiting; only then is 0.25s added, so a
    /// fade that has already finished advances at once.
    /// </summary>
    IEnumerator StartToWaitingForSceenFadeout () {
        bool fadeout = false;
        GameObject maskObj = UIRootScript.InstallUIPrefab("UI/Tutorial/TutorialMask");
        while(!UIRootScript.GetCurrentFadeEffect().IsFadeOutFinish()){
            fadeout = true;
            yield return 0;
        }
        if (fadeout) {
            yield return new WaitForSeconds(0.25f);
        }
        UIRootScript.UninstallUIPrefab (maskObj);
        NextStep ();
    }

    /// <summary>
    /// On a true result, jumps to the first command whose sign equals the given one, scanning from
    /// index 0; e.g. signs ["", "A", "A"] with "A" go to step 1. A false result or no match moves
    /// to the next step.
    /// </summary>
    void CheckGoto (bool result, string sign) {
        if (result) {
            Debug.Log ("Search sign " + sign);
            bool find = false;
            for (int i = 0; i < commandList.Count; i++) {
                if (((TutorialData.Command)commandList[i]).sign.Equals (sign)) {
                    Debug.Log ("Find sign in step" + i + ". Goto step" + i);
                    GotoStep (i);
                    find = true;
                    break;
                }
            }
            if(!find){
                Debug.Log ("Fail to find sign");
                NextStep ();
            }
        } else {
            NextStep ();
        }
    }

}
