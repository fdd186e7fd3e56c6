/*
 * Holds one arena battle report as twelve optional fields and moves it to and from a GByteBuf.
 * Each property setter records its field number with mark, and the Has methods query that record,
 * so a field counts as present only once it is assigned, by code or by read. write emits the
 * stamps and then each marked field in ascending field number; read consumes the stamps and then
 * the marked fields in that same order, so the two must change together. copyfrom, Replace1 and
 * Replace2 merge another report into this one, and equality and hashing rest on battleId alone.
 */
namespace com.tellaren.legend.net.protocol
{
	using System;
	using System.Collections.Generic;
	using com.tellaren.legend.net;
	using com.tellaren.legend.net.protocol;
	using g.net;
	using g.utils;
	
	public class PArenaBattleReport : GProtocolClass
	{
		/// <summary>
		/// Field numbers run from battleId as 1 to rankingAfter as 12 and must agree across each
		/// setter, read, write and both Replace methods.
		/// </summary>
		private string _battleId;
		
		public bool HasBattleId()
		{
			return isMark(1);
		}
		
		public String battleId
		{
			get
			{
				return _battleId;
			}
			
			set
			{
				
				this._battleId = value;
				// Marking is what makes HasBattleId true and makes write include the field; a
				// value stored straight into _battleId would be skipped.
				mark(1);
			}
			
		}
		
		private bool _attacker;
		
		public bool HasAttacker()
		{
			return isMark(2);
		}
		
		public bool attacker
		{
			get
			{
				return _attacker;
			}
			
			set
			{
				
				this._attacker = value;
				mark(2);
			}
			
		}
		
		private string _targetName;
		
		public bool HasTargetName()
		{
			return isMark(3);
		}
		
		public String targetName
		{
			get
			{
				return _targetName;
			}
			
			set
			{
				
				this._targetName = value;
				mark(3);
			}
			
		}
		
		private int _targetRanking;
		
		public bool HasTargetRanking()
		{
			return isMark(4);
		}
		
		public int targetRanking
		{
			get
			{
				return _targetRanking;
			}
			
			set
			{
				
				this._targetRanking = value;
				mark(4);
			}
			
		}
		
		private DateTime _time;
		
		public bool HasTime()
		{
			return isMark(5);
		}
		
		public DateTime time
		{
			get
			{
				return _time;
			}
			
			set
			{
				
				this._time = value;
				mark(5);
			}
			
		}
		
		private bool _result;
		
		public bool HasResult()
		{
			return isMark(6);
		}
		
		public bool result
		{
			get
			{
				return _result;
			}
			
			set
			{
				
				this._result = value;
				mark(6);
			}
			
		}
		
		/// <summary>
		/// Held by reference: the setter and the Replace methods store the given array itself, so
		/// later changes to that array show through here.
		/// </summary>
		private sbyte[] _targetId;
		
		public bool HasTargetId()
		{
			return isMark(7);
		}
		
		public sbyte[] targetId
		{
			get
			{
				return _targetId;
			}
			
			set
			{
				
				this._targetId = value;
				mark(7);
			}
			
		}
		
		private short _arenaPortrait;
		
		public bool HasArenaPortrait()
		{
			return isMark(8);
		}
		
		public short arenaPortrait
		{
			get
			{
				return _arenaPortrait;
			}
			
			set
			{
				
				this._arenaPortrait = value;
				mark(8);
			}
			
		}
		
		private int _rankingBefore;
		
		public bool HasRankingBefore()
		{
			return isMark(9);
		}
		
		public int rankingBefore
		{
			get
			{
				return _rankingBefore;
			}
			
			set
			{
				
				this._rankingBefore = value;
				mark(9);
			}
			
		}
		
		private int _targetBattlepoint;
		
		public bool HasTargetBattlepoint()
		{
			return isMark(10);
		}
		
		public int targetBattlepoint
		{
			get
			{
				return _targetBattlepoint;
			}
			
			set
			{
				
				this._targetBattlepoint = value;
				mark(10);
			}
			
		}
		
		private short _targetLv;
		
		public bool HasTargetLv()
		{
			return isMark(11);
		}
		
		public short targetLv
		{
			get
			{
				return _targetLv;
			}
			
			set
			{
				
				this._targetLv = value;
				mark(11);
			}
			
		}
		
		private int _rankingAfter;
		
		public bool HasRankingAfter()
		{
			return isMark(12);
		}
		
		public int rankingAfter
		{
			get
			{
				return _rankingAfter;
			}
			
			set
			{
				
				this._rankingAfter = value;
				mark(12);
			}
			
		}
		
		public Dictionary<int, Object> delegateFunctions = new Dictionary<int, Object>();
		
		public PArenaBattleReport()
		{
		}
		
		/// <summary>
		/// The isMark checks below depend on the stamps readStamps consumes; each field's bytes are
		/// then taken only when it is marked, in ascending field number. Assigning through the
		/// properties marks each field again as it is read.
		/// </summary>
		public override void  read(GByteBuf buf)
		{
			readStamps(buf);
			if (isMark(1))
			{
				this.battleId = buf.ReadString();
			}
			if (isMark(2))
			{
				this.attacker = buf.ReadBool();
			}
			if (isMark(3))
			{
				this.targetName = buf.ReadString();
			}
			if (isMark(4))
			{
				// Integers arrive as a size byte, then the value: 1 means one byte taken as
				// signed, 2 means a short, and any other size means a full int. For example, size
				// 1 followed by byte 255 gives -1.
				int _int = 0;
				byte l_byte = System.Convert.ToByte(buf.ReadByte());
				if (System.Convert.ToInt16(l_byte) == 1)
				{
					_int = System.Convert.ToInt32((sbyte) Convert.ToByte(buf.ReadByte()));
				}
				else if (System.Convert.ToInt16(l_byte) == 2)
				{
					_int = System.Convert.ToInt32(System.Convert.ToInt32(buf.ReadShort()));
				}
				else
				{
					_int = System.Convert.ToInt32((int) Convert.ToInt32(buf.ReadInt()));
				}
				this.targetRanking = _int;
			}
			if (isMark(5))
			{
				// The wire carries whole seconds since 1970-01-01 as an int. The product is taken
				// as a long, so 3,000,000 s becomes 3,000,000,000 ms without passing int's limit.
				// GProtocolFactory.OffsetMillisecond is then added as a shift, so 86,400 with a
				// zero offset reads as 1970-01-02 00:00.
				DateTime dt = new DateTime(1970, 1, 1);
				DateTime value = dt.AddMilliseconds(System.Convert.ToDouble((Convert.ToInt64(buf.ReadInt()) * 1000))).AddMilliseconds(GProtocolFactory.OffsetMillisecond);
				this.time = value;
			}
			if (isMark(6))
			{
				this.result = buf.ReadBool();
			}
			if (isMark(7))
			{
				// A short length comes first, then that many signed bytes.
				short size = buf.ReadShort();
				this.targetId = buf.ReadSBytes(size);
			}
			if (isMark(8))
			{
				this.arenaPortrait = System.Convert.ToInt16(buf.ReadShort());
			}
			if (isMark(9))
			{
				// Same size-prefixed decoding as targetRanking; fields 10 and 12 repeat it.
				int _int = 0;
				byte l_byte = System.Convert.ToByte(buf.ReadByte());
				if (System.Convert.ToInt16(l_byte) == 1)
				{
					_int = System.Convert.ToInt32((sbyte) Convert.ToByte(buf.ReadByte()));
				}
				else if (System.Convert.ToInt16(l_byte) == 2)
				{
					_int = System.Convert.ToInt32(System.Convert.ToInt32(buf.ReadShort()));
				}
				else
				{
					_int = System.Convert.ToInt32((int) Convert.ToInt32(buf.ReadInt()));
				}
				this.rankingBefore = _int;
			}
			if (isMark(10))
			{
				int _int = 0;
				byte l_byte = System.Convert.ToByte(buf.ReadByte());
				if (System.Convert.ToInt16(l_byte) == 1)
				{
					_int = System.Convert.ToInt32((sbyte) Convert.ToByte(buf.ReadByte()));
				}
				else if (System.Convert.ToInt16(l_byte) == 2)
				{
					_int = System.Convert.ToInt32(System.Convert.ToInt32(buf.ReadShort()));
				}
				else
				{
					_int = System.Convert.ToInt32((int) Convert.ToInt32(buf.ReadInt()));
				}
				this.targetBattlepoint = _int;
			}
			if (isMark(11))
			{
				this.targetLv = System.Convert.ToInt16(buf.ReadShort());
			}
			if (isMark(12))
			{
				int _int = 0;
				byte l_byte = System.Convert.ToByte(buf.ReadByte());
				if (System.Convert.ToInt16(l_byte) == 1)
				{
					_int = System.Convert.ToInt32((sbyte) Convert.ToByte(buf.ReadByte()));
				}
				else if (System.Convert.ToInt16(l_byte) == 2)
				{
					_int = System.Convert.ToInt32(System.Convert.ToInt32(buf.ReadShort()));
				}
				else
				{
					_int = System.Convert.ToInt32((int) Convert.ToInt32(buf.ReadInt()));
				}
				this.rankingAfter = _int;
			}
		}
		
		/// <summary>
		/// The order here must match read, because an unmarked field writes nothing. The reader
		/// learns what follows only from the stamps written first.
		/// </summary>
		public override void  write(GByteBuf buf)
		{
			writeStamps(buf);
			if (isMark(1))
			{
				basicWrite(buf, this.battleId);
			}
			if (isMark(2))
			{
				basicWrite(buf, this.attacker);
			}
			if (isMark(3))
			{
				basicWrite(buf, this.targetName);
			}
			if (isMark(4))
			{
				basicWrite(buf, this.targetRanking);
			}
			if (isMark(5))
			{
				basicWrite(buf, this.time);
			}
			if (isMark(6))
			{
				basicWrite(buf, this.result);
			}
			if (isMark(7))
			{
				basicWrite(buf, this.targetId);
			}
			if (isMark(8))
			{
				basicWrite(buf, this.arenaPortrait);
			}
			if (isMark(9))
			{
				basicWrite(buf, this.rankingBefore);
			}
			if (isMark(10))
			{
				basicWrite(buf, this.targetBattlepoint);
			}
			if (isMark(11))
			{
				basicWrite(buf, this.targetLv);
			}
			if (isMark(12))
			{
				basicWrite(buf, this.rankingAfter);
			}
		}
		
		/// <summary>
		/// Kept equal to the highest field number, 12.
		/// </summary>
		public override int maxFid()
		{
			return 12;
		}
		
		/// <summary>
		/// Class number for this message type; it differs from the 23 and 12 returned by the other
		/// classes here.
		/// </summary>
		public override int cid()
		{
			return 31;
		}
		
		/// <summary>
		/// Copies by serializing from and reading the bytes back. Fields not marked on from are
		/// never written, so read never assigns them here.
		/// </summary>
		public void  copyfrom(PArenaBattleReport from)
		{
			GByteBuf buf = new GByteBuf();
			from.write(buf);
			read(buf);
		}
		
		/// <summary>
		/// 17*37 = 629, plus battleId's hash, so a report without a battleId hashes to 629.
		/// </summary>
		public override int GetHashCode()
		{
			int result = 17;
			result = 37 * result + (battleId == null ? 0 : ((System.Object) battleId).GetHashCode());
			return result;
		}
		
		/// <summary>
		/// Equal when both battleId values match, including both null; all other fields are
		/// ignored, and an object of another type is never equal.
		/// </summary>
		public override bool Equals(System.Object obj)
		{
			if (obj is PArenaBattleReport)
			{
				PArenaBattleReport o = (PArenaBattleReport) obj;
				if (battleId != System.Convert.ToString(o.battleId))
				{
					if (battleId == null || o.battleId == null)
					{
						return false;
					}
					if (!((System.Object) battleId).Equals(o.battleId))
					{
						return false;
					}
				}
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Overwrites this report with each field marked on o and leaves the rest untouched; a null
		/// o changes nothing. The Convert calls return the same value for these types.
		/// </summary>
		public void  Replace1(PArenaBattleReport o)
		{
			if (o != null)
			{
				if (o.isMark(1))
				{
					this.battleId = System.Convert.ToString(o.battleId);
				}
				if (o.isMark(2))
				{
					this.attacker = System.Convert.ToBoolean(o.attacker);
				}
				if (o.isMark(3))
				{
					this.targetName = System.Convert.ToString(o.targetName);
				}
				if (o.isMark(4))
				{
					this.targetRanking = System.Convert.ToInt32(o.targetRanking);
				}
				if (o.isMark(5))
				{
					this.time = o.time;
				}
				if (o.isMark(6))
				{
					this.result = System.Convert.ToBoolean(o.result);
				}
				if (o.isMark(7))
				{
					this.targetId = o.targetId;
				}
				if (o.isMark(8))
				{
					this.arenaPortrait = System.Convert.ToInt16(o.arenaPortrait);
				}
				if (o.isMark(9))
				{
					this.rankingBefore = System.Convert.ToInt32(o.rankingBefore);
				}
				if (o.isMark(10))
				{
					this.targetBattlepoint = System.Convert.ToInt32(o.targetBattlepoint);
				}
				if (o.isMark(11))
				{
					this.targetLv = System.Convert.ToInt16(o.targetLv);
				}
				if (o.isMark(12))
				{
					this.rankingAfter = System.Convert.ToInt32(o.rankingAfter);
				}
			}
		}
		
		/// <summary>
		/// Same merge as Replace1 with plain assignment; afterwards targetId shares o's array.
		/// </summary>
		public void  Replace2(PArenaBattleReport o)
		{
			if (o != null)
			{
				if (o.isMark(1))
				{
					this.battleId = o.battleId;
				}
				if (o.isMark(2))
				{
					this.attacker = o.attacker;
				}
				if (o.isMark(3))
				{
					this.targetName = o.targetName;
				}
				if (o.isMark(4))
				{
					this.targetRanking = o.targetRanking;
				}
				if (o.isMark(5))
				{
					this.time = o.time;
				}
				if (o.isMark(6))
				{
					this.result = o.result;
				}
				if (o.isMark(7))
				{
					this.targetId = o.targetId;
				}
				if (o.isMark(8))
				{
					this.arenaPortrait = o.arenaPortrait;
				}
				if (o.isMark(9))
				{
					this.rankingBefore = o.rankingBefore;
				}
				if (o.isMark(10))
				{
					this.targetBattlepoint = o.targetBattlepoint;
				}
				if (o.isMark(11))
				{
					this.targetLv = o.targetLv;
				}
				if (o.isMark(12))
				{
					this.rankingAfter = o.rankingAfter;
				}
			}
		}
		
		public void  Remove1(PArenaBattleReport o)
		{
			if (o != null)
			{
			}
		}
	}
}
