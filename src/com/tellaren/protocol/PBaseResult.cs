/*
 * A single-int result record serialized through GProtocolClass stamps. The field is read and
 * written only when its id 1 is marked, and the merge helpers copy or add it only under the same
 * condition.
 */
using g.utils;
using g.net;
namespace com.tellaren.protocol{
    public class PBaseResult : GProtocolClass{
        private int _result;
        public PBaseResult(){
        }
        public int result{
            set{
                _result = value;
                mark(1);
            }
            get{
                return _result;
            }
    }
    public override void read(GByteBuf buf){
        readStamps(buf);
        if(this.isMark(1)){
            int result;
            // Width byte 1 reads a byte, 2 a short, and any other value an int; for example, 2
            // followed by two bytes yields that short widened to int.
            byte big_result = buf.ReadByte();
            if(big_result == 1){
                result = buf.ReadByte();
            }else if(big_result == 2){
                result = buf.ReadShort();
            }else{
                result = buf.ReadInt();
            }
            this.result = result;
        }
    }
    public override void write(GByteBuf buf){
        writeStamps(buf);
        if(this.isMark(1)){
            this.basicWrite(buf,this.result);
        }
    }
    public override int maxFid(){
        return 1;
    }
    public override int cid(){
        return 2;
    }
    /// <summary>
    /// Only a marked result survives the round trip.
    /// </summary>
    public void  copyfrom(PBaseResult from){
        GByteBuf buf = new GByteBuf();
        from.write(buf);
        this.read(buf);
    }
    public override int GetHashCode(){
        return base.GetHashCode();
    }
    public void  Replace(PBaseResult o){
        if(o == null)return;
        if(o.isMark(1)){
            this.result=(o.result);
        }
    }
    public void  ReplaceCheckList(PBaseResult o){
        if(o == null)return;
        if(o.isMark(1)){
            this.result=(o.result);
        }
    }
    /// <summary>
    /// 支持数字类型，数组类型禁止相加，数字以外类型的数据将以覆盖方式处理
    /// </summary>
    public void  AddFrom(PBaseResult o){
        if(o == null)return;
        if(o.isMark(1)){
            // Sums in int arithmetic, which wraps on overflow in the default unchecked context.
            this.result+=(o.result);
        }
    }
    }
}
