/*
 * A chat channel address made of a server id, a channel id string and a channel type byte,
 * serialized through GProtocolClass stamps under field ids 1 to 3. Setting a property marks it,
 * and write and read handle only marked fields, in id order. ChatUI fills all three before adding
 * the record to a request.
 */
using g.net;
using g.utils;
namespace com.tellaren.protocol{
    public class PChatChannel : GProtocolClass{
        private int _serverId;
        private string _channelId;
        private byte _channelType;
        public PChatChannel(){
        }
        /// <summary>
        /// Every setter, including the ones read calls, marks its field, so a record that has been
        /// read writes the same fields back.
        /// </summary>
        public int serverId{
            set{
                _serverId = value;
                mark(1);
            }
            get{
                return _serverId;
            }
    }
    public string channelId{
        set{
            _channelId = value;
            mark(2);
        }
        get{
            return _channelId;
        }
    }
    public byte channelType{
        set{
            _channelType = value;
            mark(3);
        }
        get{
            return _channelType;
        }
    }
    public override void read(GByteBuf buf){
        readStamps(buf);
        if(this.isMark(1)){
            int serverId;
            // Width byte 1 reads a byte, 2 a short, and any other value an int.
            byte big_serverId = buf.ReadByte();
            if(big_serverId == 1){
                serverId = buf.ReadByte();
            }else if(big_serverId == 2){
                serverId = buf.ReadShort();
            }else{
                serverId = buf.ReadInt();
            }
            this.serverId = serverId;
        }
        if(this.isMark(2)){
            this.channelId = buf.ReadString();
        }
        if(this.isMark(3)){
            // channelType is a raw byte with no width tag.
            this.channelType = buf.ReadByte();
        }
    }
    public override void write(GByteBuf buf){
        writeStamps(buf);
        if(this.isMark(1)){
            this.basicWrite(buf,this.serverId);
        }
        if(this.isMark(2)){
            this.basicWrite(buf,this.channelId);
        }
        if(this.isMark(3)){
            this.basicWrite(buf,this.channelType);
        }
    }
    public override int maxFid(){
        return 3;
    }
    public override int cid(){
        return 8;
    }
    /// <summary>
    /// Round-trips from through a new buffer; fields unmarked on from are not written.
    /// </summary>
    public void  copyfrom(PChatChannel from){
        GByteBuf buf = new GByteBuf();
        from.write(buf);
        this.read(buf);
    }
    public override int GetHashCode(){
        return base.GetHashCode();
    }
    public void  Replace(PChatChannel o){
        if(o == null)return;
        if(o.isMark(1)){
            this.serverId=(o.serverId);
        }
        if(o.isMark(2)){
            this.channelId=(o.channelId);
        }
        if(o.isMark(3)){
            this.channelType=(o.channelType);
        }
    }
    /// <summary>
    /// Behaves the same as Replace, since no field here is a list.
    /// </summary>
    public void  ReplaceCheckList(PChatChannel o){
        if(o == null)return;
        if(o.isMark(1)){
            this.serverId=(o.serverId);
        }
        if(o.isMark(2)){
            this.channelId=(o.channelId);
        }
        if(o.isMark(3)){
            this.channelType=(o.channelType);
        }
    }
    /// <summary>
    /// 支持数字类型，数组类型禁止相加，数字以外类型的数据将以覆盖方式处理
    /// </summary>
    public void  AddFrom(PChatChannel o){
        if(o == null)return;
        if(o.isMark(1)){
            this.serverId+=(o.serverId);
        }
        if(o.isMark(2)){
            this.channelId=(o.channelId);
        }
        if(o.isMark(3)){
            // Byte addition wraps modulo 256; for example, 200 plus 100 stores 44.
            this.channelType+=(o.channelType);
        }
    }
    }
}
