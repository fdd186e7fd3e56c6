/*
 * Base scene object that switches the UI canvas to a 1143×728 reference with Expand matching
 * during the fade-in, restores the default scale once loading ends, and starts or closes the
 * rolling message only for subclasses whose IsNeedLaunchRollingMsg returns true.
 */
using Libra;
using Libra.Unity.UI;
using System.Collections;

using UnityEngine;
using UnityEngine.UI;

public class ComLevelObj : LIBUnitySceneObj
{
    public ComLevelObj()
        : base(LegendRoot.GetInstance())
    {
    }

    protected override void OnFadeInFinish()
    {
        base.OnFadeInFinish();

        UIRootScript.SetScreenScale(1143, 728);
        UIRootScript.SetScreenMatchMode(CanvasScaler.ScreenMatchMode.Expand);
    }

    protected override void OnLevelLoadFinish()
    {
        base.OnLevelLoadFinish();

        UIRootScript.SetDefaultScreenScale();
        if (IsNeedLaunchRollingMsg())
        {
            LegendRoot.GetInstance().GetRollingMsg().Launch();
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        if (IsNeedLaunchRollingMsg())
        {
            LegendRoot.GetInstance().GetRollingMsg().Close();
        }
    }

    protected virtual bool IsNeedLaunchRollingMsg()
    {
        return false;
    }

    public void LoadLevelByAssetbundle(string name)
    {
        // The coroutine runs on LegendRoot, and its yield defers LoadLevel by one frame.
        LegendRoot.GetInstance().StartCoroutine(LoadSceneBundle(name));
    }

    IEnumerator LoadSceneBundle(string name)
    {
        yield return 0;
        LoadLevel(name);
    }
}
