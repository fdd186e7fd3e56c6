/*
 * Shows the dungeon-finished view. On create it stores the per-player flag IsShowDungeonOver as
 * the text of true, and the view's close handle finishes it.
 */
using System.Security;
using System.Security.Cryptography;
using g;
using g.txt;
using UnityEngine;
using UnityEngine.UI;
using Libra.Unity;
using Libra.Unity.UI;
using LitJson;
using Libra;
using com.tellaren.legend.net.protocol;
using UnityEngine.Events;
using legend.battle;
using g.utils;
using g.save;

public class LogicDungeonLvOver : LIBUnityUIObj<UIDungeonLvOver>
{

    public LogicDungeonLvOver()
    {
    }

    protected override void OnCreate()
    {
        base.OnCreate();
        SetPrefab("UI/Dungeon/UIDungeonLvOver", string.Empty);
        // true.ToString() gives "True", so the stored value is that text.
        SaveDataByKeyValue.SetStringWithPid("IsShowDungeonOver", true.ToString());
        UIScript.closeHandle = () =>
                                    {
                                        this.Finish();
                                    };
        
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
    }
}
