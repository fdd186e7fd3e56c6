/*
 * Holds one arena opponent as six optional fields, numbered 1 for pid through 6 for
 * aranaBattlePoint, and moves it to and from a GByteBuf. Setters mark their field number, and
 * write and read handle the stamps first and then only the marked fields in ascending number, so
 * both must list fields in the same order. copyfrom rebuilds this object from another by a
 * write-then-read round trip, while Replace1 and Replace2 merge only the fields the other object
 * has marked.
 */
namespace com.tellaren.legend.net.protocol
{
	using System;
	using System.Collections.Generic;
	using com.tellaren.legend.net;
	using com.tellaren.legend.net.protocol;
	using g.net;
	using g.utils;
	
	public class PArenaEnemy : GProtocolClass
	{
		private sbyte[] _pid;
		
		public bool HasPid()
		{
			return isMark(1);
		}
		
		public sbyte[] pid
		{
			get
			{
				return _pid;
			}
			
			set
			{
				
				// Stores the given array itself rather than a copy; mark(1) is what lets write and
				// HasPid see it.
				this._pid = value;
				mark(1);
			}
			
		}
		
		private string _name;
		
		public bool HasName()
		{
			return isMark(2);
		}
		
		public String name
		{
			get
			{
				return _name;
			}
			
			set
			{
				
				this._name = value;
				mark(2);
			}
			
		}
		
		private int _ranking;
		
		public bool HasRanking()
		{
			return isMark(3);
		}
		
		public int ranking
		{
			get
			{
				return _ranking;
			}
			
			set
			{
				
				this._ranking = value;
				mark(3);
			}
			
		}
		
		private short _lv;
		
		public bool HasLv()
		{
			return isMark(4);
		}
		
		public short lv
		{
			get
			{
				return _lv;
			}
			
			set
			{
				
				this._lv = value;
				mark(4);
			}
			
		}
		
		private short _portrait;
		
		public bool HasPortrait()
		{
			return isMark(5);
		}
		
		public short portrait
		{
			get
			{
				return _portrait;
			}
			
			set
			{
				
				this._portrait = value;
				mark(5);
			}
			
		}
		
		private int _aranaBattlePoint;
		
		public bool HasAranaBattlePoint()
		{
			return isMark(6);
		}
		
		public int aranaBattlePoint
		{
			get
			{
				return _aranaBattlePoint;
			}
			
			set
			{
				
				this._aranaBattlePoint = value;
				mark(6);
			}
			
		}
		
		public Dictionary<int, Object> delegateFunctions = new Dictionary<int, Object>();
		
		public PArenaEnemy()
		{
		}
		
		public override void  read(GByteBuf buf)
		{
			readStamps(buf);
			if (isMark(1))
			{
				// Length-prefixed: a short count, then that many signed bytes.
				short size = buf.ReadShort();
				this.pid = buf.ReadSBytes(size);
			}
			if (isMark(2))
			{
				this.name = buf.ReadString();
			}
			if (isMark(3))
			{
				// The size byte selects the width: 1 gives one signed byte (255 reads as -1), 2
				// gives a short, and anything else gives a full int.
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
				this.ranking = _int;
			}
			if (isMark(4))
			{
				this.lv = System.Convert.ToInt16(buf.ReadShort());
			}
			if (isMark(5))
			{
				this.portrait = System.Convert.ToInt16(buf.ReadShort());
			}
			if (isMark(6))
			{
				// Same size-prefixed decoding as ranking.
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
				this.aranaBattlePoint = _int;
			}
		}
		
		public override void  write(GByteBuf buf)
		{
			writeStamps(buf);
			if (isMark(1))
			{
				basicWrite(buf, this.pid);
			}
			if (isMark(2))
			{
				basicWrite(buf, this.name);
			}
			if (isMark(3))
			{
				basicWrite(buf, this.ranking);
			}
			if (isMark(4))
			{
				basicWrite(buf, this.lv);
			}
			if (isMark(5))
			{
				basicWrite(buf, this.portrait);
			}
			if (isMark(6))
			{
				basicWrite(buf, this.aranaBattlePoint);
			}
		}
		
		/// <summary>
		/// Equals the highest field number, 6.
		/// </summary>
		public override int maxFid()
		{
			return 6;
		}
		
		public override int cid()
		{
			return 23;
		}
		
		/// <summary>
		/// Only fields marked on from pass through the buffer, so read assigns nothing else here.
		/// </summary>
		public void  copyfrom(PArenaEnemy from)
		{
			GByteBuf buf = new GByteBuf();
			from.write(buf);
			read(buf);
		}
		
		/// <summary>
		/// Defers to the base class hash; none of the fields take part.
		/// </summary>
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
		
		/// <summary>
		/// Copies each field marked on o and nothing else; a null o is ignored. pid ends up sharing
		/// o's array.
		/// </summary>
		public void  Replace1(PArenaEnemy o)
		{
			if (o != null)
			{
				if (o.isMark(1))
				{
					this.pid = o.pid;
				}
				if (o.isMark(2))
				{
					this.name = System.Convert.ToString(o.name);
				}
				if (o.isMark(3))
				{
					this.ranking = System.Convert.ToInt32(o.ranking);
				}
				if (o.isMark(4))
				{
					this.lv = System.Convert.ToInt16(o.lv);
				}
				if (o.isMark(5))
				{
					this.portrait = System.Convert.ToInt16(o.portrait);
				}
				if (o.isMark(6))
				{
					this.aranaBattlePoint = System.Convert.ToInt32(o.aranaBattlePoint);
				}
			}
		}
		
		/// <summary>
		/// Same merge as Replace1 without the Convert calls, which return the same values for these
		/// types.
		/// </summary>
		public void  Replace2(PArenaEnemy o)
		{
			if (o != null)
			{
				if (o.isMark(1))
				{
					this.pid = o.pid;
				}
				if (o.isMark(2))
				{
					this.name = o.name;
				}
				if (o.isMark(3))
				{
					this.ranking = o.ranking;
				}
				if (o.isMark(4))
				{
					this.lv = o.lv;
				}
				if (o.isMark(5))
				{
					this.portrait = o.portrait;
				}
				if (o.isMark(6))
				{
					this.aranaBattlePoint = o.aranaBattlePoint;
				}
			}
		}
		
		public void  Remove1(PArenaEnemy o)
		{
			if (o != null)
			{
			}
		}
	}
}
