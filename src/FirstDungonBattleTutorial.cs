/*
 * Queues one guide dialog built from LOC_TUTORIAL_CONVERSATION_053, and its IsTriggerMatch returns
 * false in every case.
 */
using UnityEngine;
using Libra.Unity;

public class FirstDungonBattleTutorial : LegendTutorial
{


    public FirstDungonBattleTutorial()
        : base(TutorialType.FirstDungonBattle, false)
    {
    }

    public override void OnStart()
    {
        base.OnStart();

        this.commandList.Add(new TutorialData.Command(string.Empty,
            TutorialData.Command.CommandType.Dialog, BuildGuideDialogStr("LOC_TUTORIAL_CONVERSATION_053")));
    }

    protected override bool IsTriggerMatch()
    {
        return false;
    }	

	
}
