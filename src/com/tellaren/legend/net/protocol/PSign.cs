/*
 * Holds a days byte and a lastTime as marks 1 and 2, and both setters always mark. read decodes
 * lastTime from a four-byte count of seconds after the Unix epoch, and copyfrom round-trips
 * another instance through write and read.
 */
using System;
using g.net;
using g.utils;
	
namespace com.tellaren.legend.net.protocol
{		
public class PSign : GProtocolClass
{		
	private byte _days;
	private DateTime _lastTime;

	public PSign()
	{
	}
		
	public byte days 
	{
		get { return _days; }
		set 
		{
			_days = value;
			mark(1);
		}				
	}

	public DateTime lastTime 
	{
		get { return _lastTime; }
		set 
		{
			_lastTime = value;
			mark(2);
		}				
	}

	public override void read(GByteBuf buf)
	{
		readStamps (buf);
		if (isMark (1)) {
			days = buf.ReadByte();
		}
		if (isMark (2)) {
			{
				DateTime tmp0;
				// The int is seconds since the Unix epoch. Multiplying by 1000L keeps the product
				// in long, because in int math any value above 2,147,483 seconds would overflow.
				// For example, 86400 becomes 86,400,000 ms, one day after the epoch.
				DateTime basetime = new DateTime (1970, 1, 1);
				tmp0 = basetime.AddMilliseconds(buf.ReadInt() * 1000L);
				lastTime = tmp0;
			}
		}
	}

	public override void write(GByteBuf buf)
	{
		writeStamps (buf);
		if (isMark (1)) {
			basicWrite(buf, days);
		}
		if (isMark (2)) {
			basicWrite(buf, lastTime);
		}
	}

	public override int maxFid()
	{
		return 2;
	}

	public override int cid()
	{
		return 17;
	}

	public void copyfrom(PSign from){
		GByteBuf tmpBuf = new GByteBuf ();
		from.write (tmpBuf);
		read (tmpBuf);
	}
	public override int GetHashCode() {
		return base.GetHashCode();
	}

	public void Replace1(PSign o)
	{
		if (o != null) 
		{
			if (o.isMark (1))
			{
				days = o.days;
			}
			if (o.isMark (2))
			{
				lastTime = o.lastTime;
			}
		}
	}
		
	public void Replace2(PSign o)
	{
		if (o != null) 
		{
			if (o.isMark (1))
			{
				days = o.days;
			}
			if (o.isMark (2))
			{
				lastTime = o.lastTime;
			}
		}
	}

	public void Remove1(PSign o)
	{
		if(o != null) 
		{
		}
	}
}
}
