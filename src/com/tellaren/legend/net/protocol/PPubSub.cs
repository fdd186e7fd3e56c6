/*
 * Carries a single integer type as a field-masked protocol message, with field id 1 marked only
 * while the value is nonzero.
 */
using g.utils;
using g.net;
namespace com.tellaren.legend.net.protocol
{
internal class PPubSub : GProtocolClass
{
    private int _type;
    public PPubSub()
    {
    }

    public int type
    {
        set{
            // A 0 is not stored in _type; the setter calls resetmark(1) instead.
            if(value!=0){
                _type=value;
                mark(1);
            }else{
                resetmark(1);
            }
        }
        get{
            return _type;
        }
    }

    public override void read(GByteBuf buf)
    {
        readStamps(buf);
        if(isMark(1)){
            int val1=0;
            // A width byte selects the encoding: 1 reads a byte, 2 reads a short and any other
            // value reads an int. For example, width 2 followed by a short of 300 yields 300.
            byte size=buf.ReadByte();
            if (size == 1) {
                val1 = (int)buf.ReadByte();
            } else if (size == 2) {
                val1 = (int)buf.ReadShort();
            } else {
                val1 = (int)buf.ReadInt();
            }
            type=val1;
        }
    }

    public override void write(GByteBuf buf)
    {
        writeStamps(buf);
        if(isMark(1)){
            basicWrite(buf,type);
        }
    }

    public override int maxFid()
    {
        return 1;
    }

    public override int cid()
    {
        return 9;
    }

    public override int GetHashCode()
    {
        return base.GetHashCode();
    }

    public void Replace(PPubSub o)
    {
        if(o==null){
            return;
        }
        if(o.isMark(1)){
            type=o.type;
        }
    }

    public void ReplaceCheckList(PPubSub o)
    {
        if(o==null){
            return;
        }
        if(o.isMark(1)){
            type=o.type;
        }
    }

    public void AddFrom(PPubSub o)
    {
        if(o==null){
            return;
        }
        if(o.isMark(1)){
            // The sum goes through the setter, so 3 plus 4 stores 7 and marks id 1.
            type+=o.type;
        }
    }

}
}
