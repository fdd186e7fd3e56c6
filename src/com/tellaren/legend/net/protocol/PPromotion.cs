/*
 * Wraps one boolean flag as a field-masked protocol message under field id 1. Its setter marks the
 * field, and read, write and both Replace methods act on it only when id 1 is marked.
 */
using System.Collections.Generic;
using g.utils;
using g.net;
namespace com.tellaren.legend.net.protocol
{
public class PPromotion : GProtocolClass
{
    private bool _buyGrowth;
    public PPromotion()
    {
    }

    public Dictionary<int,object> delegateFunctions=new Dictionary<int, object>();
    public bool HasBuyGrowth()
    {
        return isMark(1);
    }

    public bool buyGrowth
    {
        set{
            // Any assignment, false included, marks id 1, so write sends a false value as well.
            _buyGrowth=value;
            mark(1);
        }
        get{
            return _buyGrowth;
        }
    }

    public override void read(GByteBuf buf)
    {
        readStamps(buf);
        if(isMark(1)){
            buyGrowth=buf.ReadBool();
        }
    }

    public override void write(GByteBuf buf)
    {
        writeStamps(buf);
        if(isMark(1)){
            basicWrite(buf,buyGrowth);
        }
    }

    public override int maxFid()
    {
        return 1;
    }

    public override int cid()
    {
        return 34;
    }

    public void copyfrom(PPromotion from)
    {
        GByteBuf b=new GByteBuf();
        from.write(b);
        read(b);
    }
    public override int GetHashCode()
    {
        return base.GetHashCode();
    }

    public void Replace1(PPromotion o)
    {
        if(o==null){
            return;
        }
        if(o.isMark(1)){
            buyGrowth=o.buyGrowth;
        }
    }

    public void Replace2(PPromotion o)
    {
        if(o==null){
            return;
        }
        if(o.isMark(1)){
            buyGrowth=o.buyGrowth;
        }
    }

    /// <summary>
    /// Only checks for null. With a single scalar field there is no entry to remove, so this object
    /// is left unchanged.
    /// </summary>
    public void Remove1(PPromotion o)
    {
        if(o==null){
            return;
        }
    }

}
}
