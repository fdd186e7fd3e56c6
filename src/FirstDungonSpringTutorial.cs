/*
 * Queues one guide dialog built from LOC_TUTORIAL_CONVERSATION_055, and its IsTriggerMatch returns
 * false in every case.
 */
using UnityEngine;
using Libra.Unity;

public class FirstDungonSpringTutorial : LegendTutorial
{


    public FirstDungonSpringTutorial()
        : base(TutorialType.FirstDungonSpring, false)
    {
    }

    public override void OnStart()
    {
        base.OnStart();

        this.commandList.Add(new TutorialData.Command(string.Empty,
            TutorialData.Command.CommandType.Dialog, BuildGuideDialogStr("LOC_TUTORIAL_CONVERSATION_055")));
    }

    protected override bool IsTriggerMatch()
    {
        return false;
    }	

	
}
