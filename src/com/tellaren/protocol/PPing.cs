/*
 * A ping record of client and server timestamps, held as longs under field ids 1 and 2 and
 * serialized through GProtocolClass stamps. Setters mark their ids, and read and write process
 * only marked fields, client time first, so a ping carrying only one timestamp writes only that
 * one.
 */
using g.utils;
using g.net;
namespace com.tellaren.protocol{
    public class PPing : GProtocolClass{
        private long _clientTime;
        private long _serverTime;
        public PPing(){
        }
        public long clientTime{
            set{
                _clientTime = value;
                mark(1);
            }
            get{
                return _clientTime;
            }
    }
    public long serverTime{
        set{
            _serverTime = value;
            mark(2);
        }
        get{
            return _serverTime;
        }
    }
    public override void read(GByteBuf buf){
        readStamps(buf);
        if(this.isMark(1)){
            long clientTime;
            // Width tag 1 reads a byte, 2 a short, 3 an int, and any other value a full long.
            byte big_clientTime = buf.ReadByte();
            if(big_clientTime == 1){
                clientTime = (int)(buf.ReadByte());
            }else if(big_clientTime == 2){
                clientTime = buf.ReadShort();
            }else if(big_clientTime == 3){
                clientTime = buf.ReadInt();
            }else{
                clientTime = buf.ReadLong();
            }
            this.clientTime = clientTime;
        }
        if(this.isMark(2)){
            long serverTime;
            // serverTime is decoded with the same tag scheme, right after clientTime.
            byte big_serverTime = buf.ReadByte();
            if(big_serverTime == 1){
                serverTime = (int)(buf.ReadByte());
            }else if(big_serverTime == 2){
                serverTime = buf.ReadShort();
            }else if(big_serverTime == 3){
                serverTime = buf.ReadInt();
            }else{
                serverTime = buf.ReadLong();
            }
            this.serverTime = serverTime;
        }
    }
    public override void write(GByteBuf buf){
        writeStamps(buf);
        if(this.isMark(1)){
            this.basicWrite(buf,this.clientTime);
        }
        if(this.isMark(2)){
            this.basicWrite(buf,this.serverTime);
        }
    }
    public override int maxFid(){
        return 2;
    }
    public override int cid(){
        return 4;
    }
    /// <summary>
    /// Only the marked timestamps are written to the new buffer and read back here.
    /// </summary>
    public void  copyfrom(PPing from){
        GByteBuf buf = new GByteBuf();
        from.write(buf);
        this.read(buf);
    }
    public override int GetHashCode(){
        return base.GetHashCode();
    }
    /// <summary>
    /// Copies only the timestamps that o has marked; the others keep their values.
    /// </summary>
    public void  Replace(PPing o){
        if(o == null)return;
        if(o.isMark(1)){
            this.clientTime=(o.clientTime);
        }
        if(o.isMark(2)){
            this.serverTime=(o.serverTime);
        }
    }
    /// <summary>
    /// Identical to Replace, since neither field is a list.
    /// </summary>
    public void  ReplaceCheckList(PPing o){
        if(o == null)return;
        if(o.isMark(1)){
            this.clientTime=(o.clientTime);
        }
        if(o.isMark(2)){
            this.serverTime=(o.serverTime);
        }
    }
    /// <summary>
    /// 支持数字类型，数组类型禁止相加，数字以外类型的数据将以覆盖方式处理
    /// </summary>
    public void  AddFrom(PPing o){
        if(o == null)return;
        if(o.isMark(1)){
            // Both timestamps add as longs; for example, 1000 plus 250 gives 1250.
            this.clientTime+=(o.clientTime);
        }
        if(o.isMark(2)){
            this.serverTime+=(o.serverTime);
        }
    }
    }
}
