/*
 * Four scripted story tutorials. Each builds a command queue in OnStart and handles its own Custom
 * actions in OnGotoCommand, reading the action from args[0]. Every scene jump is a Custom action
 * that calls LegendRoot.GotoStoryTutorialScene and then NextStep at once; the WaitScene command
 * queued next with the same scene name is what holds the queue. Where a fade prefab is used, one
 * Custom step installs it into m_GoFadeOut and a later step uninstalls it. The first and last
 * tutorials put the server player back in OnEnd.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Libra.Unity;
using Libra.Unity.UI;
using UnityEngine.Events;

public class StoryTutorial1JiaoXueGuan : LegendTutorial
{
    /// <summary>
    /// Each Custom command carries one of these values as args[0]. OnGotoCommand handles GotoStart,
    /// GotoStory1, GotoKuangDong, GotoJieDao, FadeOut and WaitingForFadeOut.
    /// </summary>
    private enum CustomAction
    {
        GotoStart,
        GotoStory1,
        FadeOut,
        GotoKuangDong,
        GotoJieDao,
        WaitingForFadeOut,
        GotoStory2,
    }

    /// <summary>
    /// Set by the FadeOut action and read by WaitingForFadeOut. The queue runs a 26-second WaitTime
    /// between them, so the StartFadeout prefab stays up for that time.
    /// </summary>
    private GameObject m_GoFadeOut;

    public StoryTutorial1JiaoXueGuan()
        : base(TutorialType.DemoBattle, false)
    {
    }

    public override void OnEnd()
    {
        base.OnEnd();
        // Replaces whatever player the tutorial was using with TutorialManagerHelper.ServerPlayer
        // once the tutorial ends.
        GameData.GetInstance().Player = TutorialManagerHelper.ServerPlayer;
    }

    public override void OnStart()
    {
        base.OnStart();

        // Each scene block follows the same order: a Custom jump, a WaitScene on the same name,
        // then a fade wait, then the dialogs.
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.Custom, CustomAction.GotoStart));
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitScene, "TutorialStoryStart"));
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitForScreenFadeout));
        // FadeOut, PlayBgm and WaitTime run in sequence, so the fade prefab is on screen while the
        // music starts and the 26 seconds pass.
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.Custom, CustomAction.FadeOut));
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.PlayBgm, "Audio/BGM/DrawCard"));
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitTime, 26f));
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.Custom, CustomAction.WaitingForFadeOut));
        // The dialog indices here are literals. The ranges run on without gaps: 5–7, 8–16, 17–20
        // and 21–24.
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.Story, 5, 7));

        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.Custom, CustomAction.GotoStory1));
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitScene, "Level_TutorialStory1"));
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitForScreenFadeout));
        // The music switches to MainQuest only after the Story1 scene has faded in.
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.PlayBgm, "Audio/BGM/MainQuest"));
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.Story, 8, 16));

        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.Custom, CustomAction.GotoKuangDong));
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitScene, "Level_TutorialStory_KuangDong"));
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitForScreenFadeout));
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.Story, 17, 20));

        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.Custom, CustomAction.GotoJieDao));
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitScene, "Level_TutorialStory3"));
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitForScreenFadeout));
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.Story, 21, 24));
    }

    /// <summary>
    /// Always matches, so any scene can start this tutorial.
    /// </summary>
    protected override bool IsTriggerMatch()
    {
        return true;
    }

    /// <summary>
    /// Scene-jump cases only request the load and move on. The WaitScene that follows is what keeps
    /// the dialogs from starting before the scene is in place.
    /// </summary>
    protected override void OnGotoCommand(TutorialData.Command command)
    {
        base.OnGotoCommand(command);
        if (command.commandType == TutorialData.Command.CommandType.Custom)
        {
            CustomAction customAction = (CustomAction)command.args[0];
            switch (customAction)
            {
                case CustomAction.GotoStart:
                    LegendRoot.GetInstance().GotoStoryTutorialScene("TutorialStoryStart");
                    // Only this jump also starts music directly, before the WaitScene and fade
                    // steps run.
                    AudioManager.GetInstance().PlayMusic("Audio/BGM/DrawCard");
                    NextStep();
                    break;
                case CustomAction.GotoStory1:
                    LegendRoot.GetInstance().GotoStoryTutorialScene("Level_TutorialStory1");
                    NextStep();
                    break;
                case CustomAction.GotoKuangDong:
                    LegendRoot.GetInstance().GotoStoryTutorialScene("Level_TutorialStory_KuangDong");
                    NextStep();
                    break;
                case CustomAction.GotoJieDao:
                    LegendRoot.GetInstance().GotoStoryTutorialScene("Level_TutorialStory3");
                    NextStep();
                    break;
                case CustomAction.FadeOut:
                    // The prefab is kept in m_GoFadeOut for WaitingForFadeOut. NextStep runs right
                    // away, so the following PlayBgm and WaitTime play over the fade.
                    m_GoFadeOut = Libra.Unity.UI.UIRootScript.InstallUIPrefab("UI/Tutorial/StartFadeout");
                    NextStep();
                    break;
                case CustomAction.WaitingForFadeOut:
                    // Removes the prefab stored by FadeOut, which the queue order guarantees ran
                    // earlier.
                    UIRootScript.UninstallUIPrefab(m_GoFadeOut);
                    NextStep();
                    break;
            }
        }
    }
}


/// <summary>
/// Short tutorial: jump to Level_TutorialStory2, wait for it, start the DrawCard music, then play
/// the Dialog_ShenDian range. It has no fade-out wait after the scene.
/// </summary>
public class StoryTutorial2HuangGong : LegendTutorial
{
    private enum CustomAction
    {
        GotoStory2
    }

    private GameObject m_GoFadeOut;

    public StoryTutorial2HuangGong()
        : base(TutorialType.StoryTutorial2HuangGong, false)
    {
    }

    public override void OnStart()
    {
        base.OnStart();
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.Custom, CustomAction.GotoStory2));
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitScene, "Level_TutorialStory2"));
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.PlayBgm, "Audio/BGM/DrawCard"));
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.Story, Dialog_ShenDian_Start, Dialog_ShenDian_End));
    }

    protected override void OnGotoCommand(TutorialData.Command command)
    {
        base.OnGotoCommand(command);
        if (command.commandType == TutorialData.Command.CommandType.Custom)
        {
            CustomAction customAction = (CustomAction)command.args[0];
            switch (customAction)
            {
                // The only Custom action queued in this class. It requests the scene and advances
                // at once.
                case CustomAction.GotoStory2:
                    LegendRoot.GetInstance().GotoStoryTutorialScene("Level_TutorialStory2");
                    NextStep();
                    break;
            }
        }
    }

    protected override bool IsTriggerMatch()
    {
        // Always matches, so any scene can start this tutorial.
        return true;
    }
}

/// <summary>
/// Two scene blocks in a row: Story3 with the Dialog_JieDao2 dialogs, then Story4 with the
/// Dialog_SenLin2 dialogs. Only the second block waits for a screen fade-out.
/// </summary>
public class StoryTutorial3JiaoXueGuan : LegendTutorial
{
    private enum CustomAction
    {
        GotoStory3,
        GotoStory4,
        PlayMovie
    }

    public StoryTutorial3JiaoXueGuan()
        : base(TutorialType.StoryTutorial3JiaoXueGuan, false)
    {
    }

    public override void OnStart()
    {
        base.OnStart();
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.Custom, CustomAction.GotoStory3));
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitScene, "Level_TutorialStory3"));
        commandList.Add((new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.Story, Dialog_JieDao2_Start, Dialog_JieDao2_End)));
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.Custom, CustomAction.GotoStory4));
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitScene, "Level_TutorialStory4"));
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitForScreenFadeout));
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.Story, Dialog_SenLin2_Start, Dialog_SenLin2_End));
    }

    protected override void OnGotoCommand(TutorialData.Command command)
    {
        base.OnGotoCommand(command);
        if (command.commandType == TutorialData.Command.CommandType.Custom)
        {
            CustomAction customAction = (CustomAction)command.args[0];
            // GotoStory3 and GotoStory4 are handled. Each requests its scene and advances, leaving
            // the wait to the next WaitScene command.
            switch (customAction)
            {
                case CustomAction.GotoStory3:
                    LegendRoot.GetInstance().GotoStoryTutorialScene("Level_TutorialStory3");
                    NextStep();
                    break;
                case CustomAction.GotoStory4:
                    LegendRoot.GetInstance().GotoStoryTutorialScene("Level_TutorialStory4");
                    NextStep();
                    break;
            }
        }
    }

    protected override bool IsTriggerMatch()
    {
        // Always matches, so any scene can start this tutorial.
        return true;
    }
}

/// <summary>
/// Closing tutorial: returns to Level_TutorialStory1 for the end dialogs, shows the EndFadeout
/// prefab for 21 seconds, waits for a tap, then removes the prefab and goes to the city.
/// </summary>
public class StoryTutorialEndJiaoXueGuan : LegendTutorial
{
    private enum CustomAction
    {
        FadeOut,
        GotoStoryEnd,
        WaitForClick,
        GoToCity
    }

    private GameObject m_GoFadeOut;

    public StoryTutorialEndJiaoXueGuan()
        : base(TutorialType.StoryTutorialEnd, false)
    {
    }

    public override void OnStart()
    {
        base.OnStart();

        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.Custom, CustomAction.GotoStoryEnd));
        // Reuses the first story scene for the closing dialogs.
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitScene, "Level_TutorialStory1"));
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.Story, Dialog_StoryEnd_Start, Dialog_StoryEnd_End));
        // EndFadeout stays installed through the 21-second wait and the tap wait; GoToCity removes
        // it.
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.Custom, CustomAction.FadeOut));
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitTime, 21f));
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.Custom, CustomAction.WaitForClick));
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.Custom, CustomAction.GoToCity));
    }

    protected override void OnGotoCommand(TutorialData.Command command)
    {
        base.OnGotoCommand(command);
        if (command.commandType == TutorialData.Command.CommandType.Custom)
        {
            CustomAction customAction = (CustomAction)command.args[0];
            switch (customAction)
            {
                case CustomAction.GotoStoryEnd:
                    LegendRoot.GetInstance().GotoStoryTutorialScene("Level_TutorialStory1");
                    NextStep();
                    break;
                case CustomAction.FadeOut:
                    m_GoFadeOut = Libra.Unity.UI.UIRootScript.InstallUIPrefab("UI/Tutorial/EndFadeout");   
                    NextStep();
                    break;
                case CustomAction.WaitForClick:
                    // No NextStep call here. It is passed to TutorialClick.Init as a callback, so
                    // the queue advances only when that component calls it. If the prefab has no
                    // TutorialClick, script is null and Init throws.
                    GameObject obj = Libra.Unity.UI.UIRootScript.InstallUIPrefab("UI/Tutorial/TutorialMask");
                    TutorialClick script = obj.GetComponent<TutorialClick>();
                    script.Init(NextStep);
                    break;
                case CustomAction.GoToCity:
                    // Removes the fade prefab stored by FadeOut before requesting the city, then
                    // advances.
                    UIRootScript.UninstallUIPrefab(m_GoFadeOut);
                    LegendRoot.GetInstance().GotoCity();
                    NextStep();
                    break;
            }
        }
    }

    protected override bool IsTriggerMatch()
    {
        // Triggers only while the active scene has this exact name.
        return SceneManager.GetActiveScene().name.Equals("main_1_xiaoguai");
    }

    public override void OnEnd()
    {
        base.OnEnd();
        // Puts the server player back once the tutorial ends, as the first story tutorial does.
        GameData.GetInstance().Player = TutorialManagerHelper.ServerPlayer;
        Partytrack.sendEvent(71546);
    }
}
