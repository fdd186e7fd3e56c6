/*
 * Loads the forge level from an asset bundle and activates LogicSmithy only when loading finishes,
 * so the forge UI starts after the level exists.
 */
using UnityEngine;

namespace com.tellaren.legend
{
    public class LogicSmithyScene : ComLevelObj
    {
        protected override void OnCreate()
        {
            base.OnCreate();
            LoadLevelByAssetbundle("Level_duanzaotai");
        }

        protected override void OnLevelLoadFinish()
        {
            base.OnLevelLoadFinish();
            LegendRoot.GetInstance().ActiveObj(new LogicSmithy());
        }
    }
}
