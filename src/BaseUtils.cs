using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Small UI helpers.
/// </summary>
public class BaseUtils
{
    /// <summary>
    /// Marks every graphic under the object dirty so it is rebuilt, e.g. after a Dropdown's
    /// options changed.
    /// </summary>
    public static void RefreshAnUIImage(GameObject go)
    {
        foreach (Graphic graphic in go.GetComponentsInChildren<Graphic>(true))
        {
            graphic.SetAllDirty();
        }
    }
}
