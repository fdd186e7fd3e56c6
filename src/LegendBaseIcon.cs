/*
 * Common base class for this game's icon views, adding nothing to BaseIconView.
 */
using Libra.Unity.UI;
using UnityEngine.UI;

public class LegendBaseIcon : BaseIconView
{
    public LegendBaseIcon()
    {

    }
}
