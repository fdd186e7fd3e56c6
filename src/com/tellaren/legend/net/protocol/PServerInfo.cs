/*
 * Carries a host string and an integer port as marks 1 and 2. Each setter marks its field whatever
 * the value, and write and read handle the marked fields in the same order after the stamps.
 */
using System.Collections.Generic;
using g.net;
using g.utils;
	
namespace com.tellaren.legend.net.protocol
{		
public class PServerInfo : GProtocolClass
{		
	private string _verifyResultHost;
	private int _verifyResultPort;
	public Dictionary<int,object> delegateFunctions = new Dictionary<int, object> ();
	public PServerInfo()
	{
	}
		
	public bool HasVerifyResultHost()
	{
		return isMark (1) ;
	}
	public string verifyResultHost 
	{
		get { return _verifyResultHost; }
		set 
		{
			_verifyResultHost = value;
			mark(1);
		}				
	}
	public bool HasVerifyResultPort()
	{
		return isMark (2) ;
	}
	public int verifyResultPort 
	{
		get { return _verifyResultPort; }
		set 
		{
			_verifyResultPort = value;
			mark(2);
		}				
	}

	public override void read(GByteBuf buf)
	{
		readStamps (buf);
		if (isMark (1)) {
			verifyResultHost = buf.ReadString();
		}
		if (isMark (2)) {
			int value = 0;
			{
				// The port carries a width tag: 1 for a signed byte, 2 for a short, and anything
				// else for a four-byte int. A port of 8080 exceeds the signed-byte range, so it
				// can only arrive under tag 2 or wider.
				byte tag = buf.ReadByte();
				if(tag == 1)
					value = (sbyte)buf.ReadByte();
				else if(tag == 2)
					value = (short)buf.ReadShort();
				else
					value = buf.ReadInt();
			}
			verifyResultPort = value;
		}
	}

	public override void write(GByteBuf buf)
	{
		writeStamps (buf);
		if (isMark (1)) {
			basicWrite(buf, verifyResultHost);
		}
		if (isMark (2)) {
			basicWrite(buf, verifyResultPort);
		}
	}

	public override int maxFid()
	{
		return 2;
	}

	public override int cid()
	{
		return 14;
	}

	/// <summary>
	/// Copies another instance by writing it into a temporary buffer and reading that back, so only
	/// its marked fields come across.
	/// </summary>
	public void copyfrom(PServerInfo from){
		GByteBuf tmpBuf = new GByteBuf ();
		from.write (tmpBuf);
		read (tmpBuf);
	}
	public override int GetHashCode() {
		return base.GetHashCode();
	}

	/// <summary>
	/// Takes each field marked on o and leaves the others unchanged. A null o is ignored.
	/// </summary>
	public void Replace1(PServerInfo o)
	{
		if (o != null) 
		{
			if (o.isMark (1))
			{
				verifyResultHost = o.verifyResultHost;
			}
			if (o.isMark (2))
			{
				verifyResultPort = o.verifyResultPort;
			}
		}
	}
		
	public void Replace2(PServerInfo o)
	{
		if (o != null) 
		{
			if (o.isMark (1))
			{
				verifyResultHost = o.verifyResultHost;
			}
			if (o.isMark (2))
			{
				verifyResultPort = o.verifyResultPort;
			}
		}
	}

	public void Remove1(PServerInfo o)
	{
		if(o != null) 
		{
		}
	}
}
}
