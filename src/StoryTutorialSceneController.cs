/*
 * A level object that, when created, loads the level asset bundle named in its constructor; the
 * load-finish hook only calls the base.
 */
using UnityEngine;
using Libra.Unity;
using Libra.Unity.UI;

public class StoryTutorialSceneController : ComLevelObj
{
    private string m_Name;

    public StoryTutorialSceneController(string name)
    {
        m_Name = name;
    }

    protected override void OnCreate()
    {
        base.OnCreate();
        LoadLevelByAssetbundle(m_Name);
    }

    protected override void OnLevelLoadFinish()
    {
        base.OnLevelLoadFinish();
    }
}
