/*
 * Holds one dungeon player entry as five optional numbered fields and converts it to and from a
 * GByteBuf. Setters store the value and mark the field number. write sends stamps and then the
 * marked fields in ascending order, and read takes them back in that same order after readStamps.
 * The byte pid and the string name have their own length handling, while ranking and score use the
 * one-byte size tag shared with the other protocol classes.
 */
using System.Collections.Generic;
using g.net;
using g.utils;

namespace com.tellaren.legend.net.protocol
{
        /// <summary>
        /// Field numbers are pid 1, name 2, ranking 3, lv 4 and score 5. read, write and both
        /// Replace methods depend on that numbering.
        /// </summary>
        public class PDungeonPlayer : GProtocolClass {
                /// <summary>
                /// Raw id bytes. Replace1 and Replace2 copy the array reference, so both objects
                /// then share one array.
                /// </summary>
                private sbyte[] _pid;
                private string _name;
                private int _ranking;
                private short _lv;
                private int _score;
                public Dictionary<int, object> delegateFunctions = new Dictionary<int, object>();

                public PDungeonPlayer() {
                }

                public bool HasPid() {
                        return isMark(1);
                }

                public sbyte[] pid {
                        set {
                                this._pid = value;        
                                this.mark(1);                        
                        }
                        get {
                                return this._pid;
                        }
                }

                public bool HasName() {
                        return isMark(2);
                }

                public string name {
                        set {
                                this._name = value;        
                                this.mark(2);                        
                        }
                        get {
                                return this._name;
                        }
                }

                public bool HasRanking() {
                        return isMark(3);
                }

                public int ranking {
                        set {
                                this._ranking = value;        
                                this.mark(3);                        
                        }
                        get {
                                return this._ranking;
                        }
                }

                public bool HasLv() {
                        return isMark(4);
                }

                public short lv {
                        set {
                                this._lv = value;        
                                this.mark(4);                        
                        }
                        get {
                                return this._lv;
                        }
                }

                public bool HasScore() {
                        return isMark(5);
                }

                public int score {
                        set {
                                this._score = value;        
                                this.mark(5);                        
                        }
                        get {
                                return this._score;
                        }
                }
                /// <summary>
                /// readStamps runs before any isMark check, and the fields must be consumed in the
                /// same order write emits them, because the stream carries no field names.
                /// </summary>
                public override void read(GByteBuf buf) {
		        readStamps(buf);
                        if(isMark(1)){
                                // pid is a signed short length followed by that many bytes, so at
                                // most 32767 bytes can be described.
                                short pidlength = buf.ReadShort();
                                pid = buf.ReadSBytes(pidlength);
                        }
                        if(isMark(2)){
                                // name is decoded entirely by ReadString, so its format must match
                                // what basicWrite emits for a string.
                                name = buf.ReadString();
                        }
                        if(isMark(3)){
                                int tempranking = 0;
                                // Tag 1 means one signed byte follows, 2 a short, and anything
                                // else an int. For example, tag 2 followed by the short 300 gives
                                // ranking 300, a value one signed byte could not hold.
                                byte rankingsizeid = buf.ReadByte();
                                if(rankingsizeid == (byte)sizeof(byte)){
                                        tempranking = (sbyte)buf.ReadByte();
                                }else if(rankingsizeid == (byte)sizeof(short)){
                                        tempranking = buf.ReadShort();
                                }else{
                                        tempranking = buf.ReadInt();
                                }
                                ranking = tempranking;
                        }
                        if(isMark(4)){
                                // lv is a plain short with no size tag.
                                lv = buf.ReadShort();
                        }
                        if(isMark(5)){
                                int tempscore = 0;
                                byte scoresizeid = buf.ReadByte();
                                if(scoresizeid == (byte)sizeof(byte)){
                                        tempscore = (sbyte)buf.ReadByte();
                                }else if(scoresizeid == (byte)sizeof(short)){
                                        tempscore = buf.ReadShort();
                                }else{
                                        tempscore = buf.ReadInt();
                                }
                                score = tempscore;
                        }
                }

                public override void write(GByteBuf buf) {
                        writeStamps(buf);
                        if(this.isMark(1)){
                                this.basicWrite(buf, pid);
                        }
                        if(this.isMark(2)){
                                this.basicWrite(buf, name);
                        }
                        if(this.isMark(3)){
                                this.basicWrite(buf, ranking);
                        }
                        if(this.isMark(4)){
                                this.basicWrite(buf, lv);
                        }
                        if(this.isMark(5)){
                                this.basicWrite(buf, score);
                        }
                }

                /// <summary>
                /// Five fields, numbered 1 to 5.
                /// </summary>
                public override int maxFid() {
                        return 5;
                }

                public override int cid() {
                        return 28;
                }

                /// <summary>
                /// Serializes from into a fresh buffer and reads it back. Only from's marked fields
                /// are carried, so the others keep this object's current values.
                /// </summary>
                public void copyfrom(PDungeonPlayer from) {
                        GByteBuf buf = new GByteBuf();
                        from.write(buf);
                        read(buf);
                }

                public override int GetHashCode() {
                        return base.GetHashCode();
                }

                /// <summary>
                /// Copies the fields that o has marked, marking them here too. A null o is ignored,
                /// and unmarked fields stay as they were.
                /// </summary>
                public void Replace1(PDungeonPlayer o) {
                        if(o != null){
                                if(o.isMark(1)){
                                        this.pid = o.pid;
                                }
                                if(o.isMark(2)){
                                        this.name = o.name;
                                }
                                if(o.isMark(3)){
                                        this.ranking = o.ranking;
                                }
                                if(o.isMark(4)){
                                        this.lv = o.lv;
                                }
                                if(o.isMark(5)){
                                        this.score = o.score;
                                }
                        }
                }

                /// <summary>
                /// Does the same per-field copy as Replace1; this class has no collection fields
                /// that would need merging.
                /// </summary>
                public void Replace2(PDungeonPlayer o) {
                        if(o != null){
                                if(o.isMark(1)){
                                        this.pid = o.pid;
                                }
                                if(o.isMark(2)){
                                        this.name = o.name;
                                }
                                if(o.isMark(3)){
                                        this.ranking = o.ranking;
                                }
                                if(o.isMark(4)){
                                        this.lv = o.lv;
                                }
                                if(o.isMark(5)){
                                        this.score = o.score;
                                }
                        }
                }

                public void Remove1(PDungeonPlayer o) {
                        if(o != null){
                        }
                }

        }}
