/*
 * Describes a shop entry with an id, a shop id and a surplusNum count as marks 1 to 3. read and
 * write process the marked fields in mark order after the stamps, and copyfrom round-trips another
 * entry through them. Equality and hashing look only at id, so two entries with the same id but
 * different counts compare equal.
 */
using System.Collections.Generic;
using g.net;
using g.utils;
	
namespace com.tellaren.legend.net.protocol
{		
public class PShop : GProtocolClass
{		
	private int _id;
	private int _shopId;
	private short _surplusNum;
	public Dictionary<int,object> delegateFunctions = new Dictionary<int, object> ();
	public PShop()
	{
	}
		
	public bool HasId()
	{
		return isMark (1) ;
	}
	public int id 
	{
		get { return _id; }
		set 
		{
			_id = value;
			mark(1);
		}				
	}
	public bool HasShopId()
	{
		return isMark (2) ;
	}
	public int shopId 
	{
		get { return _shopId; }
		set 
		{
			_shopId = value;
			mark(2);
		}				
	}
	public bool HasSurplusNum()
	{
		return isMark (3) ;
	}
	public short surplusNum 
	{
		get { return _surplusNum; }
		set 
		{
			_surplusNum = value;
			mark(3);
		}				
	}

	public override void read(GByteBuf buf)
	{
		readStamps (buf);
		if (isMark (1)) {
			int value = 0;
			{
				// Ints carry a leading width tag: 1 reads a signed byte, 2 reads a short, and any
				// other value reads a four-byte int.
				byte tag = buf.ReadByte();
				if(tag == 1)
					value = (sbyte)buf.ReadByte();
				else if(tag == 2)
					value = (short)buf.ReadShort();
				else
					value = buf.ReadInt();
			}
			id = value;
		}
		if (isMark (2)) {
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
			shopId = value;
		}
		if (isMark (3)) {
			// surplusNum is a bare short with no tag.
			surplusNum = buf.ReadShort();
		}
	}

	public override void write(GByteBuf buf)
	{
		writeStamps (buf);
		if (isMark (1)) {
			basicWrite(buf, id);
		}
		if (isMark (2)) {
			basicWrite(buf, shopId);
		}
		if (isMark (3)) {
			basicWrite(buf, surplusNum);
		}
	}

	public override int maxFid()
	{
		return 3;
	}

	public override int cid()
	{
		return 27;
	}

	public void copyfrom(PShop from){
		GByteBuf tmpBuf = new GByteBuf ();
		from.write (tmpBuf);
		read (tmpBuf);
	}
	public override int GetHashCode() {
		// The hash starts at 17 and folds in id once, so id 5 gives 37 * 17 + 5 = 634.
		int result = 17;
			
		// int id
		result = 37 * result + id;
		return result;
	}

	public override bool Equals(object obj) {
		// Any object that is not a PShop, including null, is unequal. For a PShop, only id is
		// compared.
		if (obj is PShop) {
			PShop o = (PShop)obj;
			// int id;
			if(id != o.id)
				return false;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Overwrites only the fields marked on o. A null o is a no-op.
	/// </summary>
	public void Replace1(PShop o)
	{
		if (o != null) 
		{
			if (o.isMark (1))
			{
				id = o.id;
			}
			if (o.isMark (2))
			{
				shopId = o.shopId;
			}
			if (o.isMark (3))
			{
				surplusNum = o.surplusNum;
			}
		}
	}
		
	public void Replace2(PShop o)
	{
		if (o != null) 
		{
			if (o.isMark (1))
			{
				id = o.id;
			}
			if (o.isMark (2))
			{
				shopId = o.shopId;
			}
			if (o.isMark (3))
			{
				surplusNum = o.surplusNum;
			}
		}
	}

	public void Remove1(PShop o)
	{
		if(o != null) 
		{
		}
	}
}
}
