/*
 * Sweep preparation popup. OnCreate loads its prefab, fills the drop list for levelId and diff,
 * and shows the requested sweep count. It routes the popup's sweep and close buttons to Sweep and
 * Finish, and Sweep forwards the count to onSweep when set.
 */
using UnityEngine;
using Libra.Unity.UI;


/// <summary>
/// 扫荡准备
/// </summary>
public class LogicReadyToSweep : LIBUnityUIObj<MapSweepScript>
{

    public delegate void OnSweep(int i);
    public delegate int OneParamFunc(int levelID);
    public OnSweep onSweep;
    public OneParamFunc OnRefreshSweepUI;



    public int levelId;
    public int diff;
    public int multipleTimes = 1;

    public LogicReadyToSweep(int times,int levelid,int difficulty)
    {
        multipleTimes= times;
        levelId = levelid;
        diff = difficulty;
    }

    protected override void OnCreate()
    {
        base.OnCreate();

        SetPrefab("UI/Map/UIReadyToSweep", string.Empty);
        UIScript.SetDropList(levelId, diff);
        UIScript.SetMultipleTimes(multipleTimes);
        UIScript.onSweep = Sweep;
        UIScript.onCloseBtn = Finish;
    }
    /// <summary>
    /// On regaining focus, OnRefreshSweepUI, when set, supplies a new count for levelId that
    /// replaces the displayed one.
    /// </summary>
    protected override void OnGetFocus()
    {
        base.OnGetFocus();
        if(OnRefreshSweepUI!=null)
        {
           int multiTimes= OnRefreshSweepUI.Invoke(levelId);
            UIScript.SetMultipleTimes(multiTimes);
        }
       
    }
    public void Sweep(int times)
    {
        if (onSweep != null)
        {
            onSweep(times);
        }
    }
}
