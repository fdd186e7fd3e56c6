/*
 * Holds four optional fields: a width-tagged int bufId and bufCid, plus two fixed 16-bit values.
 * Each is marked by its setter and encoded only when marked. Equality and hashing depend on bufId
 * alone, so collection lookups treat instances with the same bufId as one entry even when their
 * other fields differ. Replace1 and Replace2 both copy marked fields, and Remove1 does nothing.
 */
using System;
using System.Collections.Generic;
using g.net;
using g.utils;
using com.tellaren.legend.net.protocol;

namespace com.tellaren.legend.net.protocol {
	public class PDungeonBuf : GProtocolClass {
		public Dictionary<int, object> delegateFunctions = new Dictionary<int, object>();
		public PDungeonBuf () {
		}
		public bool HasBufId() {
			return isMark(EBufId);
		}
		public int bufId {
			get { return _bufId; }
			set { _bufId = value; mark(EBufId); }
		}
		
		public bool HasBufVal() {
			return isMark(EBufVal);
		}
		public Int16 bufVal {
			get { return _bufVal; }
			set { _bufVal = value; mark(EBufVal); }
		}
		
		public bool HasBufCid() {
			return isMark(EBufCid);
		}
		public int bufCid {
			get { return _bufCid; }
			set { _bufCid = value; mark(EBufCid); }
		}
		
		public bool HasBufRound() {
			return isMark(EBufRound);
		}
		public Int16 bufRound {
			get { return _bufRound; }
			set { _bufRound = value; mark(EBufRound); }
		}
		
		public override void read(GByteBuf buf) {
			readStamps(buf);

			// mask 1 reads a signed byte, 2 a short, and anything else an int; for example, mask 1
			// with byte 255 yields -1.
			if (isMark(EBufId)) {
				int _t = 0;
				byte mask = buf.ReadByte();
				if (mask==1) _t = (SByte)buf.ReadByte();
				else if (mask==2) _t = (Int16)buf.ReadShort();
				else  _t = (int)buf.ReadInt();
				bufId = (int)_t;
			}
			if (isMark(EBufVal)) {
				// bufVal and bufRound are always two bytes with no width tag, unlike the int
				// fields.
				bufVal = (Int16)buf.ReadShort();
			}
			if (isMark(EBufCid)) {
				int _t = 0;
				byte mask = buf.ReadByte();
				if (mask==1) _t = (SByte)buf.ReadByte();
				else if (mask==2) _t = (Int16)buf.ReadShort();
				else  _t = (int)buf.ReadInt();
				bufCid = (int)_t;
			}
			if (isMark(EBufRound)) {
				bufRound = (Int16)buf.ReadShort();
			}
		}
		
		public override void write(GByteBuf buf) {
			writeStamps(buf);

			if (isMark(EBufId)) {
				basicWrite(buf, bufId);
			}
			if (isMark(EBufVal)) {
				basicWrite(buf, bufVal);
			}
			if (isMark(EBufCid)) {
				basicWrite(buf, bufCid);
			}
			if (isMark(EBufRound)) {
				basicWrite(buf, bufRound);
			}
		}

		public override int maxFid() { return MaxFid; }
		public override int cid() { return CID; }

		public void copyfrom(PDungeonBuf from) {
			GByteBuf buf = new GByteBuf();
			from.write(buf);
			read(buf);
		}

		public override int GetHashCode() {
			// The hash uses only bufId, which matches Equals; for example, bufId 5 gives 17*37+5 =
			// 634.
			int hc = 17;
			hc = hc*37 + bufId;
			return hc;
		}
		public override bool Equals(object obj) {
			// Any other type, including null, is unequal. Marks are ignored, so an instance whose
			// bufId was never set compares as bufId 0.
			if(obj is PDungeonBuf) {
				PDungeonBuf o = (PDungeonBuf)obj;
				if(bufId != o.bufId) return false;
				return true;
			}
			return false;
		}
				public void Replace1(PDungeonBuf o) {
			if(o != null) {
				if(o.isMark(EBufId))
					bufId = o.bufId;
				if(o.isMark(EBufVal))
					bufVal = o.bufVal;
				if(o.isMark(EBufCid))
					bufCid = o.bufCid;
				if(o.isMark(EBufRound))
					bufRound = o.bufRound;
			}
		}

		public void Replace2(PDungeonBuf o) {
			if(o != null) {
				if(o.isMark(EBufId))
					bufId = o.bufId;
				if(o.isMark(EBufVal))
					bufVal = o.bufVal;
				if(o.isMark(EBufCid))
					bufCid = o.bufCid;
				if(o.isMark(EBufRound))
					bufRound = o.bufRound;
			}
		}
		public void Remove1(PDungeonBuf o) {
			if(o != null) {
			}
		}

		/// <summary>
		/// Field indices for mark and isMark; MaxFid equals the largest of them, 4.
		/// </summary>
		private const int EBufId = 1;
		private const int EBufVal = 2;
		private const int EBufCid = 3;
		private const int EBufRound = 4;
		private const int MaxFid = 4;
		private const int CID = 21;

		private int _bufId;
		private Int16 _bufVal;
		private int _bufCid;
		private Int16 _bufRound;
	}
}
