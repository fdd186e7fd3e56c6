/*
 * Carries one level's completion record as optional network fields. The fields are the level id,
 * three boolean flags, two small signed counters and an update time. Each setter marks its field
 * number, and the Has methods test that same number. The numbers are 1 to 4 and then 8 to 10, so
 * any new field must keep the same number across its setter, Has, read, write and the Replace
 * methods. read and write walk the marked fields in ascending number order, after the stamps.
 * Replace1 and Replace2 overwrite only the fields marked on the source record.
 */
using System;
using System.Collections.Generic;
using g.net;
using g.utils;
namespace com.tellaren.legend.net.protocol {
    public class  PLevelPass : GProtocolClass {
        private int _levelID;
        private bool _mission1;
        private bool _mission2;
        private bool _mission3;
        private sbyte _clearNum;
        private sbyte _quickClearNum;
        private DateTime _updateTime;
        public Dictionary<int, object> delegateFunctions = new Dictionary<int, object>();
        public PLevelPass(){
        }
        public bool HasLevelID() {
            return isMark(1);
        }
        /// <summary>
        /// Field 1. It is sent with the variable-width integer encoding that read decodes below.
        /// </summary>
        public int levelID {
            get {
                return _levelID;
            }
            set {
                _levelID = value;
                mark(1);
            }
        }
        public bool HasMission1() {
            return isMark(2);
        }
        /// <summary>
        /// Fields 2, 3 and 4 hold the three flags, each read back with ReadBool.
        /// </summary>
        public bool mission1 {
            get {
                return _mission1;
            }
            set {
                _mission1 = value;
                mark(2);
            }
        }
        public bool HasMission2() {
            return isMark(3);
        }
        public bool mission2 {
            get {
                return _mission2;
            }
            set {
                _mission2 = value;
                mark(3);
            }
        }
        public bool HasMission3() {
            return isMark(4);
        }
        public bool mission3 {
            get {
                return _mission3;
            }
            set {
                _mission3 = value;
                mark(4);
            }
        }
        public bool HasClearNum() {
            return isMark(8);
        }
        /// <summary>
        /// Field 8. The numbers jump from 4 to 8 here, and isMark(8) in read and write must agree
        /// with this setter.
        /// </summary>
        public sbyte clearNum {
            get {
                return _clearNum;
            }
            set {
                _clearNum = value;
                mark(8);
            }
        }
        public bool HasQuickClearNum() {
            return isMark(9);
        }
        public sbyte quickClearNum {
            get {
                return _quickClearNum;
            }
            set {
                _quickClearNum = value;
                mark(9);
            }
        }
        public bool HasUpdateTime() {
            return isMark(10);
        }
        /// <summary>
        /// Field 10, the highest number, which is why maxFid returns 10 even though 5 to 7 are
        /// never used.
        /// </summary>
        public DateTime updateTime {
            get {
                return _updateTime;
            }
            set {
                _updateTime = value;
                mark(10);
            }
        }
        public override void read(GByteBuf buf) {
            // The stamps are consumed before any isMark test, and fields are then read in the same
            // order write emits them.
            readStamps (buf);
            if (isMark (1)) {
                int levelID = 0;
                // Width tag 1 means one signed byte, 2 means a short, and anything else means a
                // four-byte int. For example, tag 2 followed by a short 300 gives levelID 300.
                byte tag74942 = buf.ReadByte ();
                if (tag74942 == 1) {
                    levelID = (sbyte)buf.ReadByte ();
                } else if (tag74942 == 2) {
                    levelID = buf.ReadShort ();
                } else {
                    levelID = buf.ReadInt ();
                }
                this.levelID = levelID;
            }
            if (isMark (2)) {
                this.mission1 = buf.ReadBool ();
            }
            if (isMark (3)) {
                this.mission2 = buf.ReadBool ();
            }
            if (isMark (4)) {
                this.mission3 = buf.ReadBool ();
            }
            if (isMark (8)) {
                // Each counter is a single byte read as signed, so its range is -128 to 127, and a
                // byte 0xFF comes back as -1.
                this.clearNum = (sbyte)buf.ReadByte ();
            }
            if (isMark (9)) {
                this.quickClearNum = (sbyte)buf.ReadByte ();
            }
            if (isMark(10)) {
                // Whole seconds after 1970-01-01 are turned into milliseconds as a long (1000l),
                // which avoids int overflow, and OffsetMillisecond is then added. An int of 86400
                // becomes 1970-01-02 before the offset.
                DateTime date_startTime9EB77249 = new DateTime (1970, 1, 1);
                DateTime startTime9EB77249 = (date_startTime9EB77249.AddMilliseconds(buf.ReadInt() * 1000l)).AddMilliseconds(GProtocolFactory.OffsetMillisecond);
                this.updateTime = startTime9EB77249;
            }
        }
        public override void write(GByteBuf buf) {
            writeStamps (buf);
            if (isMark (1)) {
                basicWrite (buf, levelID);
            }
            if (isMark (2)) {
                basicWrite (buf, mission1);
            }
            if (isMark (3)) {
                basicWrite (buf, mission2);
            }
            if (isMark (4)) {
                basicWrite (buf, mission3);
            }
            if (isMark (8)) {
                basicWrite (buf, clearNum);
            }
            if (isMark (9)) {
                basicWrite (buf, quickClearNum);
            }
            if (isMark (10)) {
                basicWrite (buf, updateTime);
            }
        }
        /// <summary>
        /// Returns the highest field number in use, not the count of fields, which is seven.
        /// </summary>
        public override int maxFid() {
            return 10;
        }
        public override int cid() {
            return 47;
        }
        /// <summary>
        /// The copy goes through serialisation: from writes into a new buffer, and this object
        /// reads that buffer back.
        /// </summary>
        public void copyfrom(PLevelPass from) {
            GByteBuf buf = new GByteBuf ();
            from.write (buf);
            read (buf);
        }
        public override int GetHashCode() {
            // Unlike PLevel, no field takes part in hashing; the base class decides the hash code.
            return base.GetHashCode ();
            
        }
        /// <summary>
        /// Copies only the fields marked on o, and a null o is ignored.
        /// </summary>
        public void Replace1(PLevelPass o) {
            if (o != null) {
                if (o.isMark (1)) {
                    this.levelID = o.levelID;
                }
                if (o.isMark (2)) {
                    this.mission1 = o.mission1;
                }
                if (o.isMark (3)) {
                    this.mission2 = o.mission2;
                }
                if (o.isMark (4)) {
                    this.mission3 = o.mission3;
                }
                if (o.isMark (8)) {
                    this.clearNum = o.clearNum;
                }
                if (o.isMark (9)) {
                    this.quickClearNum = o.quickClearNum;
                }
                if (o.isMark (10)) {
                    this.updateTime = o.updateTime;
                }
            }
        }
        /// <summary>
        /// Same effect as Replace1, because no field here is a list or a nested record.
        /// </summary>
        public void Replace2(PLevelPass o) {
            if (o != null) {
                if (o.isMark (1)) {
                    this.levelID = o.levelID;
                }
                if (o.isMark (2)) {
                    this.mission1 = o.mission1;
                }
                if (o.isMark (3)) {
                    this.mission2 = o.mission2;
                }
                if (o.isMark (4)) {
                    this.mission3 = o.mission3;
                }
                if (o.isMark (8)) {
                    this.clearNum = o.clearNum;
                }
                if (o.isMark (9)) {
                    this.quickClearNum = o.quickClearNum;
                }
                if (o.isMark (10)) {
                    this.updateTime = o.updateTime;
                }
            }
        }
        /// <summary>
        /// Has no effect on this record.
        /// </summary>
        public void Remove1(PLevelPass o) {
            if (o != null) {
            }
        }
    }
}
