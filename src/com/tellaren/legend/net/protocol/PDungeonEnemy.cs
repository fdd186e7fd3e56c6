/*
 * Holds one dungeon enemy as a set of optional numbered fields, 1 to 11, and moves it to and from
 * a GByteBuf. Each property setter stores the value and then calls mark with that field's number.
 * The matching Has method asks isMark for the same number, so whether a field is present is
 * tracked apart from its value. write emits stamps and then each marked field in ascending number
 * order, and read consumes stamps and then the same fields in the same order, so the two must stay
 * in step. copyfrom and Replace1/Replace2 use the marks to decide which fields travel from another
 * instance.
 */
using System.Collections.Generic;
using g.net;
using g.utils;

namespace com.tellaren.legend.net.protocol
{
        /// <summary>
        /// Field numbers are fixed per property: id 1, hpPct 2, mpPct 3, lv 4, leader 5, position
        /// 6, plusLv 7, and equipment1 to equipment4 are 8 to 11. maxFid, read, write and both
        /// Replace methods all depend on this numbering, so renumbering one property means changing
        /// every one of them together.
        /// </summary>
        public class PDungeonEnemy : GProtocolClass {
                /// <summary>
                /// The backing fields hold only values, and presence is tracked by mark. A zero
                /// here may therefore be either a field that was never set or a zero that was
                /// actually sent; the Has methods tell the two apart.
                /// </summary>
                private int _id;
                private int _hpPct;
                private int _mpPct;
                private short _lv;
                private bool _leader;
                private sbyte _position;
                private sbyte _plusLv;
                private int _equipment1;
                private int _equipment2;
                private int _equipment3;
                private int _equipment4;
                public Dictionary<int, object> delegateFunctions = new Dictionary<int, object>();

                public PDungeonEnemy() {
                }

                /// <summary>
                /// True once field 1 has been marked, either by assigning id directly or by read
                /// decoding it. Without this check, a default id of 0 cannot be told from an unset
                /// one.
                /// </summary>
                public bool HasId() {
                        return isMark(1);
                }

                public int id {
                        // Every setter in this class follows the same two steps: store the value,
                        // then mark the field's number. Assigning even the value already held
                        // still flags the field, so write will emit it and Replace will copy it.
                        set {
                                this._id = value;        
                                this.mark(1);                        
                        }
                        get {
                                return this._id;
                        }
                }

                public bool HasHpPct() {
                        return isMark(2);
                }

                public int hpPct {
                        set {
                                this._hpPct = value;        
                                this.mark(2);                        
                        }
                        get {
                                return this._hpPct;
                        }
                }

                public bool HasMpPct() {
                        return isMark(3);
                }

                public int mpPct {
                        set {
                                this._mpPct = value;        
                                this.mark(3);                        
                        }
                        get {
                                return this._mpPct;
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

                public bool HasLeader() {
                        return isMark(5);
                }

                /// <summary>
                /// leader is carried as a single ReadBool value, with no size tag in front of it.
                /// </summary>
                public bool leader {
                        set {
                                this._leader = value;        
                                this.mark(5);                        
                        }
                        get {
                                return this._leader;
                        }
                }

                public bool HasPosition() {
                        return isMark(6);
                }

                public sbyte position {
                        set {
                                this._position = value;        
                                this.mark(6);                        
                        }
                        get {
                                return this._position;
                        }
                }

                public bool HasPlusLv() {
                        return isMark(7);
                }

                public sbyte plusLv {
                        set {
                                this._plusLv = value;        
                                this.mark(7);                        
                        }
                        get {
                                return this._plusLv;
                        }
                }

                public bool HasEquipment1() {
                        return isMark(8);
                }

                public int equipment1 {
                        set {
                                this._equipment1 = value;        
                                this.mark(8);                        
                        }
                        get {
                                return this._equipment1;
                        }
                }

                public bool HasEquipment2() {
                        return isMark(9);
                }

                public int equipment2 {
                        set {
                                this._equipment2 = value;        
                                this.mark(9);                        
                        }
                        get {
                                return this._equipment2;
                        }
                }

                public bool HasEquipment3() {
                        return isMark(10);
                }

                public int equipment3 {
                        set {
                                this._equipment3 = value;        
                                this.mark(10);                        
                        }
                        get {
                                return this._equipment3;
                        }
                }

                public bool HasEquipment4() {
                        return isMark(11);
                }

                public int equipment4 {
                        set {
                                this._equipment4 = value;        
                                this.mark(11);                        
                        }
                        get {
                                return this._equipment4;
                        }
                }
                /// <summary>
                /// readStamps runs before any isMark check, and each field is then read only when
                /// its number is marked. The fields must come off the buffer in the same ascending
                /// order that write puts them on, because nothing in the byte stream names a field.
                /// Skipping or reordering one read shifts every field after it.
                /// </summary>
                public override void read(GByteBuf buf) {
		        readStamps(buf);
                        if(isMark(1)){
                                int tempid = 0;
                                // Each int field is preceded by a one-byte size tag. Tag 1 means
                                // one signed byte follows, tag 2 a short, and any other tag a
                                // four-byte int. For example, tag 1 followed by byte 0xFE gives
                                // -2, because the byte is cast to sbyte before it widens to int.
                                byte idsizeid = buf.ReadByte();
                                if(idsizeid == (byte)sizeof(byte)){
                                        tempid = (sbyte)buf.ReadByte();
                                }else if(idsizeid == (byte)sizeof(short)){
                                        tempid = buf.ReadShort();
                                }else{
                                        tempid = buf.ReadInt();
                                }
                                // The decoded value goes through the id setter, so field 1 ends up
                                // marked on this object as well.
                                id = tempid;
                        }
                        if(isMark(2)){
                                int temphpPct = 0;
                                byte hpPctsizeid = buf.ReadByte();
                                if(hpPctsizeid == (byte)sizeof(byte)){
                                        temphpPct = (sbyte)buf.ReadByte();
                                }else if(hpPctsizeid == (byte)sizeof(short)){
                                        temphpPct = buf.ReadShort();
                                }else{
                                        temphpPct = buf.ReadInt();
                                }
                                hpPct = temphpPct;
                        }
                        if(isMark(3)){
                                int tempmpPct = 0;
                                byte mpPctsizeid = buf.ReadByte();
                                if(mpPctsizeid == (byte)sizeof(byte)){
                                        tempmpPct = (sbyte)buf.ReadByte();
                                }else if(mpPctsizeid == (byte)sizeof(short)){
                                        tempmpPct = buf.ReadShort();
                                }else{
                                        tempmpPct = buf.ReadInt();
                                }
                                mpPct = tempmpPct;
                        }
                        if(isMark(4)){
                                // lv has no size tag: exactly one short is read, whatever its
                                // value.
                                lv = buf.ReadShort();
                        }
                        if(isMark(5)){
                                leader = buf.ReadBool();
                        }
                        if(isMark(6)){
                                // position and plusLv take one byte each, reinterpreted as signed,
                                // so their range is -128 to 127 and a byte of 0x80 reads as -128.
                                position = (sbyte)buf.ReadByte();
                        }
                        if(isMark(7)){
                                plusLv = (sbyte)buf.ReadByte();
                        }
                        if(isMark(8)){
                                // The four equipment slots repeat the same tagged encoding as id.
                                // A reader that forgot the tag byte for any of them would misalign
                                // every field that follows.
                                int tempequipment1 = 0;
                                byte equipment1sizeid = buf.ReadByte();
                                if(equipment1sizeid == (byte)sizeof(byte)){
                                        tempequipment1 = (sbyte)buf.ReadByte();
                                }else if(equipment1sizeid == (byte)sizeof(short)){
                                        tempequipment1 = buf.ReadShort();
                                }else{
                                        tempequipment1 = buf.ReadInt();
                                }
                                equipment1 = tempequipment1;
                        }
                        if(isMark(9)){
                                int tempequipment2 = 0;
                                byte equipment2sizeid = buf.ReadByte();
                                if(equipment2sizeid == (byte)sizeof(byte)){
                                        tempequipment2 = (sbyte)buf.ReadByte();
                                }else if(equipment2sizeid == (byte)sizeof(short)){
                                        tempequipment2 = buf.ReadShort();
                                }else{
                                        tempequipment2 = buf.ReadInt();
                                }
                                equipment2 = tempequipment2;
                        }
                        if(isMark(10)){
                                int tempequipment3 = 0;
                                byte equipment3sizeid = buf.ReadByte();
                                if(equipment3sizeid == (byte)sizeof(byte)){
                                        tempequipment3 = (sbyte)buf.ReadByte();
                                }else if(equipment3sizeid == (byte)sizeof(short)){
                                        tempequipment3 = buf.ReadShort();
                                }else{
                                        tempequipment3 = buf.ReadInt();
                                }
                                equipment3 = tempequipment3;
                        }
                        if(isMark(11)){
                                int tempequipment4 = 0;
                                byte equipment4sizeid = buf.ReadByte();
                                if(equipment4sizeid == (byte)sizeof(byte)){
                                        tempequipment4 = (sbyte)buf.ReadByte();
                                }else if(equipment4sizeid == (byte)sizeof(short)){
                                        tempequipment4 = buf.ReadShort();
                                }else{
                                        tempequipment4 = buf.ReadInt();
                                }
                                equipment4 = tempequipment4;
                        }
                }

                /// <summary>
                /// writeStamps goes first, then each marked field through basicWrite. Unmarked
                /// fields contribute no bytes, and read checks the same marks after readStamps to
                /// decide which fields to consume.
                /// </summary>
                public override void write(GByteBuf buf) {
                        writeStamps(buf);
                        if(this.isMark(1)){
                                this.basicWrite(buf, id);
                        }
                        if(this.isMark(2)){
                                this.basicWrite(buf, hpPct);
                        }
                        if(this.isMark(3)){
                                this.basicWrite(buf, mpPct);
                        }
                        if(this.isMark(4)){
                                this.basicWrite(buf, lv);
                        }
                        if(this.isMark(5)){
                                this.basicWrite(buf, leader);
                        }
                        if(this.isMark(6)){
                                this.basicWrite(buf, position);
                        }
                        if(this.isMark(7)){
                                this.basicWrite(buf, plusLv);
                        }
                        if(this.isMark(8)){
                                this.basicWrite(buf, equipment1);
                        }
                        if(this.isMark(9)){
                                this.basicWrite(buf, equipment2);
                        }
                        if(this.isMark(10)){
                                this.basicWrite(buf, equipment3);
                        }
                        if(this.isMark(11)){
                                this.basicWrite(buf, equipment4);
                        }
                }

                /// <summary>
                /// Matches the highest field number passed to mark and isMark in this class.
                /// </summary>
                public override int maxFid() {
                        return 11;
                }

                public override int cid() {
                        return 36;
                }

                /// <summary>
                /// Copies by a round trip: from is serialized into a fresh buffer and read back
                /// into this object. Only fields marked on from are written, so read never assigns
                /// the others here, and they keep whatever values this object already had.
                /// </summary>
                public void copyfrom(PDungeonEnemy from) {
                        GByteBuf buf = new GByteBuf();
                        from.write(buf);
                        read(buf);
                }

                /// <summary>
                /// Returns the inherited hash unchanged, so hashing follows whatever the base class
                /// defines.
                /// </summary>
                public override int GetHashCode() {
                        return base.GetHashCode();
                }

                /// <summary>
                /// Overwrites only the fields that o has marked, going through the setters so each
                /// copied field becomes marked here too. Fields o never marked keep their current
                /// values, and a null o changes nothing. For example, if o has only hpPct = 40
                /// marked, this object's hpPct becomes 40 while its id, lv and equipment stay
                /// untouched.
                /// </summary>
                public void Replace1(PDungeonEnemy o) {
                        if(o != null){
                                if(o.isMark(1)){
                                        this.id = o.id;
                                }
                                if(o.isMark(2)){
                                        this.hpPct = o.hpPct;
                                }
                                if(o.isMark(3)){
                                        this.mpPct = o.mpPct;
                                }
                                if(o.isMark(4)){
                                        this.lv = o.lv;
                                }
                                if(o.isMark(5)){
                                        this.leader = o.leader;
                                }
                                if(o.isMark(6)){
                                        this.position = o.position;
                                }
                                if(o.isMark(7)){
                                        this.plusLv = o.plusLv;
                                }
                                if(o.isMark(8)){
                                        this.equipment1 = o.equipment1;
                                }
                                if(o.isMark(9)){
                                        this.equipment2 = o.equipment2;
                                }
                                if(o.isMark(10)){
                                        this.equipment3 = o.equipment3;
                                }
                                if(o.isMark(11)){
                                        this.equipment4 = o.equipment4;
                                }
                        }
                }

                /// <summary>
                /// Performs the same field-by-field overwrite as Replace1. PDungeonFight.Replace2
                /// calls this on an existing enemy when an incoming one equals it, so merged list
                /// entries are updated in place rather than replaced.
                /// </summary>
                public void Replace2(PDungeonEnemy o) {
                        if(o != null){
                                if(o.isMark(1)){
                                        this.id = o.id;
                                }
                                if(o.isMark(2)){
                                        this.hpPct = o.hpPct;
                                }
                                if(o.isMark(3)){
                                        this.mpPct = o.mpPct;
                                }
                                if(o.isMark(4)){
                                        this.lv = o.lv;
                                }
                                if(o.isMark(5)){
                                        this.leader = o.leader;
                                }
                                if(o.isMark(6)){
                                        this.position = o.position;
                                }
                                if(o.isMark(7)){
                                        this.plusLv = o.plusLv;
                                }
                                if(o.isMark(8)){
                                        this.equipment1 = o.equipment1;
                                }
                                if(o.isMark(9)){
                                        this.equipment2 = o.equipment2;
                                }
                                if(o.isMark(10)){
                                        this.equipment3 = o.equipment3;
                                }
                                if(o.isMark(11)){
                                        this.equipment4 = o.equipment4;
                                }
                        }
                }

                public void Remove1(PDungeonEnemy o) {
                        if(o != null){
                        }
                }

        }}
