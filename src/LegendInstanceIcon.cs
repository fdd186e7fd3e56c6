/*
 * Icon views that bind instance data into ComInstance cells. The grid variant draws the empty
 * placeholder whenever it is viewed, while the other variant keeps an InstanceData in obj and
 * draws it on view. CreateViewList wraps a list of instances into one view per instance.
 */
using UnityEngine;
using System.Collections.Generic;
using Libra.Unity.UI;

public class LegendInstanceGridIcon : LegendBaseIcon
{
    public override void OnView()
    {
        ComInstance instance = comIcon as ComInstance;
        instance.SetEmpty();
    }
}

public class LegendInstanceIcon : LegendBaseIcon
{
    public LegendInstanceIcon( InstanceData instanceData )
    {
        obj = instanceData;
    }

    public override void OnView()
    {
        ComInstance instance = comIcon as ComInstance;
        instance.SetInstance(obj as InstanceData);
    }

    /// <summary>
    /// Keeps the input order, so view i shows instanceList[i]; an empty list gives an empty view
    /// list.
    /// </summary>
    static public List<IconView> CreateViewList(List<InstanceData> instanceList)
    {
        List<IconView> viewList = new List<IconView>();
        foreach( var item in instanceList )
        {
            viewList.Add(new LegendInstanceIcon(item));
        }
        return viewList;
    }
}
