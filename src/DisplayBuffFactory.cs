/*
 * Maps a buff's type to its display class and forwards each display hook to a newly created
 * instance.
 */
using UnityEngine;
using legend.battle.logic;


/// <summary>
/// Buff显示类工厂
/// </summary>
public class DisplayBuffFactory
{
    Buff m_Buff;
    public DisplayBuffFactory(Buff buff)
    {
        m_Buff = buff;
    }

    /// <summary>
    /// 创建Buff类
    /// </summary>
    public DisplayBuffBase CreatDisplayBuff()
    {
        // Buff types not listed fall back to the base class, whose hooks do nothing.
        DisplayBuffBase dBuff = new DisplayBuffBase();
        switch (m_Buff.buffType)
        {
            case BuffType.LifeLink:
                dBuff = new DisplayBuffLifeLink();
                break;
            case BuffType.AttributeUpByTeamTalent:
                dBuff = new DisplayBuffAttributeUpByTeamTalent();
                break;
            case BuffType.DrainDefenceAndAttackUp:
                dBuff = new DisplayBuffDrainDefenceAndAttackUp();
                break;
            case BuffType.AttackUpAndCriticalHitMoreEnemy:
                dBuff = new DisplayBuffCriticalHitMoreEnemy();
                break;

        }
        dBuff.Creat(m_Buff);
        return dBuff;
    }

    /// <summary>
    /// Each hook call creates a new display object, so no state is kept between calls.
    /// </summary>
    public void DisplayBuffWhenTurnStart()
    {
        CreatDisplayBuff().DisplayBuffWhenTurnStart();
    }
    public void DisplayBuffWhenBeforeAction()
    {
        CreatDisplayBuff().DisplayBuffWhenBeforeAction();
    }
    public void DisplayBuffWhenAfterHit()
    {
        CreatDisplayBuff().DisplayBuffWhenAfterHit();
    }
}
