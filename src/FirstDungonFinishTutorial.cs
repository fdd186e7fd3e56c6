/*
 * Queues one guide dialog built from two strings, LOC_TUTORIAL_CONVERSATION_056 and 057, and its
 * IsTriggerMatch returns false in every case.
 */
using UnityEngine;
using Libra.Unity;

public class FirstDungonFinishTutorial : LegendTutorial
{

    public FirstDungonFinishTutorial()
        : base(TutorialType.FirstDungonFinish, false)
    {
    }

    public override void OnStart()
    {
        base.OnStart();

        this.commandList.Add(new TutorialData.Command(string.Empty,
            TutorialData.Command.CommandType.Dialog, BuildGuideDialogStr("LOC_TUTORIAL_CONVERSATION_056", "LOC_TUTORIAL_CONVERSATION_057")));
    }

    protected override bool IsTriggerMatch()
    {
        return false;
    }	

	
}
