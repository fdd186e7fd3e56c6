/*
 * Carries three optional fields: a wave and a position, each a single signed byte, and an item id
 * as a width-tagged int. Each setter marks its field, write emits only the marked fields after the
 * stamps, and read decodes them in the same order.
 */
using System;
using g.net;
using g.utils;
using com.tellaren.legend.net.protocol;

namespace com.tellaren.legend.net.protocol {
	public class PDrop : GProtocolClass {
		public PDrop () {
		}
		public sbyte wave {
			get { return _wave; }
			set { _wave = value; mark(EWave); }
		}
		
		public sbyte position {
			get { return _position; }
			set { _position = value; mark(EPosition); }
		}
		
		public int itemId {
			get { return _itemId; }
			set { _itemId = value; mark(EItemId); }
		}
		
		public override void read(GByteBuf buf) {
			readStamps(buf);

			if (isMark(EWave)) {
				wave = (SByte)buf.ReadByte();
			}
			if (isMark(EPosition)) {
				position = (SByte)buf.ReadByte();
			}
			if (isMark(EItemId)) {
				int _t = 0;
				byte mask = buf.ReadByte();
				// mask 1 reads a signed byte, 2 a short, and anything else an int; for example,
				// mask 1 with byte 200 becomes -56 after the SByte cast.
				if (mask==1) _t = (SByte)buf.ReadByte();
				else if (mask==2) _t = (Int16)buf.ReadShort();
				else  _t = (int)buf.ReadInt();
				itemId = (int)_t;
			}
		}
		
		public override void write(GByteBuf buf) {
			writeStamps(buf);

			if (isMark(EWave)) {
				basicWrite(buf, wave);
			}
			if (isMark(EPosition)) {
				basicWrite(buf, position);
			}
			if (isMark(EItemId)) {
				basicWrite(buf, itemId);
			}
		}

		public override int maxFid() { return MaxFid; }
		public override int cid() { return CID; }

		/// <summary>
		/// Clones through a write-then-read round trip, so only the fields marked on from carry
		/// over.
		/// </summary>
		public void copyfrom(PDrop from) {
			GByteBuf buf = new GByteBuf();
			from.write(buf);
			read(buf);
		}

		public override int GetHashCode() {
			return base.GetHashCode();
		}
				/// <summary>
				/// Replace1 and Replace2 behave identically here because there are no lists to
				/// merge, and Remove1 has nothing to remove.
				/// </summary>
				public void Replace1(PDrop o) {
			if(o != null) {
				if(o.isMark(EWave))
					wave = o.wave;
				if(o.isMark(EPosition))
					position = o.position;
				if(o.isMark(EItemId))
					itemId = o.itemId;
			}
		}

		public void Replace2(PDrop o) {
			if(o != null) {
				if(o.isMark(EWave))
					wave = o.wave;
				if(o.isMark(EPosition))
					position = o.position;
				if(o.isMark(EItemId))
					itemId = o.itemId;
			}
		}
		public void Remove1(PDrop o) {
			if(o != null) {
			}
		}

		private const int EWave = 1;
		private const int EPosition = 2;
		private const int EItemId = 3;
		private const int MaxFid = 3;
		private const int CID = 22;

		private sbyte _wave;
		private sbyte _position;
		private int _itemId;
	}
}
