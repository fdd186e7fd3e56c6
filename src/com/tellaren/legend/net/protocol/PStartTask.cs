/*
 * Carries a signed-byte type and int value and reward as marks 1 to 3, each with a Has method.
 * Setters always mark, read and write process the marked fields in mark order after the stamps,
 * and copyfrom reuses them to copy. Equals and GetHashCode use type alone.
 */
using System.Collections.Generic;
using g.net;
using g.utils;
	
namespace com.tellaren.legend.net.protocol
{		
public class PStartTask : GProtocolClass
{		
	private sbyte _type;
	private int _value;
	private int _reward;
	public Dictionary<int,object> delegateFunctions = new Dictionary<int, object> ();
	public PStartTask()
	{
	}
		
	public bool HasType()
	{
		return isMark (1) ;
	}
	public sbyte type 
	{
		get { return _type; }
		set 
		{
			_type = value;
			mark(1);
		}				
	}
	public bool HasValue()
	{
		return isMark (2) ;
	}
	public int value 
	{
		get { return _value; }
		set 
		{
			_value = value;
			mark(2);
		}				
	}
	public bool HasReward()
	{
		return isMark (3) ;
	}
	public int reward 
	{
		get { return _reward; }
		set 
		{
			_reward = value;
			mark(3);
		}				
	}

	public override void read(GByteBuf buf)
	{
		readStamps (buf);
		if (isMark (1)) {
			// type travels as one raw byte reinterpreted as signed, so 0xFF reads as -1.
			type = (sbyte)buf.ReadByte();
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
			// The local value shadows the property, so this. is needed. Without it, the decoded
			// number would be assigned to the local and mark 2 would never be set.
			this.value = value;
		}
		if (isMark (3)) {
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
			reward = value;
		}
	}

	public override void write(GByteBuf buf)
	{
		writeStamps (buf);
		if (isMark (1)) {
			basicWrite(buf, type);
		}
		if (isMark (2)) {
			basicWrite(buf, value);
		}
		if (isMark (3)) {
			basicWrite(buf, reward);
		}
	}

	public override int maxFid()
	{
		return 3;
	}

	public override int cid()
	{
		return 38;
	}

	public void copyfrom(PStartTask from){
		GByteBuf tmpBuf = new GByteBuf ();
		from.write (tmpBuf);
		read (tmpBuf);
	}
	public override int GetHashCode() {
		// The hash is 37 * 17 plus type, so type -1 gives 628 and type 0 gives 629.
		int result = 17;
			
		// sbyte type
		result = 37 * result + type;
		return result;
	}

	public override bool Equals(object obj) {
		// Only type is compared, so value and reward do not affect equality. A non-PStartTask or
		// null is never equal.
		if (obj is PStartTask) {
			PStartTask o = (PStartTask)obj;
			// sbyte type;
			if(type != o.type)
				return false;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Copies the fields marked on o and leaves the rest. A null o does nothing.
	/// </summary>
	public void Replace1(PStartTask o)
	{
		if (o != null) 
		{
			if (o.isMark (1))
			{
				type = o.type;
			}
			if (o.isMark (2))
			{
				value = o.value;
			}
			if (o.isMark (3))
			{
				reward = o.reward;
			}
		}
	}
		
	public void Replace2(PStartTask o)
	{
		if (o != null) 
		{
			if (o.isMark (1))
			{
				type = o.type;
			}
			if (o.isMark (2))
			{
				value = o.value;
			}
			if (o.isMark (3))
			{
				reward = o.reward;
			}
		}
	}

	public void Remove1(PStartTask o)
	{
		if(o != null) 
		{
		}
	}
}
}
