/*
 * Base class for buff visuals. A subclass overrides only the hooks it needs: turn start, before
 * action or after hit. Creat must supply the buff first. Actors are looked up by PosID in the
 * scene manager's actorList. Subclasses set and clear the scene manager's isWaitForDisplayBuff
 * flag to hold the scene while a display plays.
 */
using System.Collections.Generic;
using legend.battle.logic;
using UnityEngine;


/// <summary>
/// Buff显示基类
/// </summary>
public class DisplayBuffBase
{
    protected Buff mBuff;
    public DisplayBuffBase()
    {

    }

    protected List<Actor3D> mActorList { get { return mSceneManager.actorList; } }
    protected SceneManager3D mSceneManager { get { return SceneManager3D.GetInstance();} }
    /// <summary>
    /// Depends on Creat having been called. It throws if the receiver's PosID is outside actorList.
    /// </summary>
    protected Actor3D mReceiverActor { get { return mActorList[mBuff.buffReceiver.PosID]; } }
    public void Creat(Buff buff)
    {
        mBuff = buff;
    }
    /// <summary>
    /// Must be paired with FinishDisplay, or the flag stays set.
    /// </summary>
    protected void SetWaitingDisplay()
    {
        mSceneManager.isWaitForDisplayBuff = true;
    }
    protected void FinishDisplay()
    {
        mSceneManager.isWaitForDisplayBuff = false; 
    }

    /// <summary>
    /// 回合开始时显示
    /// </summary>
    public virtual void DisplayBuffWhenTurnStart()
    {
    }

    /// <summary>
    /// 出手时显示
    /// </summary>
    public virtual void DisplayBuffWhenBeforeAction()
    {
    }

    /// <summary>
    /// 受击后显示
    /// </summary>
    public virtual void DisplayBuffWhenAfterHit()
    {
    }
}
