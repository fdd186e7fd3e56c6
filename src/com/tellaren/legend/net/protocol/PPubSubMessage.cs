/*
 * Carries byte-array target and sender, a name, and integer type and result, tied to mark numbers
 * 1 to 5. Setters mark a field only for a non-null or non-zero value, and read, write and the
 * merge methods act only on marked fields. write emits the stamps and then each marked field in
 * mark order, and read must consume them in that same order.
 */
using g.net;
using g.utils;
	
namespace com.tellaren.legend.net.protocol
{		
internal class PPubSubMessage : GProtocolClass
{		
	private byte[] _target;
	private int _type;
	private byte[] _sender;
	private string _name;
	private int _result;

	public PPubSubMessage()
	{
	}
		
	public byte[] target 
	{
		get { return _target; }
		// A null value clears mark 1 but leaves the old _target in place, so the getter still
		// returns that array while write skips it.
		set 
		{
			if (value != null) {
				_target = value;
				mark(1);
			} else {
				resetmark(1);
			}
		}				
	}

	public int type 
	{
		get { return _type; }
		set 
		{
			// Zero counts as absent here. Setting 0 clears mark 2 without overwriting _type, and
			// the result setter follows the same rule.
			if (value != 0) {
				_type = value;
				mark(2);
			} else {
				resetmark(2);
			}
		}				
	}

	public byte[] sender 
	{
		get { return _sender; }
		set 
		{
			if (value != null) {
				_sender = value;
				mark(3);
			} else {
				resetmark(3);
			}
		}				
	}

	public string name 
	{
		get { return _name; }
		set 
		{
			if (value != null) {
				_name = value;
				mark(4);
			} else {
				resetmark(4);
			}
		}				
	}

	public int result 
	{
		get { return _result; }
		set 
		{
			if (value != 0) {
				_result = value;
				mark(5);
			} else {
				resetmark(5);
			}
		}				
	}

	public override void read(GByteBuf buf)
	{
		readStamps (buf);
		if (isMark (1)) {
			// Byte arrays arrive as a short length followed by that many bytes.
			short len = buf.ReadShort();
			target = buf.ReadBytes(len);
		}
		if (isMark (2)) {
			int value = 0;
			{
				// Tag 1 means one unsigned byte (0 to 255), tag 2 means a signed short, and any
				// other tag means a four-byte int. A decoded 0 still reaches the setter and clears
				// mark 2.
				byte tag = buf.ReadByte();
				if(tag == 1)
					value = buf.ReadByte();
				else if(tag == 2)
					value = (short)buf.ReadShort();
				else
					value = buf.ReadInt();
			}
			type = value;
		}
		if (isMark (3)) {
			short len = buf.ReadShort();
			sender = buf.ReadBytes(len);
		}
		if (isMark (4)) {
			name = buf.ReadString();
		}
		if (isMark (5)) {
			int value = 0;
			{
				byte tag = buf.ReadByte();
				if(tag == 1)
					value = buf.ReadByte();
				else if(tag == 2)
					value = (short)buf.ReadShort();
				else
					value = buf.ReadInt();
			}
			result = value;
		}
	}

	public override void write(GByteBuf buf)
	{
		writeStamps (buf);
		if (isMark (1)) {
			basicWrite(buf, target);
		}
		if (isMark (2)) {
			basicWrite(buf, type);
		}
		if (isMark (3)) {
			basicWrite(buf, sender);
		}
		if (isMark (4)) {
			basicWrite(buf, name);
		}
		if (isMark (5)) {
			basicWrite(buf, result);
		}
	}

	public override int maxFid()
	{
		return 5;
	}

	public override int cid()
	{
		return 9;
	}

	public override int GetHashCode() {
		return base.GetHashCode();
	}

	public void Replace(PPubSubMessage o)
	{
		if (o != null) 
		{
			if (o.isMark (1)) 
			{
				target = o.target;
			}
			if (o.isMark (2)) 
			{
				type = o.type;
			}
			if (o.isMark (3)) 
			{
				sender = o.sender;
			}
			if (o.isMark (4)) 
			{
				name = o.name;
			}
			if (o.isMark (5)) 
			{
				result = o.result;
			}
		}
	}

	public void ReplaceCheckList(PPubSubMessage o)
	{
		if (o != null) 
		{
			if (o.isMark (1))
			{
				target = o.target;
			}
			if (o.isMark (2))
			{
				type = o.type;
			}
			if (o.isMark (3))
			{
				sender = o.sender;
			}
			if (o.isMark (4))
			{
				name = o.name;
			}
			if (o.isMark (5))
			{
				result = o.result;
			}
		}
	}

	public void AddFrom(PPubSubMessage o) 
	{
		if (o != null) {			
			if (o.isMark (1)) 
			{
				target = o . target ;
			}
			if (o.isMark (2)) 
			{
				// type and result are summed rather than replaced. For example, 3 plus an incoming
				// 4 stores 7, but 3 plus -3 gives 0, which clears mark 2 and leaves _type at 3.
				type += o . type ;
			}
			if (o.isMark (3)) 
			{
				sender = o . sender ;
			}
			if (o.isMark (4)) 
			{
				name = o.name;
			}
			if (o.isMark (5)) 
			{
				result += o.result;
			}
		}		
	}
}
}
