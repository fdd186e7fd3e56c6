/*
 * Layout group subclass whose refresh-finish hook only calls the base implementation.
 */
using Libra.Unity.UI;
using UnityEngine.UI;

/// <summary>
/// 创建布局
/// </summary>
public class LegendBaseIconLayoutGroup : ComIconLayoutGroup
{
    public LegendBaseIconLayoutGroup()
    {

    }

    protected override void OnRefreshIconFinish()
    {
        base.OnRefreshIconFinish();
    }
}
