/*
 * Carries one ranking entry (rank, name, lv, portrait and score) with mark numbers 1 to 5, and
 * each field has a Has method reporting whether it is set. Every setter marks its field whatever
 * the value, so even 0 or null counts as present. write sends the stamps and then the marked
 * fields in mark order, read must consume them in the same order, and copyfrom reuses that pair to
 * copy another entry.
 */
using System.Collections.Generic;
using g.net;
using g.utils;
	
namespace com.tellaren.legend.net.protocol
{		
public class PRank : GProtocolClass
{		
	private int _rank;
	private string _name;
	private short _lv;
	private short _portrait;
	private int _score;
	public Dictionary<int,object> delegateFunctions = new Dictionary<int, object> ();
	public PRank()
	{
	}
		
	public bool HasRank()
	{
		return isMark (1) ;
	}
	public int rank 
	{
		get { return _rank; }
		set 
		{
			_rank = value;
			mark(1);
		}				
	}
	public bool HasName()
	{
		return isMark (2) ;
	}
	public string name 
	{
		get { return _name; }
		set 
		{
			_name = value;
			mark(2);
		}				
	}
	public bool HasLv()
	{
		return isMark (3) ;
	}
	public short lv 
	{
		get { return _lv; }
		set 
		{
			_lv = value;
			mark(3);
		}				
	}
	public bool HasPortrait()
	{
		return isMark (4) ;
	}
	public short portrait 
	{
		get { return _portrait; }
		set 
		{
			_portrait = value;
			mark(4);
		}				
	}
	public bool HasScore()
	{
		return isMark (5) ;
	}
	public int score 
	{
		get { return _score; }
		set 
		{
			_score = value;
			mark(5);
		}				
	}

	public override void read(GByteBuf buf)
	{
		readStamps (buf);
		if (isMark (1)) {
			int value = 0;
			{
				// Tag 1 reads one byte as signed (-128 to 127), tag 2 reads a short, and any other
				// tag reads an int. So a 0xFF byte under tag 1 yields -1.
				byte tag = buf.ReadByte();
				if(tag == 1)
					value = (sbyte)buf.ReadByte();
				else if(tag == 2)
					value = (short)buf.ReadShort();
				else
					value = buf.ReadInt();
			}
			rank = value;
		}
		if (isMark (2)) {
			name = buf.ReadString();
		}
		if (isMark (3)) {
			// lv and portrait are plain shorts with no tag byte in front.
			lv = buf.ReadShort();
		}
		if (isMark (4)) {
			portrait = buf.ReadShort();
		}
		if (isMark (5)) {
			int value = 0;
			{
				byte tag = buf.ReadByte();
				if(tag == 1)
					value = (sbyte)buf.ReadByte();
				else if(tag == 2)
					value = (short)buf.ReadShort();
				else
					value = buf.ReadInt();
			}
			score = value;
		}
	}

	public override void write(GByteBuf buf)
	{
		writeStamps (buf);
		if (isMark (1)) {
			basicWrite(buf, rank);
		}
		if (isMark (2)) {
			basicWrite(buf, name);
		}
		if (isMark (3)) {
			basicWrite(buf, lv);
		}
		if (isMark (4)) {
			basicWrite(buf, portrait);
		}
		if (isMark (5)) {
			basicWrite(buf, score);
		}
	}

	public override int maxFid()
	{
		return 5;
	}

	public override int cid()
	{
		return 42;
	}

	public void copyfrom(PRank from){
		// The copy goes through a fresh buffer, so it sees only the fields marked on from and uses
		// the same encoding as read and write.
		GByteBuf tmpBuf = new GByteBuf ();
		from.write (tmpBuf);
		read (tmpBuf);
	}
	public override int GetHashCode() {
		return base.GetHashCode();
	}

	/// <summary>
	/// Copies only the fields marked on o. Unmarked fields here keep their values, and a null o
	/// changes nothing.
	/// </summary>
	public void Replace1(PRank o)
	{
		if (o != null) 
		{
			if (o.isMark (1))
			{
				rank = o.rank;
			}
			if (o.isMark (2))
			{
				name = o.name;
			}
			if (o.isMark (3))
			{
				lv = o.lv;
			}
			if (o.isMark (4))
			{
				portrait = o.portrait;
			}
			if (o.isMark (5))
			{
				score = o.score;
			}
		}
	}
		
	public void Replace2(PRank o)
	{
		if (o != null) 
		{
			if (o.isMark (1))
			{
				rank = o.rank;
			}
			if (o.isMark (2))
			{
				name = o.name;
			}
			if (o.isMark (3))
			{
				lv = o.lv;
			}
			if (o.isMark (4))
			{
				portrait = o.portrait;
			}
			if (o.isMark (5))
			{
				score = o.score;
			}
		}
	}

	public void Remove1(PRank o)
	{
		if(o != null) 
		{
		}
	}
}
}
