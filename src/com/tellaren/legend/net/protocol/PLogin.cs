/*
 * Holds the set of values a client sends when logging in, such as a uid, server id, device and
 * version details, network kind, OS, screen resolution, registration channel and language. Each
 * value is an optional field that its setter marks by number, and the Has methods test that
 * number. The numbers in use are 1 to 9, 13, 14 and 16. write sends the stamps and then the marked
 * fields in ascending number, and read consumes them in that same sequence, so a new field has to
 * be added at its numeric position in both. Replace1 and Replace2 copy across only what the source
 * has marked. There are no list or nested fields, so neither method merges anything.
 */
using System.Collections.Generic;
using g.net;
using g.utils;
namespace com.tellaren.legend.net.protocol {
    public class  PLogin : GProtocolClass {
        private string _uid;
        private short _serverid;
        private string _deviceId;
        private float _version;
        private string _versionMD5;
        private sbyte _network;
        private string _os;
        private string _deviceType;
        private string _screenResolution;
        private string _regChannel;
        private string _language;
        private string _device;
        public Dictionary<int, object> delegateFunctions = new Dictionary<int, object>();
        public PLogin(){
        }
        public bool HasUid() {
            return isMark(1);
        }
        /// <summary>
        /// Field 1, carried as a string and read back with ReadString.
        /// </summary>
        public string uid {
            get {
                return _uid;
            }
            set {
                _uid = value;
                mark(1);
            }
        }
        public bool HasServerid() {
            return isMark(2);
        }
        /// <summary>
        /// Field 2 is read as a plain short with no width tag, unlike the tagged int fields in the
        /// other records.
        /// </summary>
        public short serverid {
            get {
                return _serverid;
            }
            set {
                _serverid = value;
                mark(2);
            }
        }
        public bool HasDeviceId() {
            return isMark(3);
        }
        public string deviceId {
            get {
                return _deviceId;
            }
            set {
                _deviceId = value;
                mark(3);
            }
        }
        public bool HasVersion() {
            return isMark(4);
        }
        /// <summary>
        /// Field 4 is a float read with ReadFloat.
        /// </summary>
        public float version {
            get {
                return _version;
            }
            set {
                _version = value;
                mark(4);
            }
        }
        public bool HasVersionMD5() {
            return isMark(5);
        }
        /// <summary>
        /// Field 5, a string read back with ReadString.
        /// </summary>
        public string versionMD5 {
            get {
                return _versionMD5;
            }
            set {
                _versionMD5 = value;
                mark(5);
            }
        }
        public bool HasNetwork() {
            return isMark(6);
        }
        /// <summary>
        /// Field 6 is a single byte read back as signed, giving a range of -128 to 127.
        /// </summary>
        public sbyte network {
            get {
                return _network;
            }
            set {
                _network = value;
                mark(6);
            }
        }
        public bool HasOs() {
            return isMark(7);
        }
        public string os {
            get {
                return _os;
            }
            set {
                _os = value;
                mark(7);
            }
        }
        public bool HasDeviceType() {
            return isMark(8);
        }
        public string deviceType {
            get {
                return _deviceType;
            }
            set {
                _deviceType = value;
                mark(8);
            }
        }
        public bool HasScreenResolution() {
            return isMark(9);
        }
        public string screenResolution {
            get {
                return _screenResolution;
            }
            set {
                _screenResolution = value;
                mark(9);
            }
        }
        public bool HasRegChannel() {
            return isMark(13);
        }
        /// <summary>
        /// Field 13. Numbers 10 to 12 are unused, and nothing in read or write refers to them.
        /// </summary>
        public string regChannel {
            get {
                return _regChannel;
            }
            set {
                _regChannel = value;
                mark(13);
            }
        }
        public bool HasLanguage() {
            return isMark(14);
        }
        public string language {
            get {
                return _language;
            }
            set {
                _language = value;
                mark(14);
            }
        }
        public bool HasDevice() {
            return isMark(16);
        }
        /// <summary>
        /// Field 16 is the highest number, which maxFid returns; 15 is unused.
        /// </summary>
        public string device {
            get {
                return _device;
            }
            set {
                _device = value;
                mark(16);
            }
        }
        public override void read(GByteBuf buf) {
            // The stamps must be taken first. Each later read depends on the previous one having
            // consumed exactly its own bytes.
            readStamps (buf);
            if (isMark (1)) {
                this.uid = buf.ReadString ();
            }
            if (isMark (2)) {
                this.serverid = buf.ReadShort ();
            }
            if (isMark (3)) {
                this.deviceId = buf.ReadString ();
            }
            if (isMark (4)) {
                // The float sits between two string fields, so its width has to match what write
                // produced for the strings after it to line up.
                this.version = buf.ReadFloat ();
            }
            if (isMark (5)) {
                this.versionMD5 = buf.ReadString ();
            }
            if (isMark (6)) {
                this.network = (sbyte)buf.ReadByte ();
            }
            if (isMark (7)) {
                this.os = buf.ReadString ();
            }
            if (isMark (8)) {
                this.deviceType = buf.ReadString ();
            }
            if (isMark (9)) {
                this.screenResolution = buf.ReadString ();
            }
            if (isMark (13)) {
                this.regChannel = buf.ReadString ();
            }
            if (isMark (14)) {
                this.language = buf.ReadString ();
            }
            if (isMark (16)) {
                this.device = buf.ReadString ();
            }
        }
        public override void write(GByteBuf buf) {
            // Emits the stamps and then every marked field in ascending number, the same order
            // read expects.
            writeStamps (buf);
            if (isMark (1)) {
                basicWrite (buf, uid);
            }
            if (isMark (2)) {
                basicWrite (buf, serverid);
            }
            if (isMark (3)) {
                basicWrite (buf, deviceId);
            }
            if (isMark (4)) {
                basicWrite (buf, version);
            }
            if (isMark (5)) {
                basicWrite (buf, versionMD5);
            }
            if (isMark (6)) {
                basicWrite (buf, network);
            }
            if (isMark (7)) {
                basicWrite (buf, os);
            }
            if (isMark (8)) {
                basicWrite (buf, deviceType);
            }
            if (isMark (9)) {
                basicWrite (buf, screenResolution);
            }
            if (isMark (13)) {
                basicWrite (buf, regChannel);
            }
            if (isMark (14)) {
                basicWrite (buf, language);
            }
            if (isMark (16)) {
                basicWrite (buf, device);
            }
        }
        /// <summary>
        /// Twelve fields are in use, but the highest number is 16, and that is the value returned.
        /// </summary>
        public override int maxFid() {
            return 16;
        }
        public override int cid() {
            return 3;
        }
        /// <summary>
        /// Copies by writing from into a new buffer and reading it back here, so only the fields
        /// from has marked reach this object through read.
        /// </summary>
        public void copyfrom(PLogin from) {
            GByteBuf buf = new GByteBuf ();
            from.write (buf);
            read (buf);
        }
        public override int GetHashCode() {
            // No field-based hashing is used here; the base class supplies the hash.
            return base.GetHashCode ();
            
        }
        /// <summary>
        /// Copies each field marked on o. Strings are assigned directly, and fields not marked on o
        /// are kept, as is everything when o is null.
        /// </summary>
        public void Replace1(PLogin o) {
            if (o != null) {
                if (o.isMark (1)) {
                    this.uid = o.uid;
                }
                if (o.isMark (2)) {
                    this.serverid = o.serverid;
                }
                if (o.isMark (3)) {
                    this.deviceId = o.deviceId;
                }
                if (o.isMark (4)) {
                    this.version = o.version;
                }
                if (o.isMark (5)) {
                    this.versionMD5 = o.versionMD5;
                }
                if (o.isMark (6)) {
                    this.network = o.network;
                }
                if (o.isMark (7)) {
                    this.os = o.os;
                }
                if (o.isMark (8)) {
                    this.deviceType = o.deviceType;
                }
                if (o.isMark (9)) {
                    this.screenResolution = o.screenResolution;
                }
                if (o.isMark (13)) {
                    this.regChannel = o.regChannel;
                }
                if (o.isMark (14)) {
                    this.language = o.language;
                }
                if (o.isMark (16)) {
                    this.device = o.device;
                }
            }
        }
        /// <summary>
        /// Produces the same result as Replace1 for this class.
        /// </summary>
        public void Replace2(PLogin o) {
            if (o != null) {
                if (o.isMark (1)) {
                    this.uid = o.uid;
                }
                if (o.isMark (2)) {
                    this.serverid = o.serverid;
                }
                if (o.isMark (3)) {
                    this.deviceId = o.deviceId;
                }
                if (o.isMark (4)) {
                    this.version = o.version;
                }
                if (o.isMark (5)) {
                    this.versionMD5 = o.versionMD5;
                }
                if (o.isMark (6)) {
                    this.network = o.network;
                }
                if (o.isMark (7)) {
                    this.os = o.os;
                }
                if (o.isMark (8)) {
                    this.deviceType = o.deviceType;
                }
                if (o.isMark (9)) {
                    this.screenResolution = o.screenResolution;
                }
                if (o.isMark (13)) {
                    this.regChannel = o.regChannel;
                }
                if (o.isMark (14)) {
                    this.language = o.language;
                }
                if (o.isMark (16)) {
                    this.device = o.device;
                }
            }
        }
        /// <summary>
        /// Does nothing to this record.
        /// </summary>
        public void Remove1(PLogin o) {
            if (o != null) {
            }
        }
    }
}
