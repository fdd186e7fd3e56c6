/*
 * A login record holding a player id, a signature, a response mark and a server address under
 * field ids 1, 2, 4 and 5; id 3 has no field. Setters mark their ids, and read and write process
 * only marked ids in ascending order, so the two methods must list fields in the same order.
 * ChatUI sets only playerId, so the login request it builds carries just that field. The merge
 * helpers copy or add marked fields from another instance.
 */
using g.net;
using g.utils;
namespace com.tellaren.protocol{
    public class PLogin : GProtocolClass{
        private long _playerId;
        private string _signature;
        private long _respmark;
        private string _serverAddr;
        public PLogin(){
        }
        public long playerId{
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
    public long respmark{
        set{
            _respmark = value;
            mark(4);
        }
        get{
            return _respmark;
        }
    }
    public string serverAddr{
        set{
            _serverAddr = value;
            mark(5);
        }
        get{
            return _serverAddr;
        }
    }
    public override void read(GByteBuf buf){
        readStamps(buf);
        if(this.isMark(1)){
            long playerId;
            // Width tag 1 reads a byte, 2 a short, 3 an int, and any other value a long, all
            // widened to long.
            byte big_playerId = buf.ReadByte();
            if(big_playerId == 1){
                playerId = (int)(buf.ReadByte());
            }else if(big_playerId == 2){
                playerId = buf.ReadShort();
            }else if(big_playerId == 3){
                playerId = buf.ReadInt();
            }else{
                playerId = buf.ReadLong();
            }
            this.playerId = playerId;
        }
        if(this.isMark(2)){
            // The signature string has no width byte.
            this.signature = buf.ReadString();
        }
        if(this.isMark(4)){
            long respmark;
            // respmark uses the same four-way width tag; for example, tag 2 reads a short such as
            // -1 and sign-extends it to -1 as a long.
            byte big_respmark = buf.ReadByte();
            if(big_respmark == 1){
                respmark = (int)(buf.ReadByte());
            }else if(big_respmark == 2){
                respmark = buf.ReadShort();
            }else if(big_respmark == 3){
                respmark = buf.ReadInt();
            }else{
                respmark = buf.ReadLong();
            }
            this.respmark = respmark;
        }
        if(this.isMark(5)){
            this.serverAddr = buf.ReadString();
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
        if(this.isMark(4)){
            this.basicWrite(buf,this.respmark);
        }
        if(this.isMark(5)){
            this.basicWrite(buf,this.serverAddr);
        }
    }
    /// <summary>
    /// Returns the highest id, 5, although only four fields exist.
    /// </summary>
    public override int maxFid(){
        return 5;
    }
    public override int cid(){
        return 3;
    }
    /// <summary>
    /// Round-trips from through a new buffer, carrying only its marked fields.
    /// </summary>
    public void  copyfrom(PLogin from){
        GByteBuf buf = new GByteBuf();
        from.write(buf);
        this.read(buf);
    }
    public override int GetHashCode(){
        return base.GetHashCode();
    }
    /// <summary>
    /// Fields that o leaves unmarked keep their current values here.
    /// </summary>
    public void  Replace(PLogin o){
        if(o == null)return;
        if(o.isMark(1)){
            this.playerId=(o.playerId);
        }
        if(o.isMark(2)){
            this.signature=(o.signature);
        }
        if(o.isMark(4)){
            this.respmark=(o.respmark);
        }
        if(o.isMark(5)){
            this.serverAddr=(o.serverAddr);
        }
    }
    /// <summary>
    /// Same as Replace, since no field here is a list.
    /// </summary>
    public void  ReplaceCheckList(PLogin o){
        if(o == null)return;
        if(o.isMark(1)){
            this.playerId=(o.playerId);
        }
        if(o.isMark(2)){
            this.signature=(o.signature);
        }
        if(o.isMark(4)){
            this.respmark=(o.respmark);
        }
        if(o.isMark(5)){
            this.serverAddr=(o.serverAddr);
        }
    }
    /// <summary>
    /// 支持数字类型，数组类型禁止相加，数字以外类型的数据将以覆盖方式处理
    /// </summary>
    public void  AddFrom(PLogin o){
        if(o == null)return;
        if(o.isMark(1)){
            // Both long fields add; for example, respmark 4 plus a marked 6 gives 10.
            this.playerId+=(o.playerId);
        }
        if(o.isMark(2)){
            this.signature=(o.signature);
        }
        if(o.isMark(4)){
            this.respmark+=(o.respmark);
        }
        if(o.isMark(5)){
            this.serverAddr=(o.serverAddr);
        }
    }
    }
}
