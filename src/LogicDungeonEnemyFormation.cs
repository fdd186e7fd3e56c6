/*
 * Shows a dungeon's enemy formation in a view that closes itself. On create it loads the prefab,
 * routes both the exit and the OK actions to Finish, and asks the view to draw the formation.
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
using g.save;
using g.utils;
// 地下城敌方阵容logic
public class LogicDungeonEnemyFormation : LIBUnityUIObj<UIDungeonEnemyFormation>
{

    //========= 一些托管代码 ★-begin-★ =========



    public delegate void RefeshMoney();
    public RefeshMoney onRefeshMoney;

    //========= 一些托管代码 ★-end-★ =========


    public LogicDungeonEnemyFormation()
    {
        
    }

    protected override void OnCreate()
    {
        base.OnCreate();
        SetPrefab("UI/Dungeon/UIDungeonEnemyFormation", string.Empty);
        UIScript.onExitUI = OnExitUI;
        // OK does the same as exit: both just finish the view.
        UIScript.onOKUI = OnExitUI;

        UIScript.ShowFormation();
    }



    protected override void OnDestroy()
    {
        base.OnDestroy();
    }

    private void OnExitUI()
    {
        Finish();
    }
   
}
