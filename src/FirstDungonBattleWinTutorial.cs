/*
 * Waits 2 seconds, then shows one guide dialog built from LOC_TUTORIAL_CONVERSATION_054. Its
 * IsTriggerMatch returns false in every case.
 */
using UnityEngine;
using Libra.Unity;

public class FirstDungonBattleWinTutorial : LegendTutorial
{


    public FirstDungonBattleWinTutorial()
        : base(TutorialType.FirstDungonBattleWin, false)
    {
    }

    public override void OnStart()
    {
        base.OnStart();
        this.commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitTime, 2f));

        this.commandList.Add(new TutorialData.Command(string.Empty,
            TutorialData.Command.CommandType.Dialog, BuildGuideDialogStr("LOC_TUTORIAL_CONVERSATION_054")));
    }

    protected override bool IsTriggerMatch()
    {
        return false;
    }	

	
}
