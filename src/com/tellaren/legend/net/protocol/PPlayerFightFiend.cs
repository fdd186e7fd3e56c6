/*
 * Holds a protocol message with seven optional fields numbered 6 to 12, each set through a
 * property that also calls mark with that number, so only marked fields are read, written or
 * copied. read takes the stamps first, then decodes each marked field in fixed order from 6 to 12,
 * and write emits them in that same order after writeStamps. read turns the two times from whole
 * seconds since 1970 into dates shifted by GProtocolFactory.OffsetMillisecond, and reads a
 * one-byte width tag before each of the three int fields. copyfrom goes through a buffer, while
 * Replace1 and Replace2 copy fields directly.
 */
using System;
using System.Collections.Generic;
using g.utils;
using g.net;

namespace com.tellaren.legend.net.protocol { 
public class PPlayerFightFiend : GProtocolClass {
	private short _fiendLv;
	public Dictionary<int, object> delegateFunctions = new Dictionary<int, object>();
	private System.DateTime _fiendRefreshTime;
	private sbyte _challengeNum;
	private System.DateTime _lastChallengeNumRevTime;
	private int _fiendHP;
	private int _fiendMP;
	private int _levelID;
public bool HasFiendLv() {return isMark(6);}
        /// <summary>
        /// The setter marks field 6 even when the value is 0, so a zero is still sent by write and
        /// copied by Replace1 and Replace2.
        /// </summary>
        public short fiendLv{ 
	set{
	    _fiendLv = value;
	    mark(6);
	}
	get{
	    return _fiendLv;
	}
}
public bool HasFiendRefreshTime() {return isMark(7);}
        public System.DateTime fiendRefreshTime{ 
	set{
	    _fiendRefreshTime = value;
	    mark(7);
	}
	get{
	    return _fiendRefreshTime;
	}
}
public bool HasChallengeNum() {return isMark(8);}
        public sbyte challengeNum{ 
	set{
	    _challengeNum = value;
	    mark(8);
	}
	get{
	    return _challengeNum;
	}
}
public bool HasLastChallengeNumRevTime() {return isMark(9);}
        public System.DateTime lastChallengeNumRevTime{ 
	set{
	    _lastChallengeNumRevTime = value;
	    mark(9);
	}
	get{
	    return _lastChallengeNumRevTime;
	}
}
public bool HasFiendHP() {return isMark(10);}
        public int fiendHP{ 
	set{
	    _fiendHP = value;
	    mark(10);
	}
	get{
	    return _fiendHP;
	}
}
public bool HasFiendMP() {return isMark(11);}
        public int fiendMP{ 
	set{
	    _fiendMP = value;
	    mark(11);
	}
	get{
	    return _fiendMP;
	}
}
public bool HasLevelID() {return isMark(12);}
        public int levelID{ 
	set{
	    _levelID = value;
	    mark(12);
	}
	get{
	    return _levelID;
	}
}
public override void read(GByteBuf buf) {
	// Stamps come before any field, so the isMark checks below see what the sender marked; the
	// field order here must match write exactly or later fields decode from the wrong bytes.
	readStamps(buf);
	if (isMark(6)) {
	    fiendLv = buf.ReadShort();
	}
	if (isMark(7)) {
	// The int of seconds is widened to long before multiplying by 1000, so 2,000,000,000 seconds
	// gives 2,000,000,000,000 ms without int overflow.
	fiendRefreshTime = new DateTime(1970, 1, 1).AddMilliseconds(((long)buf.ReadInt()) * 1000).AddMilliseconds(GProtocolFactory.OffsetMillisecond);
	}
	if (isMark(8)) {
	    // The sbyte cast reads the byte as signed, so 0xFF becomes -1.
	    challengeNum = (sbyte)buf.ReadByte();
	}
	if (isMark(9)) {
	lastChallengeNumRevTime = new DateTime(1970, 1, 1).AddMilliseconds(((long)buf.ReadInt()) * 1000).AddMilliseconds(GProtocolFactory.OffsetMillisecond);
	}
	if (isMark(10)) {
		// The tag picks the width: 1 reads a sign-extended byte (0xFF gives -1), 2 reads a short,
		// and any other tag reads a full int.
		fiendHP = 0;
		var __type__fiendHP = buf.ReadByte();
		if (__type__fiendHP == 1) {
			fiendHP = (sbyte)buf.ReadByte();
		} else if (__type__fiendHP == 2) {
			fiendHP = (short)buf.ReadShort();
		} else {
			fiendHP = buf.ReadInt();
		}
	}
	if (isMark(11)) {
		fiendMP = 0;
		var __type__fiendMP = buf.ReadByte();
		if (__type__fiendMP == 1) {
			fiendMP = (sbyte)buf.ReadByte();
		} else if (__type__fiendMP == 2) {
			fiendMP = (short)buf.ReadShort();
		} else {
			fiendMP = buf.ReadInt();
		}
	}
	if (isMark(12)) {
		levelID = 0;
		var __type__levelID = buf.ReadByte();
		if (__type__levelID == 1) {
			levelID = (sbyte)buf.ReadByte();
		} else if (__type__levelID == 2) {
			levelID = (short)buf.ReadShort();
		} else {
			levelID = buf.ReadInt();
		}
	}
}
public override void write(GByteBuf buf) {
	writeStamps(buf); 
	// Fields are written in the same order read consumes them, each only if marked.
	if (isMark(6)) {
	    basicWrite(buf, fiendLv);
	} 
	if (isMark(7)) {
	basicWrite(buf, fiendRefreshTime);
	} 
	if (isMark(8)) {
	    basicWrite(buf, challengeNum);
	} 
	if (isMark(9)) {
	basicWrite(buf, lastChallengeNumRevTime);
	} 
	if (isMark(10)) {
	basicWrite(buf, fiendHP);
	} 
	if (isMark(11)) {
	basicWrite(buf, fiendMP);
	} 
	if (isMark(12)) {
	basicWrite(buf, levelID);
	} 
}
/// <summary>
/// 12 is the highest field number this message uses.
/// </summary>
public override int maxFid() {
    return 12;
}
public override int cid() {
	return 41;
}
        /// <summary>
        /// The source is written into a fresh buffer and read back, so only the fields marked on
        /// from are decoded, and their setters mark them here.
        /// </summary>
        public void copyfrom(PPlayerFightFiend from) {
            GByteBuf bbuffer = new GByteBuf();
            from.write(bbuffer);
            read(bbuffer);
        }
        
        public override int GetHashCode() {
            return base.GetHashCode();
        }
        
        /// <summary>
        /// Fields marked on o overwrite this object's values and become marked here, while unmarked
        /// ones are left unchanged; a null o does nothing.
        /// </summary>
        public void Replace1(PPlayerFightFiend o) {
            if (o != null) {
                if (o.isMark(6)) {
                    fiendLv = o.fiendLv;
                }
                if (o.isMark(7)) {
                    fiendRefreshTime = o.fiendRefreshTime;
                }
                if (o.isMark(8)) {
                    challengeNum = o.challengeNum;
                }
                if (o.isMark(9)) {
                    lastChallengeNumRevTime = o.lastChallengeNumRevTime;
                }
                if (o.isMark(10)) {
                    fiendHP = o.fiendHP;
                }
                if (o.isMark(11)) {
                    fiendMP = o.fiendMP;
                }
                if (o.isMark(12)) {
                    levelID = o.levelID;
                }
            }
        }
        
        /// <summary>
        /// Uses the same logic as Replace1: only fields marked on o are copied, and a null o
        /// changes nothing.
        /// </summary>
        public void Replace2(PPlayerFightFiend o) {
            if (o != null) {
                if (o.isMark(6)) {
                    fiendLv = o.fiendLv;
                }
                if (o.isMark(7)) {
                    fiendRefreshTime = o.fiendRefreshTime;
                }
                if (o.isMark(8)) {
                    challengeNum = o.challengeNum;
                }
                if (o.isMark(9)) {
                    lastChallengeNumRevTime = o.lastChallengeNumRevTime;
                }
                if (o.isMark(10)) {
                    fiendHP = o.fiendHP;
                }
                if (o.isMark(11)) {
                    fiendMP = o.fiendMP;
                }
                if (o.isMark(12)) {
                    levelID = o.levelID;
                }
            }
        }
        
        public void Remove1(PPlayerFightFiend o) {
            if (o != null) {
            }
        }
}}
