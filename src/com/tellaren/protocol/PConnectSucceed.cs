/*
 * A connection-result record holding a public key string, a reconnect flag and a last upload
 * serial, serialized through GProtocolClass stamps under ids 1 to 3. Setters mark their ids, and
 * read and write handle only marked ids in ascending order. The three merge helpers copy marked
 * values from another instance.
 */
using g.utils;
using g.net;
namespace com.tellaren.protocol{
    public class PConnectSucceed : GProtocolClass{
        private string _publicKey;
        private bool _reconnected;
        private int _lastUploadSerial;
        public PConnectSucceed(){
        }
        public string publicKey{
            set{
                _publicKey = value;
                mark(1);
            }
            get{
                return _publicKey;
            }
    }
    public bool reconnected{
        set{
            _reconnected = value;
            mark(2);
        }
        get{
            return _reconnected;
        }
    }
    public int lastUploadSerial{
        set{
            _lastUploadSerial = value;
            mark(3);
        }
        get{
            return _lastUploadSerial;
        }
    }
    public override void read(GByteBuf buf){
        readStamps(buf);
        if(this.isMark(1)){
            this.publicKey = buf.ReadString();
        }
        if(this.isMark(2)){
            // The flag is read with ReadBool and carries no width byte.
            this.reconnected = buf.ReadBool();
        }
        if(this.isMark(3)){
            int lastUploadSerial;
            // The serial uses the int width scheme (1 byte, 2 short, otherwise int); for example,
            // tag 1 followed by 7 gives 7.
            byte big_lastUploadSerial = buf.ReadByte();
            if(big_lastUploadSerial == 1){
                lastUploadSerial = buf.ReadByte();
            }else if(big_lastUploadSerial == 2){
                lastUploadSerial = buf.ReadShort();
            }else{
                lastUploadSerial = buf.ReadInt();
            }
            this.lastUploadSerial = lastUploadSerial;
        }
    }
    public override void write(GByteBuf buf){
        writeStamps(buf);
        if(this.isMark(1)){
            this.basicWrite(buf,this.publicKey);
        }
        if(this.isMark(2)){
            this.basicWrite(buf,this.reconnected);
        }
        if(this.isMark(3)){
            this.basicWrite(buf,this.lastUploadSerial);
        }
    }
    /// <summary>
    /// The highest field id, equal here to the field count of three.
    /// </summary>
    public override int maxFid(){
        return 3;
    }
    public override int cid(){
        return 1;
    }
    /// <summary>
    /// Serializes from into a new buffer and reads it back, so only from's marked fields are
    /// written and then read here.
    /// </summary>
    public void  copyfrom(PConnectSucceed from){
        GByteBuf buf = new GByteBuf();
        from.write(buf);
        this.read(buf);
    }
    public override int GetHashCode(){
        return base.GetHashCode();
    }
    /// <summary>
    /// Fields that o has not marked keep their current values.
    /// </summary>
    public void  Replace(PConnectSucceed o){
        if(o == null)return;
        if(o.isMark(1)){
            this.publicKey=(o.publicKey);
        }
        if(o.isMark(2)){
            this.reconnected=(o.reconnected);
        }
        if(o.isMark(3)){
            this.lastUploadSerial=(o.lastUploadSerial);
        }
    }
    /// <summary>
    /// No list fields exist, so this matches Replace exactly.
    /// </summary>
    public void  ReplaceCheckList(PConnectSucceed o){
        if(o == null)return;
        if(o.isMark(1)){
            this.publicKey=(o.publicKey);
        }
        if(o.isMark(2)){
            this.reconnected=(o.reconnected);
        }
        if(o.isMark(3)){
            this.lastUploadSerial=(o.lastUploadSerial);
        }
    }
    /// <summary>
    /// 支持数字类型，数组类型禁止相加，数字以外类型的数据将以覆盖方式处理
    /// </summary>
    public void  AddFrom(PConnectSucceed o){
        if(o == null)return;
        if(o.isMark(1)){
            this.publicKey=(o.publicKey);
        }
        if(o.isMark(2)){
            this.reconnected=(o.reconnected);
        }
        if(o.isMark(3)){
            // Only the serial is summed; for example, 10 plus a marked 5 gives 15.
            this.lastUploadSerial+=(o.lastUploadSerial);
        }
    }
    }
}
