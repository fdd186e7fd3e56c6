/*
 * A chat message record: a long chat id plus sender, receiver, content and extra-parameter byte
 * arrays, stored under field ids 1, 3, 5, 6 and 7. Setters mark their id, and write and read
 * process only marked ids in ascending order; no field is read or written for ids 2 and 4. ChatUI
 * packs sender and receiver as one int each and content as UTF-8 text. PActorContent.read takes a
 * leading int of 0 as a null slot rather than a message.
 */
using g.net;
using g.utils;
namespace com.tellaren.protocol{
    public class PChatMessage : GProtocolClass{
        private long _chatId;
        private byte[] _sender;
        private byte[] _receiver;
        private byte[] _content;
        private byte[] _extParams;
        public PChatMessage(){
        }
        public long chatId{
            set{
                _chatId = value;
                mark(1);
            }
            get{
                return _chatId;
            }
    }
    public byte[] sender{
        set{
            _sender = value;
            mark(3);
        }
        get{
            return _sender;
        }
    }
    public byte[] receiver{
        set{
            _receiver = value;
            mark(5);
        }
        get{
            return _receiver;
        }
    }
    public byte[] content{
        set{
            _content = value;
            mark(6);
        }
        get{
            return _content;
        }
    }
    public byte[] extParams{
        set{
            _extParams = value;
            mark(7);
        }
        get{
            return _extParams;
        }
    }
    public override void read(GByteBuf buf){
        readStamps(buf);
        if(this.isMark(1)){
            long chatId;
            // Width byte 1 reads a byte, 2 a short, 3 an int, and anything else a long; for
            // example, 3 followed by four bytes gives that int widened to long.
            byte big_chatId = buf.ReadByte();
            if(big_chatId == 1){
                chatId = (int)(buf.ReadByte());
            }else if(big_chatId == 2){
                chatId = buf.ReadShort();
            }else if(big_chatId == 3){
                chatId = buf.ReadInt();
            }else{
                chatId = buf.ReadLong();
            }
            this.chatId = chatId;
        }
        if(this.isMark(3)){
            // Each array is prefixed by a signed short length, so one array read here holds at
            // most 32767 bytes.
            short sender_size = buf.ReadShort();
            sender=buf.ReadBytes(sender_size);
        }
        if(this.isMark(5)){
            short receiver_size = buf.ReadShort();
            receiver=buf.ReadBytes(receiver_size);
        }
        if(this.isMark(6)){
            short content_size = buf.ReadShort();
            content=buf.ReadBytes(content_size);
        }
        // extParams is read last, matching its place in write.
        if(this.isMark(7)){
            short extParams_size = buf.ReadShort();
            extParams=buf.ReadBytes(extParams_size);
        }
    }
    public override void write(GByteBuf buf){
        writeStamps(buf);
        if(this.isMark(1)){
            this.basicWrite(buf,this.chatId);
        }
        if(this.isMark(3)){
            this.basicWrite(buf,this.sender);
        }
        if(this.isMark(5)){
            this.basicWrite(buf,this.receiver);
        }
        if(this.isMark(6)){
            this.basicWrite(buf,this.content);
        }
        if(this.isMark(7)){
            this.basicWrite(buf,this.extParams);
        }
    }
    /// <summary>
    /// Returns the highest id, 7, not the field count of five.
    /// </summary>
    public override int maxFid(){
        return 7;
    }
    public override int cid(){
        return 7;
    }
    public void  copyfrom(PChatMessage from){
        GByteBuf buf = new GByteBuf();
        from.write(buf);
        this.read(buf);
    }
    public override int GetHashCode(){
        return base.GetHashCode();
    }
    /// <summary>
    /// Arrays are assigned by reference, so both messages share the same byte arrays afterwards.
    /// </summary>
    public void  Replace(PChatMessage o){
        if(o == null)return;
        if(o.isMark(1)){
            this.chatId=(o.chatId);
        }
        if(o.isMark(3)){
            this.sender=(o.sender);
        }
        if(o.isMark(5)){
            this.receiver=(o.receiver);
        }
        if(o.isMark(6)){
            this.content=(o.content);
        }
        if(o.isMark(7)){
            this.extParams=(o.extParams);
        }
    }
    /// <summary>
    /// Identical to Replace, since this record has no list field.
    /// </summary>
    public void  ReplaceCheckList(PChatMessage o){
        if(o == null)return;
        if(o.isMark(1)){
            this.chatId=(o.chatId);
        }
        if(o.isMark(3)){
            this.sender=(o.sender);
        }
        if(o.isMark(5)){
            this.receiver=(o.receiver);
        }
        if(o.isMark(6)){
            this.content=(o.content);
        }
        if(o.isMark(7)){
            this.extParams=(o.extParams);
        }
    }
    /// <summary>
    /// 支持数字类型，数组类型禁止相加，数字以外类型的数据将以覆盖方式处理
    /// </summary>
    public void  AddFrom(PChatMessage o){
        if(o == null)return;
        if(o.isMark(1)){
            // chatId adds in long arithmetic, while the arrays are taken over by reference.
            this.chatId+=(o.chatId);
        }
        if(o.isMark(3)){
            this.sender=(o.sender);
        }
        if(o.isMark(5)){
            this.receiver=(o.receiver);
        }
        if(o.isMark(6)){
            this.content=(o.content);
        }
        if(o.isMark(7)){
            this.extParams=(o.extParams);
        }
    }
    }
}
