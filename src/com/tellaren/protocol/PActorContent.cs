/*
 * A serializable record pairing a player id with a channel and a list of chat messages, built on
 * GProtocolClass presence stamps. Each setter marks its field id, write emits stamps and then only
 * the marked fields in id order, and read consumes stamps and reads the same fields back in the
 * same order, so both methods must change together. Replace, ReplaceCheckList and AddFrom merge
 * another instance field by field, touching only the fields that instance has marked.
 */
using System;
using System.Collections.Generic;
using g.net;
using g.utils;
namespace com.tellaren.protocol{
    public class PActorContent : GProtocolClass{
        private List<PChatMessage> _chatMsg;
        private long _playerId;
        private PChatChannel _chatChannel;
        public PActorContent(){
        }
        public List<PChatMessage> chatMsg{
            set{
                _chatMsg = value;
                mark(1);
            }
            get{
                return _chatMsg;
            }
        }
        public long playerId{
            set{
                _playerId = value;
                mark(2);
            }
            get{
                return _playerId;
            }
        }
        public PChatChannel chatChannel{
            set{
                _chatChannel = value;
                mark(3);
            }
            get{
                return _chatChannel;
            }
        }
        public override void read(GByteBuf buf){
            readStamps(buf);
            if(this.isMark(1)){
                short chatMsg_size = buf.ReadShort();
                // The count is a signed short; a negative count makes the List constructor throw.
                chatMsg = new System.Collections.Generic.List<PChatMessage>(chatMsg_size);
                for(int i = 0;i < chatMsg_size;i++){
                    // Each slot is peeked. A leading int of 0 stands for a null entry and consumes
                    // four bytes; otherwise the offset is rewound so PChatMessage.read starts at
                    // the item's first byte. Example: count 2 with leading ints 0 then nonzero
                    // gives [null, message].
                    buf.MarkReadOffset();
                    bool nullMark_chatMsg = buf.ReadInt() == 0;
                    PChatMessage chatMsgItem = null;
                    if(!nullMark_chatMsg){
                        buf.ResetReadOffset();
                        chatMsgItem = new PChatMessage();
                        chatMsgItem.read(buf);
                    }
                    chatMsg.Add(chatMsgItem);
                }
            }
            if(this.isMark(2)){
                long playerId;
                // A width byte picks the encoding: 1 reads one byte, 2 a short, 3 an int, and any
                // other value a full long, each widened to long.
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
            if(this.isMark(3)){
                // A new PChatChannel is created and read in place, replacing any earlier channel
                // object.
                this.chatChannel = new PChatChannel();
                this.chatChannel.read(buf);
            }
        }
        public override void write(GByteBuf buf){
            writeStamps(buf);
            if(this.isMark(1)){
                this.basicWrite<PChatMessage>(buf,this.chatMsg);
            }
            if(this.isMark(2)){
                this.basicWrite(buf,this.playerId);
            }
            if(this.isMark(3)){
                this.basicWrite(buf,this.chatChannel);
            }
        }
        public override int maxFid(){
            return 3;
        }
        public override int cid(){
            return 5;
        }
        /// <summary>
        /// Copies by round-tripping through a new buffer, so only the fields marked on from are
        /// written and then read here.
        /// </summary>
        public void  copyfrom(PActorContent from){
            GByteBuf buf = new GByteBuf();
            from.write(buf);
            this.read(buf);
        }
        public override int GetHashCode(){
            return base.GetHashCode();
        }
        public void  Replace(PActorContent o){
            if(o == null)return;
            if(o.isMark(1)){
                chatMsg=o.chatMsg;
            }
            if(o.isMark(2)){
                playerId=o.playerId;
            }
            if(o.isMark(3)){
                chatChannel=o.chatChannel;
            }
        }
        public void  ReplaceCheckList(PActorContent o){
            if(o == null)return;
            if(o.isMark(1)){
                // Merges list items instead of swapping the list. An item equal to an existing one
                // (found by IndexOf, so by Equals) replaces it, and any other item is appended.
                // This chatMsg must be non-null here.
                foreach(var n in o.chatMsg){
                    var index=chatMsg.IndexOf(n);
                    if(index>=0){
                        chatMsg[index]=n;
                    } else {
                        chatMsg.Add(n);
                    }
                }
            }
            if(o.isMark(2)){
                playerId=o.playerId;
            }
            if(o.isMark(3)){
                chatChannel=o.chatChannel;
            }
        }
        public void  AddFrom(PActorContent o){
            if(o == null)return;
            if(o.isMark(1)){
                foreach(var n in o.chatMsg){
                    var index=chatMsg.IndexOf(n);
                    if(index>=0){
                        // Matching items are combined with PChatMessage.AddFrom, so their chatId
                        // values add.
                        chatMsg[index].AddFrom(n);
                    } else {
                        chatMsg.Add(n);
                    }
                }
            }
            if(o.isMark(2)){
                // Example: playerId 5 plus a marked 3 gives 8.
                playerId+=o.playerId;
            }
            if(o.isMark(3)){
                chatChannel=o.chatChannel;
            }
        }
    }
}
