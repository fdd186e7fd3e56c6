/*
 * Plays a scripted demo battle. OnStart queues a fixed command list, and OnGotoCommand runs the
 * Custom entries in it. Each Custom entry either calls NextStep at once or starts a coroutine on
 * LegendRoot that polls every frame and calls NextStep when its condition holds. The GotoBattle
 * step builds both sides and a preset order list before entering battle, and the later WaitScene
 * and Dialog entries rely on that battle. The FadeOut step fills m_GoFadeOut and the DemoEnd
 * coroutine uninstalls it, so FadeOut is queued before DemoEnd. OnEnd puts the server player back
 * into GameData.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Libra.Unity;
using com.tellaren.legend.net.protocol;
using UnityEngine;
using UnityEngine.SceneManagement;
using com.battle.check;
using Libra.Unity.UI;

public class DemoBattleTutorial : LegendTutorial
{
    public DemoBattleTutorial()
        : base(TutorialType.DemoBattle)
    {

    }

    /// <summary>
    /// Runs the base end logic first, then replaces the Player that GameData held during the demo
    /// with the stored server player.
    /// </summary>
    public override void OnEnd()
    {
        base.OnEnd();

        GameData.GetInstance().Player = TutorialManagerHelper.ServerPlayer;
    }

    /// <summary>
    /// Only fills commandList, in the order the entries run. Each Custom entry carries its
    /// CustomAction as an int, which OnGotoCommand casts back.
    /// </summary>
    public override void OnStart()
    {
        // GotoBattle advances at once, so the WaitScene entry that follows is what holds the list
        // until the battle scene is active.
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.Custom, (int)CustomAction.GotoBattle));
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitScene, "Level_caihong"));
        // The dialogs wait for the battle UI, because this coroutine step only advances once
        // SceneManager3D reports isReadyDialogueTeachDemo.
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.Custom, (int)CustomAction.WaitingForBattleUIReady));
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitTime, 3f));
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.Dialog, BuildDialogStr("character_140", "LOC_TUTORIAL_CHARACTER_003", "LOC_TUTORIAL_CONVERSATION_001")));
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.Dialog, BuildDialogStr("character_142", "LOC_TUTORIAL_CHARACTER_002", "LOC_TUTORIAL_CONVERSATION_002")));
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.Dialog, BuildDialogStr("character_146", "LOC_TUTORIAL_CHARACTER_005", "LOC_TUTORIAL_CONVERSATION_003")));
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.Dialog, BuildDialogStr("character_144", "LOC_TUTORIAL_CHARACTER_004", "LOC_TUTORIAL_CONVERSATION_004")));
        
        // Sets startTeachDemo to true and blocks until SceneManager3D.isOver, so the second group
        // of dialogs plays after the battle.
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.Custom, (int)CustomAction.WaitingForBattleEnd));

        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitTime, 2.5f));
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.Dialog, BuildDialogStr("character_144", "LOC_TUTORIAL_CHARACTER_004", "LOC_TUTORIAL_CONVERSATION_005")));
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.Dialog, BuildDialogStr("character_146", "LOC_TUTORIAL_CHARACTER_005", "LOC_TUTORIAL_CONVERSATION_006")));
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.Dialog, BuildDialogStr("character_140", "LOC_TUTORIAL_CHARACTER_003", "LOC_TUTORIAL_CONVERSATION_007")));
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.Dialog, BuildDialogStr("character_142", "LOC_TUTORIAL_CHARACTER_002", "LOC_TUTORIAL_CONVERSATION_008")));
        
        // The fade prefab stays installed through the 9 second wait that follows. DemoEnd removes
        // it only after the scene has changed.
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.Custom, (int)CustomAction.FadeOut));
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitTime,9f));
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.Custom, (int)CustomAction.DemoEnd));
    }

    /// <summary>
    /// Handle of the installed fade prefab; null until FadeOut runs.
    /// </summary>
    GameObject m_GoFadeOut = null;

    /// <summary>
    /// Base handling runs first for every command. This override acts only on Custom commands and
    /// reads args[0] as a CustomAction.
    /// </summary>
    protected override void OnGotoCommand(TutorialData.Command command)
    {
        base.OnGotoCommand(command);

        if (command.commandType == TutorialData.Command.CommandType.Custom)
        {
            CustomAction action = (CustomAction)command.args[0];
            switch (action)
            {
                case CustomAction.GotoBattle:
                    {
                        // Four player characters get instance ids 1 to 4 with character ids 142,
                        // 140, 146 and 144.
                        List<PCharacter> playerChars = new List<PCharacter>();
                        playerChars.Add(CreateCharacter(1, 142));
                        playerChars.Add(CreateCharacter(2, 140));
                        playerChars.Add(CreateCharacter(3, 146));
                        playerChars.Add(CreateCharacter(4, 144));

                        // Slots hold instance ids, not list order. Slot 0 holds id 3 (character
                        // 146), slot 2 id 1 (142), slot 3 id 4 (144) and slot 5 id 2 (140). Slots
                        // 1 and 4 stay 0, and id 1 leads.
                        PBattleFormation playFormation = new PBattleFormation();
                        playFormation.member0 = playerChars[2].id;
                        playFormation.member1 = 0;
                        playFormation.member2 = playerChars[0].id;
                        playFormation.member3 = playerChars[3].id;
                        playFormation.member4 = 0;
                        playFormation.member5 = playerChars[1].id;
                        playFormation.leader = playerChars[0].id;

                        // The enemy side is one character, instance id 6 with character id 5006,
                        // placed in slot 4 and made leader.
                        List<PCharacter> playerMonsterChars = new List<PCharacter>();
                        playerMonsterChars.Add(CreateCharacter(6, 5006));
                        PBattleFormation monsterFormation = new PBattleFormation();
                        monsterFormation.member0 = 0;
                        monsterFormation.member1 = 0;
                        monsterFormation.member2 = 0;
                        monsterFormation.member3 = 0;
                        monsterFormation.member4 = playerMonsterChars[0].id;
                        monsterFormation.member5 = 0;
                        monsterFormation.leader = playerMonsterChars[0].id;

                        //短暂更改战斗内容
                        BattleOriginalInfo.GetInstance().OrderPackerTeachDemoInit();

                        // Skipping 1 and 4 leaves i = 0, 2, 3, 5, the same indexes as the filled
                        // player slots. So one order is added per placed character, each with
                        // skill 3 and ClickedCharID 10, after OrderPackerTeachDemoInit has run.
                        for (int i = 0; i < 6; i++)
                        {
                            if(i == 1 || i == 4)
                            {
                                continue;
                            }
                            POrderNum addOrder = new POrderNum();
                            addOrder.charID = i;
                            addOrder.skillID = 3;
                            addOrder.ClickedCharID = 10;
                            BattleOriginalInfo.GetInstance().AddOneOrder(addOrder);
                        }

                        // The enemy order uses charID 10, the value the player orders use as
                        // ClickedCharID, with skill 3 and ClickedCharID 0.
                        POrderNum addMonsterOrder = new POrderNum();
                        addMonsterOrder.charID = 10;
                        addMonsterOrder.skillID = 3;
                        addMonsterOrder.ClickedCharID = 0;
                        BattleOriginalInfo.GetInstance().AddOneOrder(addMonsterOrder);

                        // startTeachDemo is false when the battle is entered and is set to true
                        // only by the WaitingForBattleEnd step.
                        SceneManager3D.GetInstance().startTeachDemo = false;
                        GoBattleHelper.GoMainBattleDirectly(playFormation, playerChars, monsterFormation, playerMonsterChars);

                        NextStep();
                    }
                    break;
                case CustomAction.WaitingForBattleEnd:
                    SceneManager3D.GetInstance().startTeachDemo = true;
                    LegendRoot.GetInstance().StartCoroutine(StartToWaitingForBattleEnd());
                    break;
                case CustomAction.DemoEnd:
                    LegendRoot.GetInstance().StartCoroutine(StartToEndDemo());
                    break;
                case CustomAction.WaitingForBattleUIReady:
                    LegendRoot.GetInstance().StartCoroutine(StartToWaitingForBattleUIReady());
                    break;
                case CustomAction.FadeOut:
                    // The returned object is kept so StartToEndDemo can uninstall it after the
                    // scene switch.
                    m_GoFadeOut = UIRootScript.InstallUIPrefab("UI/Tutorial/DemoFadeout");
                    NextStep();
                    break;
            }
        }
    }

    /// <summary>
    /// Builds a protocol character with the given instance and character ids at level 70, plus 4,
    /// and level 1 in all four skills. No other fields are set.
    /// </summary>
    private PCharacter CreateCharacter(int id,int characterId)
    {
        PCharacter pc = new PCharacter();
        pc.id = id;
        pc.characterId = characterId;
        pc.lv = 70;
        pc.plus = 4;
        pc.skill1Lv = 1;
        pc.skill2Lv = 1;
        pc.skill3Lv = 1;
        pc.skill4Lv = 1;
        return pc;
    }

    /// <summary>
    /// Values travel as ints in command args, so the cast in OnGotoCommand maps back to the same
    /// member that OnStart cast.
    /// </summary>
    enum CustomAction
    {
        GotoBattle,
        WaitingForBattleEnd,
        WaitingForBattleUIReady,
        DemoEnd,
        FadeOut
    }

    /// <summary>
    /// Polls once per frame until the battle reports isOver, then advances. If isOver never becomes
    /// true, the tutorial stays on this step.
    /// </summary>
    IEnumerator StartToWaitingForBattleEnd()
    {
        while (!SceneManager3D.GetInstance().isOver)
        {
            yield return 0;
        }
        NextStep();
    }

    //等待战斗UI加载完毕
    IEnumerator StartToWaitingForBattleUIReady()
    {
        while (!SceneManager3D.GetInstance().isReadyDialogueTeachDemo)
        {
            yield return 0;
        }
        NextStep();
    }

    /// <summary>
    /// Starts the switch to character selection, then waits until the active scene is no longer
    /// Level_caihong. Only then does it remove the fade prefab and advance, so the fade stays up
    /// until the battle scene is gone.
    /// </summary>
    IEnumerator StartToEndDemo()
    {
        LegendRoot.GetInstance().GotoSelectMainCharacter();
        while(SceneManager.GetActiveScene().name.Equals("Level_caihong"))
        {
            yield return 0;
        }
        UIRootScript.UninstallUIPrefab(m_GoFadeOut);
        NextStep();
    }

    /// <summary>
    /// Always true, so this check never holds the tutorial back.
    /// </summary>
    protected override bool IsTriggerMatch()
    {
        return true;
    }
}
