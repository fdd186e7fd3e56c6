/*
 * Holds an optional ranking, an array of PDungeonPlayer objects and an int ver, each marked when
 * set. read and write walk them in the same order after the stamps: the ints use a width-tag byte,
 * and the array uses a 16-bit count with a null check per element. Unlike the list-holding
 * messages, Replace2 here replaces the array by reference instead of merging, and Remove1 does
 * nothing.
 */
using System;
using System.Collections.Generic;
using g.net;
using g.utils;
using com.tellaren.legend.net.protocol;

namespace com.tellaren.legend.net.protocol {
	public class PDungeon : GProtocolClass {
		public Dictionary<int, object> delegateFunctions = new Dictionary<int, object>();
		public PDungeon () {
		}
		public bool HasMyRanking() {
			return isMark(EMyRanking);
		}
		public int myRanking {
			get { return _myRanking; }
			set { _myRanking = value; mark(EMyRanking); }
		}
		
		public bool HasDungeonPlayers() {
			return isMark(EDungeonPlayers);
		}
		public PDungeonPlayer[] dungeonPlayers {
			get { return _dungeonPlayers; }
			set { _dungeonPlayers = value; mark(EDungeonPlayers); }
		}
		
		public bool HasVer() {
			return isMark(EVer);
		}
		public int ver {
			get { return _ver; }
			set { _ver = value; mark(EVer); }
		}
		
		public override void read(GByteBuf buf) {
			readStamps(buf);

			if (isMark(EMyRanking)) {
				int _t = 0;
				byte mask = buf.ReadByte();
				// Width tag: 1 means signed byte, 2 means short, and anything else means a full
				// int; the result widens to int either way.
				if (mask==1) _t = (SByte)buf.ReadByte();
				else if (mask==2) _t = (Int16)buf.ReadShort();
				else  _t = (int)buf.ReadInt();
				myRanking = (int)_t;
			}
			if(isMark(EDungeonPlayers)) {
				Int16 __size = buf.ReadShort();
				// A fixed-length array is allocated from the count, and null elements stay null,
				// so the array length always equals __size.
				dungeonPlayers = new PDungeonPlayer[__size];
				for(int __loop = 0; __loop < __size; ++__loop) {
					PDungeonPlayer __element = null;
					if(!isNullGProtocolClass(buf)) {
						__element = new PDungeonPlayer();
						__element.read(buf);
					}
					dungeonPlayers[__loop] = __element;
				}
			}
			if (isMark(EVer)) {
				int _t = 0;
				byte mask = buf.ReadByte();
				if (mask==1) _t = (SByte)buf.ReadByte();
				else if (mask==2) _t = (Int16)buf.ReadShort();
				else  _t = (int)buf.ReadInt();
				ver = (int)_t;
			}
		}
		
		public override void write(GByteBuf buf) {
			writeStamps(buf);

			if (isMark(EMyRanking)) {
				basicWrite(buf, myRanking);
			}
			if(isMark(EDungeonPlayers)) {
				// The cast is a reference conversion through array covariance, so no copy of the
				// array is made.
				basicWrite(buf, (GProtocolClass[])dungeonPlayers);
			}
			if (isMark(EVer)) {
				basicWrite(buf, ver);
			}
		}

		public override int maxFid() { return MaxFid; }
		public override int cid() { return CID; }

		/// <summary>
		/// The round trip through a fresh buffer yields new PDungeonPlayer instances rather than
		/// sharing from's.
		/// </summary>
		public void copyfrom(PDungeon from) {
			GByteBuf buf = new GByteBuf();
			from.write(buf);
			read(buf);
		}

		public override int GetHashCode() {
			return base.GetHashCode();
		}
				public void Replace1(PDungeon o) {
			if(o != null) {
				if(o.isMark(EMyRanking))
					myRanking = o.myRanking;
				// Both Replace methods take o's array itself, so later changes to its elements
				// show through both objects.
				if(o.isMark(EDungeonPlayers))
					dungeonPlayers = o.dungeonPlayers;
				if(o.isMark(EVer))
					ver = o.ver;
			}
		}

		public void Replace2(PDungeon o) {
			if(o != null) {
				if(o.isMark(EMyRanking))
					myRanking = o.myRanking;
				if(o.isMark(EDungeonPlayers))
					dungeonPlayers = o.dungeonPlayers;
				if(o.isMark(EVer))
					ver = o.ver;
			}
		}
		public void Remove1(PDungeon o) {
			if(o != null) {
			}
		}

		private const int EMyRanking = 1;
		private const int EDungeonPlayers = 2;
		private const int EVer = 3;
		private const int MaxFid = 3;
		private const int CID = 29;

		private int _myRanking;
		private PDungeonPlayer[] _dungeonPlayers;
		private int _ver;
	}
}
