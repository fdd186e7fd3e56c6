/*
 * Holds one level-group record as a set of optional fields for sending over the network. Each
 * property setter stores its value and calls mark with that field's number, and the matching Has
 * method asks isMark with the same number. write emits the stamps and then each marked field in
 * ascending field number. read takes the stamps first and then consumes fields in that same order,
 * so the two must stay in step. Replace1 and Replace2 copy only the fields marked on the source,
 * and copyfrom makes its copy by going through a buffer.
 */
using System;
using System.Collections.Generic;
using g.net;
using g.utils;
namespace com.tellaren.legend.net.protocol {
    public class  PLevel : GProtocolClass {
        private int _groupId;
        private long _endTime;
        private short _point;
        private DateTime _unlimitEndTime;
        public Dictionary<int, object> delegateFunctions = new Dictionary<int, object>();
        public PLevel(){
        }
        public bool HasGroupId() {
            return isMark(1);
        }
        /// <summary>
        /// Field 1. This is the only value Equals and GetHashCode look at, so two records with the
        /// same group id compare equal whatever their other fields hold.
        /// </summary>
        public int groupId {
            get {
                return _groupId;
            }
            set {
                _groupId = value;
                mark(1);
            }
        }
        public bool HasEndTime() {
            return isMark(2);
        }
        /// <summary>
        /// Field 2 is a long, so read accepts one more, eight-byte width for it than it does for
        /// the int fields.
        /// </summary>
        public long endTime {
            get {
                return _endTime;
            }
            set {
                _endTime = value;
                mark(2);
            }
        }
        public bool HasPoint() {
            return isMark(3);
        }
        public short point {
            get {
                return _point;
            }
            set {
                _point = value;
                mark(3);
            }
        }
        public bool HasUnlimitEndTime() {
            return isMark(4);
        }
        public DateTime unlimitEndTime {
            get {
                return _unlimitEndTime;
            }
            set {
                _unlimitEndTime = value;
                mark(4);
            }
        }
        public override void read(GByteBuf buf) {
            // readStamps runs before any isMark test below. The fields are then taken in the same
            // order write uses, so reordering either method desynchronises the stream.
            readStamps (buf);
            if (isMark (1)) {
                int groupId = 0;
                // A width tag comes first: 1 reads one signed byte, 2 a short, and any other tag a
                // four-byte int. For example, tag 1 followed by byte 0xFF yields -1 because of the
                // sbyte cast.
                byte tag24045 = buf.ReadByte ();
                if (tag24045 == 1) {
                    groupId = (sbyte)buf.ReadByte ();
                } else if (tag24045 == 2) {
                    groupId = buf.ReadShort ();
                } else {
                    groupId = buf.ReadInt ();
                }
                this.groupId = groupId;
            }
            if (isMark (2)) {
                long endTime = 0;
                byte tag24553 = buf.ReadByte ();
                // This is the same tag scheme widened for a long: tag 3 reads an int, and any tag
                // other than 1, 2 or 3 reads a full eight-byte long.
                if (tag24553 == 1) {
                    endTime = (sbyte)buf.ReadByte ();
                } else if (tag24553 == 2) {
                    endTime = buf.ReadShort ();
                } else if (tag24553 == 3) {
                    endTime = buf.ReadInt ();
                } else {
                    endTime = buf.ReadLong ();
                }
                this.endTime = endTime;
            }
            if (isMark (3)) {
                this.point = buf.ReadShort ();
            }
            if (isMark(4)) {
                // The int is taken as whole seconds after 1970-01-01, a DateTime of kind
                // Unspecified. The 1000l literal makes the product a long, so it cannot overflow
                // int, and OffsetMillisecond is added afterwards. For example, 3600 gives 01:00 on
                // that day before the offset.
                DateTime date_startTime9EB77249 = new DateTime (1970, 1, 1);
                DateTime startTime9EB77249 = (date_startTime9EB77249.AddMilliseconds(buf.ReadInt() * 1000l)).AddMilliseconds(GProtocolFactory.OffsetMillisecond);
                this.unlimitEndTime = startTime9EB77249;
            }
        }
        public override void write(GByteBuf buf) {
            writeStamps (buf);
            if (isMark (1)) {
                basicWrite (buf, groupId);
            }
            if (isMark (2)) {
                basicWrite (buf, endTime);
            }
            if (isMark (3)) {
                basicWrite (buf, point);
            }
            if (isMark (4)) {
                basicWrite (buf, unlimitEndTime);
            }
        }
        public override int maxFid() {
            return 4;
        }
        public override int cid() {
            return 18;
        }
        /// <summary>
        /// Copies through the wire form: from is written into a fresh buffer, and that buffer is
        /// read back into this object. The copy therefore holds exactly what write emits and read
        /// accepts.
        /// </summary>
        public void copyfrom(PLevel from) {
            GByteBuf buf = new GByteBuf ();
            from.write (buf);
            read (buf);
        }
        /// <summary>
        /// Hashes only groupId, which matches Equals. groupId 5 gives 37*17+5 = 634, and large
        /// values wrap under default unchecked arithmetic.
        /// </summary>
        public override int GetHashCode() {
            int result = 17;
            result = 37*result + groupId;
            return result;
        }
        public override bool Equals(object obj) {
            if (obj is PLevel) {
                PLevel item = (PLevel)obj;
                if (this.groupId != item.groupId) {
                    return false;
                }
                return true;
            }
            return false;
        }
        /// <summary>
        /// Assigns each field that is marked on o and leaves the rest alone; a null o changes
        /// nothing.
        /// </summary>
        public void Replace1(PLevel o) {
            if (o != null) {
                if (o.isMark (1)) {
                    this.groupId = o.groupId;
                }
                if (o.isMark (2)) {
                    this.endTime = o.endTime;
                }
                if (o.isMark (3)) {
                    this.point = o.point;
                }
                if (o.isMark (4)) {
                    this.unlimitEndTime = o.unlimitEndTime;
                }
            }
        }
        /// <summary>
        /// Behaves like Replace1, since this class has no list or nested field to merge.
        /// </summary>
        public void Replace2(PLevel o) {
            if (o != null) {
                if (o.isMark (1)) {
                    this.groupId = o.groupId;
                }
                if (o.isMark (2)) {
                    this.endTime = o.endTime;
                }
                if (o.isMark (3)) {
                    this.point = o.point;
                }
                if (o.isMark (4)) {
                    this.unlimitEndTime = o.unlimitEndTime;
                }
            }
        }
        /// <summary>
        /// Leaves this record unchanged for any argument.
        /// </summary>
        public void Remove1(PLevel o) {
            if (o != null) {
            }
        }
    }
}
