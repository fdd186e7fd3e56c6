/*
 * A connection record holding a player id plus two strings, serialized through GProtocolClass
 * stamps under field ids 1 to 3 in that order. Properties mark their id when set, and read and
 * write skip any unmarked field, so both methods must keep the same field order. The merge helpers
 * copy marked fields from another instance, and AddFrom sums playerId.
 */
using g.net;
using g.utils;
namespace com.tellaren.protocol{
    public class PChatConnect : GProtocolClass{
        private int _playerId;
        private string _signature;
        private string _chatSrvIp;
        public PChatConnect(){
        }
        public int playerId{
            set{
                _playerId = value;
                mark(1);
            }
            get{
                return _playerId;
            }
    }
    public string signature{
        set{
            _signature = value;
            mark(2);
        }
        get{
            return _signature;
        }
    }
    public string chatSrvIp{
        set{
            _chatSrvIp = value;
            mark(3);
        }
        get{
            return _chatSrvIp;
        }
    }
    public override void read(GByteBuf buf){
        readStamps(buf);
        if(this.isMark(1)){
            int playerId;
            // Example: width byte 1 followed by 0x2A yields 42; 2 reads a short, and anything else
            // reads a full int.
            byte big_playerId = buf.ReadByte();
            if(big_playerId == 1){
                playerId = buf.ReadByte();
            }else if(big_playerId == 2){
                playerId = buf.ReadShort();
            }else{
                playerId = buf.ReadInt();
            }
            this.playerId = playerId;
        }
        if(this.isMark(2)){
            // Strings carry no width byte; their encoding is left to ReadString.
            this.signature = buf.ReadString();
        }
        if(this.isMark(3)){
            this.chatSrvIp = buf.ReadString();
        }
    }
    public override void write(GByteBuf buf){
        writeStamps(buf);
        if(this.isMark(1)){
            this.basicWrite(buf,this.playerId);
        }
        if(this.isMark(2)){
            this.basicWrite(buf,this.signature);
        }
        if(this.isMark(3)){
            this.basicWrite(buf,this.chatSrvIp);
        }
    }
    /// <summary>
    /// The highest field id in use, which here equals the field count.
    /// </summary>
    public override int maxFid(){
        return 3;
    }
    public override int cid(){
        return 6;
    }
    /// <summary>
    /// Round-trips from through a new buffer; only its marked fields transfer.
    /// </summary>
    public void  copyfrom(PChatConnect from){
        GByteBuf buf = new GByteBuf();
        from.write(buf);
        this.read(buf);
    }
    public override int GetHashCode(){
        return base.GetHashCode();
    }
    public void  Replace(PChatConnect o){
        if(o == null)return;
        if(o.isMark(1)){
            this.playerId=(o.playerId);
        }
        if(o.isMark(2)){
            this.signature=(o.signature);
        }
        if(o.isMark(3)){
            this.chatSrvIp=(o.chatSrvIp);
        }
    }
    /// <summary>
    /// No list fields exist, so this matches Replace.
    /// </summary>
    public void  ReplaceCheckList(PChatConnect o){
        if(o == null)return;
        if(o.isMark(1)){
            this.playerId=(o.playerId);
        }
        if(o.isMark(2)){
            this.signature=(o.signature);
        }
        if(o.isMark(3)){
            this.chatSrvIp=(o.chatSrvIp);
        }
    }
    /// <summary>
    /// 支持数字类型，数组类型禁止相加，数字以外类型的数据将以覆盖方式处理
    /// </summary>
    public void  AddFrom(PChatConnect o){
        if(o == null)return;
        if(o.isMark(1)){
            // The int sum wraps on overflow in the default unchecked context.
            this.playerId+=(o.playerId);
        }
        if(o.isMark(2)){
            this.signature=(o.signature);
        }
        if(o.isMark(3)){
            this.chatSrvIp=(o.chatSrvIp);
        }
    }
    }
}
