/*
 * Holds a character id and two percentage values, all width-tagged ints that their setters mark
 * and that are encoded in id, hpPct, mpPct order. Identity is the id alone: Equals and GetHashCode
 * ignore hpPct and mpPct, so IndexOf or hash lookups match entries by id. Replace1 and Replace2
 * copy every marked field across.
 */
using System;
using System.Collections.Generic;
using g.net;
using g.utils;
using com.tellaren.legend.net.protocol;

namespace com.tellaren.legend.net.protocol {
	public class PDungeonCharacter : GProtocolClass {
		public Dictionary<int, object> delegateFunctions = new Dictionary<int, object>();
		public PDungeonCharacter () {
		}
		public bool HasId() {
			return isMark(EId);
		}
		public int id {
			get { return _id; }
			set { _id = value; mark(EId); }
		}
		
		public bool HasHpPct() {
			return isMark(EHpPct);
		}
		public int hpPct {
			get { return _hpPct; }
			set { _hpPct = value; mark(EHpPct); }
		}
		
		public bool HasMpPct() {
			return isMark(EMpPct);
		}
		public int mpPct {
			get { return _mpPct; }
			set { _mpPct = value; mark(EMpPct); }
		}
		
		public override void read(GByteBuf buf) {
			readStamps(buf);

			if (isMark(EId)) {
				int _t = 0;
				byte mask = buf.ReadByte();
				// mask 1 reads a signed byte, 2 a short, and anything else an int; the value
				// widens to int in every case.
				if (mask==1) _t = (SByte)buf.ReadByte();
				else if (mask==2) _t = (Int16)buf.ReadShort();
				else  _t = (int)buf.ReadInt();
				id = (int)_t;
			}
			if (isMark(EHpPct)) {
				int _t = 0;
				byte mask = buf.ReadByte();
				if (mask==1) _t = (SByte)buf.ReadByte();
				else if (mask==2) _t = (Int16)buf.ReadShort();
				else  _t = (int)buf.ReadInt();
				hpPct = (int)_t;
			}
			if (isMark(EMpPct)) {
				int _t = 0;
				byte mask = buf.ReadByte();
				if (mask==1) _t = (SByte)buf.ReadByte();
				else if (mask==2) _t = (Int16)buf.ReadShort();
				else  _t = (int)buf.ReadInt();
				mpPct = (int)_t;
			}
		}
		
		public override void write(GByteBuf buf) {
			writeStamps(buf);

			if (isMark(EId)) {
				basicWrite(buf, id);
			}
			if (isMark(EHpPct)) {
				basicWrite(buf, hpPct);
			}
			if (isMark(EMpPct)) {
				basicWrite(buf, mpPct);
			}
		}

		public override int maxFid() { return MaxFid; }
		public override int cid() { return CID; }

		/// <summary>
		/// The copy goes through write and then read, carrying over only the fields marked on from.
		/// </summary>
		public void copyfrom(PDungeonCharacter from) {
			GByteBuf buf = new GByteBuf();
			from.write(buf);
			read(buf);
		}

		public override int GetHashCode() {
			int hc = 17;
			// For example, id 3 gives 17*37+3 = 632; equal ids always give equal hashes, as Equals
			// requires.
			hc = hc*37 + id;
			return hc;
		}
		public override bool Equals(object obj) {
			if(obj is PDungeonCharacter) {
				PDungeonCharacter o = (PDungeonCharacter)obj;
				// The percentages are not compared, so two snapshots of the same id with different
				// hpPct are still Equal.
				if(id != o.id) return false;
				return true;
			}
			return false;
		}
				public void Replace1(PDungeonCharacter o) {
			if(o != null) {
				if(o.isMark(EId))
					id = o.id;
				if(o.isMark(EHpPct))
					hpPct = o.hpPct;
				if(o.isMark(EMpPct))
					mpPct = o.mpPct;
			}
		}

		public void Replace2(PDungeonCharacter o) {
			if(o != null) {
				if(o.isMark(EId))
					id = o.id;
				if(o.isMark(EHpPct))
					hpPct = o.hpPct;
				if(o.isMark(EMpPct))
					mpPct = o.mpPct;
			}
		}
		/// <summary>
		/// Nothing is removed, since the class has no list fields.
		/// </summary>
		public void Remove1(PDungeonCharacter o) {
			if(o != null) {
			}
		}

		private const int EId = 1;
		private const int EHpPct = 2;
		private const int EMpPct = 3;
		private const int MaxFid = 3;
		private const int CID = 20;

		private int _id;
		private int _hpPct;
		private int _mpPct;
	}
}
