/*
 * Runs the first-battle tutorial as a list of commands appended in order. The player is led from
 * the main city through the level map, level selection, the six-man pick and the formation screen
 * into the teaching battle. There it covers skill intros, long-press skill details, tapping an
 * enemy and the battle's end, then returns to the city. OnStart installs a tutorial player in
 * GameData and registers a handler for response 1015, which OnEnd cancels. Custom steps either
 * call NextStep at once or start a coroutine on LegendRoot that polls every frame and calls
 * NextStep only when its condition holds.
 */
using UnityEngine;
using System.Collections;
using Libra.Unity.UI;
using Libra.Unity;
using com.tellaren.legend.net.protocol;

public class FirstBattleTutorial : LegendTutorial
{
    /// <summary>
    /// Each value travels as args[0] of a Custom command and is turned into an action by the switch
    /// in OnGotoCommand.
    /// </summary>
    private enum CustomAction
    {
        EnableTutorialSelectLevel,
        DisableTutorialSelectLevel,
        GotoBattle,
        EnableLongPressTutorial,
        CloseLongPressTutorial,
        EnableTapEnemy,
        WaitingForBattleEnd,
        WaitingForBattleUIReady,
        EnableFormationBlock,
        DisableFormationBlock,
        WaitingForGetSixman,
        SetBattleType,
        GoToCity
    }

    /// <summary>
    /// Set only by OnGetSixMan when a 1015 response arrives and polled by
    /// StartToWaitingForGetSixMan. OnStart resets it, so a restarted tutorial does not see a stale
    /// true.
    /// </summary>
    bool m_bGetSixman;

    public FirstBattleTutorial()
        : base(TutorialType.FirstBattle, false)
    {
    }

    public override void OnStart()
    {
        base.OnStart();

        #region 对话1 巨物逃走
        // The tutorial player replaces GameData's Player before any command runs, so every later
        // screen in this flow reads this player.
        PPlayer _ply = TutorialManagerHelper.BuildTeachOnePlayer();
        GameData.GetInstance().Player = _ply;
        // The same id and delegate are passed to CancelResponseReceiver in OnEnd, which keeps
        // registration and removal paired.
        NetworkManager.GetHandler().RegisterResponseReceiver(1015, OnGetSixMan);
        m_bGetSixman = false;
        //等待屏幕FADEOUT
        this.commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitForScreenFadeout));
        //对话1
        this.commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.Story, Dialog_FirstBattle_Start, Dialog_FirstBattle_Start + 1));
        #endregion

        #region 教学关按钮
        // The first tap targets the "MainTask" building. The following WaitScene holds until
        // "Level_map" is loaded, and then the fade and a 0.4 s wait are allowed before the next
        // tap.
        this.commandList.Add(new TutorialData.Command(string.Empty,
            TutorialData.Command.CommandType.ClickBuilding, "MainTask", GetFingerTipes("LOC_TUTORIAL_TAP_001")));

        //进入世界地图
        this.commandList.Add(new TutorialData.Command(string.Empty,
            TutorialData.Command.CommandType.WaitScene, "Level_map"));
        //等待屏幕FADEOUT
        this.commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitForScreenFadeout));
        //功能开启延时
        this.commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitTime, 0.4f));

        //点击教学关城市
        this.commandList.Add(new TutorialData.Command(string.Empty,
            TutorialData.Command.CommandType.ClickBuilding, "Teach", GetFingerTipes("LOC_TUTORIAL_TAP_002")));
        //选中关卡
        this.commandList.Add(new TutorialData.Command(string.Empty,
            TutorialData.Command.CommandType.ClickCom, "HUDCityStateBar", "Mask/BG/UIChapterMap/Panel/LevelPos/C1Grass_0", string.Empty));

        #endregion

        #region 选中关卡
        //允许选关卡
        this.commandList.Add(new TutorialData.Command(string.Empty,
            TutorialData.Command.CommandType.Custom, CustomAction.EnableTutorialSelectLevel));

        // A short pause between setting UIMap.TutorialBlock and asking for the DetailLevel0 tap.
        this.commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitTime, 0.4f));

        //选择教学关第0关
        this.commandList.Add(new TutorialData.Command(string.Empty,
            TutorialData.Command.CommandType.ClickCom, "HUDCityStateBar", "Mask/BG/UIMapFunction/DeltailLevelListBG/DetailLevelList/ScrollRect/Content/DetailLevel0", GetFingerTipes("LOC_TUTORIAL_TAP_051")));

        //关卡选择延时
        this.commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitTime, 0.4f));

        // After the battle button tap, DisableTutorialSelectLevel clears UIMap.TutorialBlock, so
        // the block covers only the level pick.
        this.commandList.Add(new TutorialData.Command(string.Empty,
            TutorialData.Command.CommandType.ClickCom, "HUDCityStateBar", "Mask/BG/UIMapFunction/DetailLevelPanel/battleBtn", GetFingerTipes("LOC_TUTORIAL_TAP_016")));
        #endregion

        #region 编成界面
        //取消教学关队伍选择判断
        this.commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.Custom, CustomAction.DisableTutorialSelectLevel));

        //等待选六人界面
        this.commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitUI, "UISixMan", true));
        //延时0.25s
        this.commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitTime, 0.25f));

        #region 对话2 召唤蒂亚 选蒂亚
        //对话2
        this.commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.Story, Dialog_FirstBattle_Start + 2, Dialog_FirstBattle_Start + 5));
        //点击蒂亚
        this.commandList.Add(new TutorialData.Command(string.Empty,
            TutorialData.Command.CommandType.ClickCom, "UISixMan", "Mask/BG/List/Frame/Pnl_Sixman/ListView/Viewport/Content/T_1", GetFingerTipes("LOC_TUTORIAL_TAP_017")));
        #endregion
        //等待编成界面曲事实UI
        this.commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitUI, "UIFormationCompiled", true));
        // Runs once UIFormationCompiled is up. It sets BattleType to 52 and shows a mask for 0.8 s
        // while dialog 3 already starts, because the handler calls NextStep immediately.
        this.commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.Custom, CustomAction.SetBattleType));
        #region 对话3 开始战斗
        //对话3
        this.commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.Story, Dialog_FirstBattle_Start + 6, Dialog_FirstBattle_Start + 6));
        //编成开始战斗
        this.commandList.Add(new TutorialData.Command(string.Empty,
            TutorialData.Command.CommandType.ClickCom, "UIFormationCompiled", "Mask/BG/BG/BattleBtn", string.Empty));

        #endregion
        #endregion

        #region 教学战斗
        //等待进入教学关
        this.commandList.Add(new TutorialData.Command(string.Empty,
            TutorialData.Command.CommandType.WaitScene, "Level_jiaoxueguan"));

        // The coroutine keeps the TutorialBlock prefab over the screen until the HUD reports its
        // skill panel shown. Only then does the battle-start dialog run.
        this.commandList.Add(new TutorialData.Command(string.Empty,
            TutorialData.Command.CommandType.Custom, CustomAction.WaitingForBattleUIReady));
        //战斗开始对话
        this.commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.Story, Dialog_FirstBattle_Start + 7, Dialog_FirstBattle_End));
        #endregion

        #region 技能简介
        // The three skill intro prefabs are queued back to back ahead of the skill detail dialog.
        this.commandList.Add(new TutorialData.Command(string.Empty,
            TutorialData.Command.CommandType.LoadPrefab, "UI/Tutorial/SkillIntroTutorial1"));
        this.commandList.Add(new TutorialData.Command(string.Empty,
            TutorialData.Command.CommandType.LoadPrefab, "UI/Tutorial/SkillIntroTutorial2"));
        this.commandList.Add(new TutorialData.Command(string.Empty,
            TutorialData.Command.CommandType.LoadPrefab, "UI/Tutorial/SkillIntroTutorial3"));
        //技能简介弹框
        //开启技能详细信息
        this.commandList.Add(new TutorialData.Command(string.Empty,
            TutorialData.Command.CommandType.Story, Dialog_FirstBattle_End + 1, Dialog_FirstBattle_End + 2));
        // This handler does not call NextStep itself. StartToWaitingForSkillDetail advances once
        // the player opens the skill info, so dialog End+3 plays with the details visible.
        this.commandList.Add(new TutorialData.Command(string.Empty,
            TutorialData.Command.CommandType.Custom, CustomAction.EnableLongPressTutorial));
        this.commandList.Add(new TutorialData.Command(string.Empty,
            TutorialData.Command.CommandType.Story, Dialog_FirstBattle_End + 3, Dialog_FirstBattle_End + 3));
        // Turns off both HUD tutorial flags and hides the skill info, so the next intro prefab
        // opens over a closed panel.
        this.commandList.Add(new TutorialData.Command(string.Empty,
            TutorialData.Command.CommandType.Custom, CustomAction.CloseLongPressTutorial));

        //技能简介弹框
        this.commandList.Add(new TutorialData.Command(string.Empty,
            TutorialData.Command.CommandType.LoadPrefab, "UI/Tutorial/SkillIntroTutorial4"));
        this.commandList.Add(new TutorialData.Command(string.Empty,
            TutorialData.Command.CommandType.Story, Dialog_FirstBattle_End + 4, Dialog_FirstBattle_End + 4));
        #endregion

        #region 怪物介绍对话
        this.commandList.Add(new TutorialData.Command(string.Empty,
            TutorialData.Command.CommandType.LoadPrefab, "UI/Tutorial/SignEnemy"));

        this.commandList.Add(new TutorialData.Command(string.Empty,
            TutorialData.Command.CommandType.Story, Dialog_FirstBattle_End + 5, Dialog_FirstBattle_End + 5));
        #endregion

        #region 技能发动范围介绍
        this.commandList.Add(new TutorialData.Command(string.Empty,
            TutorialData.Command.CommandType.LoadPrefab, "UI/Tutorial/SkillRangeIntro1Tutorial"));
        this.commandList.Add(new TutorialData.Command(string.Empty,
            TutorialData.Command.CommandType.LoadPrefab, "UI/Tutorial/SkillRangeIntro2Tutorial"));
        this.commandList.Add(new TutorialData.Command(string.Empty,
            TutorialData.Command.CommandType.LoadPrefab, "UI/Tutorial/SkillRangeIntro3Tutorial"));
        //开启紫色光圈简介 及技能选择
        this.commandList.Add(new TutorialData.Command(string.Empty,
            TutorialData.Command.CommandType.Custom, CustomAction.EnableTapEnemy));
        // This dialog is reached only after StartToWaitingForAttack calls NextStep, which happens
        // once the player's order is done and the order state has left 2.
        this.commandList.Add(new TutorialData.Command(string.Empty,
            TutorialData.Command.CommandType.Story, Dialog_FirstBattle_End + 6, Dialog_FirstBattle_End + 6));
        // Holds until BattleOriginalInfo.isOverUIShow is true. Then the last dialog, a 0.6 s pause
        // and GoToCity follow.
        this.commandList.Add(new TutorialData.Command(string.Empty,
            TutorialData.Command.CommandType.Custom, CustomAction.WaitingForBattleEnd));

        this.commandList.Add(new TutorialData.Command(string.Empty,
            TutorialData.Command.CommandType.Story, Dialog_FirstBattle_End + 7, Dialog_FirstBattle_End + 7));
        #endregion

        this.commandList.Add(new TutorialData.Command(string.Empty,
            TutorialData.Command.CommandType.WaitTime, 0.6f));

        // GotoCity and NextStep run in the same call, which makes this the last queued command.
        this.commandList.Add(new TutorialData.Command(string.Empty,
            TutorialData.Command.CommandType.Custom, CustomAction.GoToCity));
    }

    /// <summary>
    /// The active scene name is the only condition checked, unlike the level and UI-count checks in
    /// InfinityTutorial.
    /// </summary>
    protected override bool IsTriggerMatch()
    {

        return UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.Equals("main_1_xiaoguai");
    }

    /// <summary>
    /// The base handling runs first for every command, and only Custom commands get extra work
    /// here. Cases that call NextStep finish the step at once. Cases that start a coroutine leave
    /// the step open until that coroutine calls NextStep.
    /// </summary>
    protected override void OnGotoCommand(TutorialData.Command command)
    {
        base.OnGotoCommand(command);
        if (command.commandType == TutorialData.Command.CommandType.Custom)
        {
            CustomAction action = (CustomAction)(command.args[0]);
            switch (action)
            {
                case CustomAction.EnableTutorialSelectLevel:
                    UIMap.TutorialBlock = true;
                    NextStep();
                    break;
                case CustomAction.DisableTutorialSelectLevel:
                    UIMap.TutorialBlock = false;
                    NextStep();
                    break;
                case CustomAction.GotoBattle:
                    {
                        // The selection block is cleared before leaving for battle, so it does not
                        // stay set on the map UI.
                        UIMap.TutorialBlock = false;
                        GoBattleHelper.GoMainBattleDirectly(1, 52);
                        NextStep();
                    }

                    break;
                case CustomAction.EnableLongPressTutorial:
                    HUDScript.EnableLongPressTutorial = true;
                    HUDScript.EnableSkillIconTouchTutorial = true;
                    // All waiting coroutines run on the LegendRoot instance.
                    LegendRoot.GetInstance().StartCoroutine(StartToWaitingForSkillDetail());
                    break;
                case CustomAction.CloseLongPressTutorial:
                    HUDScript.EnableLongPressTutorial = false;
                    HUDScript.EnableSkillIconTouchTutorial = false;
                    HUDScript.GetInstance().HideSkillInfo();
                    NextStep();
                    break;
                case CustomAction.EnableTapEnemy:
                    LegendRoot.GetInstance().StartCoroutine(StartToWaitingForAttack());
                    break;
                case CustomAction.WaitingForBattleEnd:
                    LegendRoot.GetInstance().StartCoroutine(StartToWaitingForBattleEnd());
                    break;
                case CustomAction.WaitingForBattleUIReady:
                    LegendRoot.GetInstance().StartCoroutine(StartToWaitingForBattleUIReady());
                    break;
                case CustomAction.WaitingForGetSixman:
                    LegendRoot.GetInstance().StartCoroutine(StartToWaitingForGetSixMan());
                    break;
                case CustomAction.SetBattleType:
                    // The mask is captured in obj, and the DoWaitForTime callback removes it 0.8 s
                    // after Time.time.
                    GameObject obj = UIRootScript.InstallUIPrefab("UI/Tutorial/TutorialMask");
                    BattleOriginalInfo.GetInstance().BattleType = 52;
                    LegendRoot.GetInstance().DoWaitForTime(Time.time, 0.8f, ()=>
                    {
                        UIRootScript.UninstallUIPrefab(obj);
                    });
                    NextStep();
                    break;
                case CustomAction.EnableFormationBlock:
                    FormationScript.EnableTutorialBlock = true;
                    NextStep();
                    break;
                case CustomAction.DisableFormationBlock:
                    FormationScript.EnableTutorialBlock = false;
                    NextStep();
                    break;
                case CustomAction.GoToCity:
                    LegendRoot.GetInstance().GotoCity();
                    NextStep();
                    break;
                default:
                    break;
            }
        }
    }


    public override void OnEnd()
    {
        base.OnEnd();

        // Removes the 1015 handler registered in OnStart; after this, responses no longer set
        // m_bGetSixman.
        NetworkManager.GetHandler().CancelResponseReceiver(1015, OnGetSixMan);
    }

    /// <summary>
    /// Shows the LongPressTutorial prompt, then checks skillInfoObj.activeSelf each frame. When it
    /// turns active, the prompt is removed and the tutorial advances; if it never does, this step
    /// stays open.
    /// </summary>
    IEnumerator StartToWaitingForSkillDetail()
    {
        GameObject tipsGo = UIRootScript.InstallUIPrefab("UI/Tutorial/LongPressTutorial");
        while (!HUDScript.GetInstance().skillInfoObj.activeSelf)
        {
            yield return 0;
        }
        UIRootScript.UninstallUIPrefab(tipsGo);
        NextStep();
    }

    /// <summary>
    /// Enables skill icon touch again and shows the TapEnemy prompt until the HUD reports the order
    /// done. It then waits while nowOrder casts to 2, and only after both waits turns touch off and
    /// advances.
    /// </summary>
    IEnumerator StartToWaitingForAttack()
    {

        HUDScript.EnableSkillIconTouchTutorial = true;
        GameObject goTapEnemy = UIRootScript.InstallUIPrefab("UI/Tutorial/TapEnemy");
        while (!HUDScript.GetInstance().IsOrderDone())
        {
            yield return 0;
        }
        UIRootScript.UninstallUIPrefab(goTapEnemy);


        while ((int)SceneManager3D.GetInstance().nowOrder == 2)
        {
            yield return 0;
        }

        HUDScript.EnableSkillIconTouchTutorial = false;
        NextStep();
    }


    /// <summary>
    /// The block prefab lives only while this waits for isSkillPanelShow, and it is removed before
    /// NextStep.
    /// </summary>
    IEnumerator StartToWaitingForBattleUIReady()
    { 
        GameObject blockGo = UIRootScript.InstallUIPrefab("UI/Tutorial/TutorialBlock");
        while (!HUDScript.GetInstance().isSkillPanelShow)
        {
            yield return 0;
        }
        UIRootScript.UninstallUIPrefab(blockGo);
        NextStep();
    }

    /// <summary>
    /// Polls each frame until the battle-over UI flag is set, then advances.
    /// </summary>
    IEnumerator StartToWaitingForBattleEnd()
    {
        while (!BattleOriginalInfo.GetInstance().isOverUIShow)
        {
            yield return 0;
        }
        NextStep();
    }

    /// <summary>
    /// Advances once a 1015 response has set m_bGetSixman.
    /// </summary>
    IEnumerator StartToWaitingForGetSixMan()
    {
        while (!m_bGetSixman)
        {
            yield return 0;
        }
        NextStep();
    }

    /// <summary>
    /// The response content is ignored; any 1015 response sets the flag.
    /// </summary>
    void OnGetSixMan(LResponse response)
    {
        m_bGetSixman = true;
    }
}
