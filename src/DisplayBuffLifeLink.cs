/// <summary>
/// 生命连接
/// </summary>
public class DisplayBuffLifeLink : DisplayBuffBase
{
    public DisplayBuffLifeLink()
    {

    }

    /// <summary>
    /// At turn start, links the receiver to the actor in the buff's skill-target slot.
    /// </summary>
    public override void DisplayBuffWhenTurnStart()
    {
        mReceiverActor.CreatLifeConnection(mActorList[mBuff.skillTarget.PosID]);
    }
     
}
