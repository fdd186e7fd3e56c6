/*
 * Shows one guide dialog built from three localization keys. IsTriggerMatch always returns false,
 * so this trigger check never starts it.
 */
using Libra.Unity;
using com.tellaren.legend.net.protocol;
using UnityEngine;
using UnityEngine.SceneManagement;

public class EnterDungonTutorial : LegendTutorial
{
    public EnterDungonTutorial()
        : base(TutorialType.EnterDungon)
    {
        
    }

    public override void OnStart()
    {
        base.OnStart();
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.Dialog, BuildGuideDialogStr("LOC_TUTORIAL_CONVERSATION_050", "LOC_TUTORIAL_CONVERSATION_051", "LOC_TUTORIAL_CONVERSATION_052")));
    }

    protected override bool IsTriggerMatch()
    {
        return false;
    }
}
