/*
 * Loads the Level_zhaohuan2_new level from its asset bundle. When loading finishes, it opens the
 * gacha screen unless GameData reports a first enter, and it plays the draw-card music in either
 * case.
 */
using Libra.Unity;
using UnityEngine;
using Libra.Unity.UI;
using Libra.Series;

public class LogicGachaScene : ComLevelObj 
{
    protected override void OnCreate()
	{
        base.OnCreate();

        LoadLevelByAssetbundle("Level_zhaohuan2_new");
	}

    protected override void OnLevelLoadFinish()
    {
        base.OnLevelLoadFinish();

        if (!GameData.GetInstance().isFirstEnter)
        {
            LegendRoot.GetInstance().ActiveObj(new LogicGacha());            
        }

        AudioManager.GetInstance().PlayMusic("Audio/BGM/DrawCard");
    }
}
