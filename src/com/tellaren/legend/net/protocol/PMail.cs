/*
 * Represents one mail message as optional network fields. They include an id, a raw sender id, a
 * sender name, a send time, a type, text, a list of PMailWarehouse entries, a status, a title,
 * relation values and a nested PGifts record. Setters mark their field number, and read and write
 * process marked fields in ascending number after the stamps. Mails compare equal by id alone.
 * Replace2 merges the warehouse list entry by entry and notifies an optional callback of appended
 * entries. It merges the nested gifts record into an existing one. Remove1 takes warehouse entries
 * out of the local list by equality.
 */
using System;
using System.Collections.Generic;
using g.net;
using g.utils;
namespace com.tellaren.legend.net.protocol {
    public class  PMail : GProtocolClass {
        private int _id;
        private sbyte[] _senderId;
        private string _senderName;
        private DateTime _sendTime;
        private sbyte _type;
        private string _text;
        private List<PMailWarehouse> _mailWarehouses;
        private sbyte _status;
        private string _title;
        private int _relationId;
        private PGifts _giftsInfo;
        private int _relationIndex;
        /// <summary>
        /// Keyed by field number; key 7 holds the warehouse insertion callback that Replace2 looks
        /// up.
        /// </summary>
        public Dictionary<int, object> delegateFunctions = new Dictionary<int, object>();
        public PMail(){
        }
        public bool HasId() {
            return isMark(1);
        }
        /// <summary>
        /// Field 1, and the only value used by Equals and GetHashCode.
        /// </summary>
        public int id {
            get {
                return _id;
            }
            set {
                _id = value;
                mark(1);
            }
        }
        public bool HasSenderId() {
            return isMark(2);
        }
        /// <summary>
        /// Field 2, a raw signed-byte array sent with a short length prefix.
        /// </summary>
        public sbyte[] senderId {
            get {
                return _senderId;
            }
            set {
                _senderId = value;
                mark(2);
            }
        }
        public bool HasSenderName() {
            return isMark(3);
        }
        public string senderName {
            get {
                return _senderName;
            }
            set {
                _senderName = value;
                mark(3);
            }
        }
        public bool HasSendTime() {
            return isMark(4);
        }
        public DateTime sendTime {
            get {
                return _sendTime;
            }
            set {
                _sendTime = value;
                mark(4);
            }
        }
        public bool HasType() {
            return isMark(5);
        }
        public sbyte type {
            get {
                return _type;
            }
            set {
                _type = value;
                mark(5);
            }
        }
        public bool HasText() {
            return isMark(6);
        }
        public string text {
            get {
                return _text;
            }
            set {
                _text = value;
                mark(6);
            }
        }
        public delegate void OnInsertMailWarehouses(List<PMailWarehouse> value);
        /// <summary>
        /// A second registration overwrites the first, so only one callback exists for field 7.
        /// </summary>
        public void AddMailWarehousesDelegate(OnInsertMailWarehouses dfunc) {
            if (!delegateFunctions.ContainsKey(7)) {
                delegateFunctions.Add(7, dfunc);
            }else{
                delegateFunctions[7] = dfunc;
            }
        }
        public bool HasMailWarehouses() {
            return isMark(7);
        }
        public List<PMailWarehouse> mailWarehouses {
            get {
                return _mailWarehouses;
            }
            set {
                _mailWarehouses = value;
                mark(7);
            }
        }
        public bool HasStatus() {
            return isMark(8);
        }
        public sbyte status {
            get {
                return _status;
            }
            set {
                _status = value;
                mark(8);
            }
        }
        public bool HasTitle() {
            return isMark(9);
        }
        public string title {
            get {
                return _title;
            }
            set {
                _title = value;
                mark(9);
            }
        }
        public bool HasRelationId() {
            return isMark(10);
        }
        public int relationId {
            get {
                return _relationId;
            }
            set {
                _relationId = value;
                mark(10);
            }
        }
        public bool HasGiftsInfo() {
            return isMark(13);
        }
        /// <summary>
        /// Field 13 is a nested record that read creates only when no null marker precedes it.
        /// </summary>
        public PGifts giftsInfo {
            get {
                return _giftsInfo;
            }
            set {
                _giftsInfo = value;
                mark(13);
            }
        }
        public bool HasRelationIndex() {
            return isMark(14);
        }
        public int relationIndex {
            get {
                return _relationIndex;
            }
            set {
                _relationIndex = value;
                mark(14);
            }
        }
        public override void read(GByteBuf buf) {
            // Stamps come first, and then each marked field is read in the same ascending order
            // write uses.
            readStamps (buf);
            if (isMark (1)) {
                int id = 0;
                // Width tag 1 reads one signed byte, 2 a short, and anything else a four-byte int.
                // For example, tag 1 and byte 0x05 gives id 5.
                byte tag24093 = buf.ReadByte ();
                if (tag24093 == 1) {
                    id = (sbyte)buf.ReadByte ();
                } else if (tag24093 == 2) {
                    id = buf.ReadShort ();
                } else {
                    id = buf.ReadInt ();
                }
                this.id = id;
            }
            if (isMark (2)) {
                // A short length precedes the bytes. A length of 0 yields whatever ReadSBytes
                // returns for zero bytes.
                short len9BF6E928 = buf.ReadShort ();
                this.senderId = buf.ReadSBytes (len9BF6E928);
            }
            if (isMark (3)) {
                this.senderName = buf.ReadString ();
            }
            if (isMark(4)) {
                // The value is whole seconds after 1970-01-01; multiplying by the long literal
                // 1000l keeps the milliseconds from overflowing, and OffsetMillisecond is then
                // added. An int of 60 becomes 00:01 on that day before the offset.
                DateTime date_startTime9EB77249 = new DateTime (1970, 1, 1);
                DateTime startTime9EB77249 = (date_startTime9EB77249.AddMilliseconds(buf.ReadInt() * 1000l)).AddMilliseconds(GProtocolFactory.OffsetMillisecond);
                this.sendTime = startTime9EB77249;
            }
            if (isMark (5)) {
                this.type = (sbyte)buf.ReadByte ();
            }
            if (isMark (6)) {
                this.text = buf.ReadString ();
            }
            if (isMark (7)) {
                // The element count is a short, and a negative value makes the List constructor
                // throw.
                short len9BF6E928 = buf.ReadShort ();
                mailWarehouses = new List<PMailWarehouse>(len9BF6E928);
                for (int i = 0; i < len9BF6E928; i++) {
                PMailWarehouse i9BF6E928 = null;
                    // A null marker puts a null entry in the list, so the list still holds as many
                    // entries as the count says.
                    if (!isNullGProtocolClass(buf)) {
                        i9BF6E928 = new PMailWarehouse ();
                        i9BF6E928.read (buf);
                    }
                    mailWarehouses.Add (i9BF6E928);
                }
            }
            if (isMark (8)) {
                this.status = (sbyte)buf.ReadByte ();
            }
            if (isMark (9)) {
                this.title = buf.ReadString ();
            }
            if (isMark (10)) {
                int relationId = 0;
                // Uses the same width-tag decoding as id: 1 byte, 2 short, otherwise int.
                byte tag74616 = buf.ReadByte ();
                if (tag74616 == 1) {
                    relationId = (sbyte)buf.ReadByte ();
                } else if (tag74616 == 2) {
                    relationId = buf.ReadShort ();
                } else {
                    relationId = buf.ReadInt ();
                }
                this.relationId = relationId;
            }
            if (isMark (13)) {
                // When the null marker is present, giftsInfo keeps whatever value it already had
                // and the setter is not called.
                if (!isNullGProtocolClass(buf)) {
                    giftsInfo = new PGifts ();
                    giftsInfo.read (buf);
                }
            }
            if (isMark (14)) {
                int relationIndex = 0;
                // Uses the same tagged encoding as relationId, read in its own scope.
                byte tag74616 = buf.ReadByte ();
                if (tag74616 == 1) {
                    relationIndex = (sbyte)buf.ReadByte ();
                } else if (tag74616 == 2) {
                    relationIndex = buf.ReadShort ();
                } else {
                    relationIndex = buf.ReadInt ();
                }
                this.relationIndex = relationIndex;
            }
        }
        public override void write(GByteBuf buf) {
            // Writes the stamps and then each marked field in ascending number, matching read.
            writeStamps (buf);
            if (isMark (1)) {
                basicWrite (buf, id);
            }
            if (isMark (2)) {
                basicWrite (buf, senderId);
            }
            if (isMark (3)) {
                basicWrite (buf, senderName);
            }
            if (isMark (4)) {
                basicWrite (buf, sendTime);
            }
            if (isMark (5)) {
                basicWrite (buf, type);
            }
            if (isMark (6)) {
                basicWrite (buf, text);
            }
            if (isMark (7)) {
                basicWrite (buf, mailWarehouses);
            }
            if (isMark (8)) {
                basicWrite (buf, status);
            }
            if (isMark (9)) {
                basicWrite (buf, title);
            }
            if (isMark (10)) {
                basicWrite (buf, relationId);
            }
            if (isMark (13)) {
                // The cast makes the call bind to a basicWrite overload taking GProtocolClass,
                // which read answers with the null-marker check.
                basicWrite (buf, (GProtocolClass)giftsInfo);
            }
            if (isMark (14)) {
                basicWrite (buf, relationIndex);
            }
        }
        /// <summary>
        /// Returns the highest field number in use (14), though 11 and 12 are never used.
        /// </summary>
        public override int maxFid() {
            return 14;
        }
        public override int cid() {
            return 8;
        }
        /// <summary>
        /// Builds the copy through serialisation, so the nested list and gifts record are
        /// constructed anew by read rather than shared with from.
        /// </summary>
        public void copyfrom(PMail from) {
            GByteBuf buf = new GByteBuf ();
            from.write (buf);
            read (buf);
        }
        public override int GetHashCode() {
            // Hashes id only, matching Equals. For example, id 3 gives 37*17+3 = 632, and large
            // ids wrap under unchecked arithmetic.
            int result = 17;
            result = 37*result + id;
            return result;
        }
        /// <summary>
        /// Only id is compared, so two mails with different text or status but the same id are
        /// equal. This is what IndexOf relies on when PMail objects sit in a list.
        /// </summary>
        public override bool Equals(object obj) {
            if (obj is PMail) {
                PMail item = (PMail)obj;
                if (this.id != item.id) {
                    return false;
                }
                return true;
            }
            return false;
        }
        /// <summary>
        /// Assigns every marked field from o. Afterwards the warehouse list, sender id array and
        /// gifts record are shared with o by reference.
        /// </summary>
        public void Replace1(PMail o) {
            if (o != null) {
                if (o.isMark (1)) {
                    this.id = o.id;
                }
                if (o.isMark (2)) {
                    this.senderId = o.senderId;
                }
                if (o.isMark (3)) {
                    this.senderName = o.senderName;
                }
                if (o.isMark (4)) {
                    this.sendTime = o.sendTime;
                }
                if (o.isMark (5)) {
                    this.type = o.type;
                }
                if (o.isMark (6)) {
                    this.text = o.text;
                }
                if (o.isMark (7)) {
                    this.mailWarehouses = o.mailWarehouses;
                }
                if (o.isMark (8)) {
                    this.status = o.status;
                }
                if (o.isMark (9)) {
                    this.title = o.title;
                }
                if (o.isMark (10)) {
                    this.relationId = o.relationId;
                }
                if (o.isMark (13)) {
                    this.giftsInfo = o.giftsInfo;
                }
                if (o.isMark (14)) {
                    this.relationIndex = o.relationIndex;
                }
            }
        }
        public void Replace2(PMail o) {
            if (o != null) {
                if (o.isMark (1)) {
                    this.id = o.id;
                }
                if (o.isMark (2)) {
                    this.senderId = o.senderId;
                }
                if (o.isMark (3)) {
                    this.senderName = o.senderName;
                }
                if (o.isMark (4)) {
                    this.sendTime = o.sendTime;
                }
                if (o.isMark (5)) {
                    this.type = o.type;
                }
                if (o.isMark (6)) {
                    this.text = o.text;
                }
                if (o.isMark (7)) {
                    // With no local list, the source list is adopted by reference and the callback
                    // is not raised.
                    if (this.mailWarehouses == null) {
                        this.mailWarehouses = o.mailWarehouses;
                    } else {
                        // The appended-entries list exists only when a callback is registered
                        // under key 7.
                        object mailWarehousesPlugIn = null;
                        if (delegateFunctions.ContainsKey(7)) {
                            mailWarehousesPlugIn = delegateFunctions[7];
                        }
                        List<PMailWarehouse> insertMailWarehouses = null;
                        if (mailWarehousesPlugIn != null) {
                            insertMailWarehouses = new List<PMailWarehouse> ();
                        }
                        int index;
                        // Matching goes through PMailWarehouse's Equals. A match is updated in
                        // place with its Replace2, and a non-match is appended.
                        foreach (PMailWarehouse i973ABEFA in o.mailWarehouses) {index = this.mailWarehouses.IndexOf(i973ABEFA);
                            if (index >= 0) {
                                this.mailWarehouses[index].Replace2(i973ABEFA);
                            } else {
                                this.mailWarehouses.Add(i973ABEFA);
                                if (insertMailWarehouses!=null) {
                                    insertMailWarehouses.Add(i973ABEFA);
                                }
                            }
                        }
                        // The callback gets just the appended entries. It still runs with an empty
                        // list when every entry matched.
                        if (mailWarehousesPlugIn!=null) {
                            ((OnInsertMailWarehouses)mailWarehousesPlugIn).Invoke(insertMailWarehouses);
                        }
                    }
                }
                if (o.isMark (8)) {
                    this.status = o.status;
                }
                if (o.isMark (9)) {
                    this.title = o.title;
                }
                if (o.isMark (10)) {
                    this.relationId = o.relationId;
                }
                if (o.isMark (13)) {
                    // Merges into the existing nested gifts record instead of replacing it; with
                    // no local record, the source record is adopted by reference.
                    if (this.giftsInfo == null) {
                        this.giftsInfo = o.giftsInfo;
                    } else {
                        giftsInfo.Replace2 (o.giftsInfo);
                    }
                }
                if (o.isMark (14)) {
                    this.relationIndex = o.relationIndex;
                }
            }
        }
        /// <summary>
        /// Only field 7 is affected. Each source entry removes the first equal local entry, and
        /// unmatched entries are skipped.
        /// </summary>
        public void Remove1(PMail o) {
            if (o != null) {
                if (o.isMark(7)) {
                    int index;
                    foreach (PMailWarehouse i973ABEFA in o.mailWarehouses) {
                        index = this.mailWarehouses.IndexOf(i973ABEFA);
                        if (index >= 0) {
                            this.mailWarehouses.RemoveAt(index);
                        }
                    }
                }
            }
        }
    }
}
