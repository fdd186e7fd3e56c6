/*
 * Holds one battle formation as nine optional fields, numbered 1 to 9: an id, a leader, six member
 * slots member0 to member5, and an ftype. Setters mark their field number. write and read exchange
 * the stamps and then only the marked fields in ascending number, so a formation with only some
 * slots set sends only those. Every field but ftype uses the same size-prefixed integer decoding
 * on read. Equality and hashing depend on id alone, and copyfrom, Replace1 and Replace2 bring in
 * only the fields the source has marked.
 */
namespace com.tellaren.legend.net.protocol
{
	using System;
	using System.Collections.Generic;
	using com.tellaren.legend.net;
	using com.tellaren.legend.net.protocol;
	using g.net;
	using g.utils;
	
	public class PBattleFormation : GProtocolClass
	{
		private int _id;
		
		public bool HasId()
		{
			return isMark(1);
		}
		
		public int id
		{
			get
			{
				return _id;
			}
			
			set
			{
				
				this._id = value;
				mark(1);
			}
			
		}
		
		private int _leader;
		
		public bool HasLeader()
		{
			return isMark(2);
		}
		
		public int leader
		{
			get
			{
				return _leader;
			}
			
			set
			{
				
				this._leader = value;
				mark(2);
			}
			
		}
		
		/// <summary>
		/// Member slots map to field numbers 3 through 8 in order; a slot never assigned stays
		/// unmarked and is left out by write.
		/// </summary>
		private int _member0;
		
		public bool HasMember0()
		{
			return isMark(3);
		}
		
		public int member0
		{
			get
			{
				return _member0;
			}
			
			set
			{
				
				this._member0 = value;
				mark(3);
			}
			
		}
		
		private int _member1;
		
		public bool HasMember1()
		{
			return isMark(4);
		}
		
		public int member1
		{
			get
			{
				return _member1;
			}
			
			set
			{
				
				this._member1 = value;
				mark(4);
			}
			
		}
		
		private int _member2;
		
		public bool HasMember2()
		{
			return isMark(5);
		}
		
		public int member2
		{
			get
			{
				return _member2;
			}
			
			set
			{
				
				this._member2 = value;
				mark(5);
			}
			
		}
		
		private int _member3;
		
		public bool HasMember3()
		{
			return isMark(6);
		}
		
		public int member3
		{
			get
			{
				return _member3;
			}
			
			set
			{
				
				this._member3 = value;
				mark(6);
			}
			
		}
		
		private int _member4;
		
		public bool HasMember4()
		{
			return isMark(7);
		}
		
		public int member4
		{
			get
			{
				return _member4;
			}
			
			set
			{
				
				this._member4 = value;
				mark(7);
			}
			
		}
		
		private int _member5;
		
		public bool HasMember5()
		{
			return isMark(8);
		}
		
		public int member5
		{
			get
			{
				return _member5;
			}
			
			set
			{
				
				this._member5 = value;
				mark(8);
			}
			
		}
		
		/// <summary>
		/// Read as one raw byte with no size prefix, unlike the int fields.
		/// </summary>
		private sbyte _ftype;
		
		public bool HasFtype()
		{
			return isMark(9);
		}
		
		public sbyte ftype
		{
			get
			{
				return _ftype;
			}
			
			set
			{
				
				this._ftype = value;
				mark(9);
			}
			
		}
		
		public Dictionary<int, Object> delegateFunctions = new Dictionary<int, Object>();
		
		public PBattleFormation()
		{
		}
		
		/// <summary>
		/// The isMark checks below depend on the stamps readStamps consumes; each block takes bytes
		/// from the buffer only when its field is present.
		/// </summary>
		public override void  read(GByteBuf buf)
		{
			readStamps(buf);
			if (isMark(1))
			{
				// Decodes a size-prefixed int: size 1 reads one byte as signed, 2 reads a short,
				// and any other size reads a full int. For instance, size 1 then byte 7 gives 7,
				// while a byte of 200 gives -56.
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
				this.id = _int;
			}
			if (isMark(2))
			{
				// The leader and each member slot below use the same decoding.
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
				this.leader = _int;
			}
			if (isMark(3))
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
				this.member0 = _int;
			}
			if (isMark(4))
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
				this.member1 = _int;
			}
			if (isMark(5))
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
				this.member2 = _int;
			}
			if (isMark(6))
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
				this.member3 = _int;
			}
			if (isMark(7))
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
				this.member4 = _int;
			}
			if (isMark(8))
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
				this.member5 = _int;
			}
			if (isMark(9))
			{
				// A byte above 127 comes back negative, for example 200 gives -56.
				this.ftype = (sbyte) Convert.ToByte(buf.ReadByte());
			}
		}
		
		/// <summary>
		/// Fields go out in the same ascending order read consumes them; changing one order without
		/// the other misaligns every later field.
		/// </summary>
		public override void  write(GByteBuf buf)
		{
			writeStamps(buf);
			if (isMark(1))
			{
				basicWrite(buf, this.id);
			}
			if (isMark(2))
			{
				basicWrite(buf, this.leader);
			}
			if (isMark(3))
			{
				basicWrite(buf, this.member0);
			}
			if (isMark(4))
			{
				basicWrite(buf, this.member1);
			}
			if (isMark(5))
			{
				basicWrite(buf, this.member2);
			}
			if (isMark(6))
			{
				basicWrite(buf, this.member3);
			}
			if (isMark(7))
			{
				basicWrite(buf, this.member4);
			}
			if (isMark(8))
			{
				basicWrite(buf, this.member5);
			}
			if (isMark(9))
			{
				basicWrite(buf, this.ftype);
			}
		}
		
		/// <summary>
		/// Equals the highest field number, 9.
		/// </summary>
		public override int maxFid()
		{
			return 9;
		}
		
		public override int cid()
		{
			return 12;
		}
		
		/// <summary>
		/// A write-then-read round trip, so only fields marked on from are assigned here.
		/// </summary>
		public void  copyfrom(PBattleFormation from)
		{
			GByteBuf buf = new GByteBuf();
			from.write(buf);
			read(buf);
		}
		
		/// <summary>
		/// Depends only on id, matching Equals: 17*37 + id, so id 5 gives 634.
		/// </summary>
		public override int GetHashCode()
		{
			int result = 17;
			result = 37 * result + this.id;
			return result;
		}
		
		/// <summary>
		/// Two formations are equal when their ids match, whatever their leader, members or ftype;
		/// any other type compares unequal.
		/// </summary>
		public override bool Equals(System.Object obj)
		{
			if (obj is PBattleFormation)
			{
				PBattleFormation o = (PBattleFormation) obj;
				if (id != System.Convert.ToInt32(o.id))
				{
					return false;
				}
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Copies each field marked on o into this formation and leaves the rest; a null o does
		/// nothing. The Convert calls return the same values for these types.
		/// </summary>
		public void  Replace1(PBattleFormation o)
		{
			if (o != null)
			{
				if (o.isMark(1))
				{
					this.id = System.Convert.ToInt32(o.id);
				}
				if (o.isMark(2))
				{
					this.leader = System.Convert.ToInt32(o.leader);
				}
				if (o.isMark(3))
				{
					this.member0 = System.Convert.ToInt32(o.member0);
				}
				if (o.isMark(4))
				{
					this.member1 = System.Convert.ToInt32(o.member1);
				}
				if (o.isMark(5))
				{
					this.member2 = System.Convert.ToInt32(o.member2);
				}
				if (o.isMark(6))
				{
					this.member3 = System.Convert.ToInt32(o.member3);
				}
				if (o.isMark(7))
				{
					this.member4 = System.Convert.ToInt32(o.member4);
				}
				if (o.isMark(8))
				{
					this.member5 = System.Convert.ToInt32(o.member5);
				}
				if (o.isMark(9))
				{
					this.ftype = System.Convert.ToSByte(o.ftype);
				}
			}
		}
		
		/// <summary>
		/// Same merge as Replace1 with direct assignment.
		/// </summary>
		public void  Replace2(PBattleFormation o)
		{
			if (o != null)
			{
				if (o.isMark(1))
				{
					this.id = o.id;
				}
				if (o.isMark(2))
				{
					this.leader = o.leader;
				}
				if (o.isMark(3))
				{
					this.member0 = o.member0;
				}
				if (o.isMark(4))
				{
					this.member1 = o.member1;
				}
				if (o.isMark(5))
				{
					this.member2 = o.member2;
				}
				if (o.isMark(6))
				{
					this.member3 = o.member3;
				}
				if (o.isMark(7))
				{
					this.member4 = o.member4;
				}
				if (o.isMark(8))
				{
					this.member5 = o.member5;
				}
				if (o.isMark(9))
				{
					this.ftype = o.ftype;
				}
			}
		}
		
		public void  Remove1(PBattleFormation o)
		{
			if (o != null)
			{
			}
		}
	}
}
