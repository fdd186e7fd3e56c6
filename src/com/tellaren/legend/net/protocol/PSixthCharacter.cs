/*
 * Carries a character snapshot as marks 1 to 11: player name, level, trait, four skill levels,
 * three item ids and a byte-array playerID. Every setter marks its field whatever the value. write
 * emits the stamps and then each marked field in mark order, read consumes them in that order, and
 * copyfrom and the Replace methods build on those marks. Identity rests on the playerID bytes
 * alone: Equals and GetHashCode ignore the other ten fields, so two snapshots of the same player
 * with different gear compare equal.
 */
using g.net;
using g.utils;
	
namespace com.tellaren.legend.net.protocol
{		
public class PSixthCharacter : GProtocolClass
{		
	private string _playerName;
	private short _characterLv;
	private byte _trait;
	private byte _skillLv1;
	private byte _skillLv2;
	private byte _skillLv3;
	private byte _skillLv4;
	private int _weaponItemID;
	private int _armorItemID;
	private int _accessoryItemID;
	private byte[] _playerID;

	public PSixthCharacter()
	{
	}
		
	public string playerName 
	{
		get { return _playerName; }
		set 
		{
			_playerName = value;
			mark(1);
		}				
	}

	public short characterLv 
	{
		get { return _characterLv; }
		set 
		{
			_characterLv = value;
			mark(2);
		}				
	}

	public byte trait 
	{
		get { return _trait; }
		set 
		{
			_trait = value;
			mark(3);
		}				
	}

	public byte skillLv1 
	{
		get { return _skillLv1; }
		set 
		{
			_skillLv1 = value;
			mark(4);
		}				
	}

	public byte skillLv2 
	{
		get { return _skillLv2; }
		set 
		{
			_skillLv2 = value;
			mark(5);
		}				
	}

	public byte skillLv3 
	{
		get { return _skillLv3; }
		set 
		{
			_skillLv3 = value;
			mark(6);
		}				
	}

	public byte skillLv4 
	{
		get { return _skillLv4; }
		set 
		{
			_skillLv4 = value;
			mark(7);
		}				
	}

	public int weaponItemID 
	{
		get { return _weaponItemID; }
		set 
		{
			_weaponItemID = value;
			mark(8);
		}				
	}

	public int armorItemID 
	{
		get { return _armorItemID; }
		set 
		{
			_armorItemID = value;
			mark(9);
		}				
	}

	public int accessoryItemID 
	{
		get { return _accessoryItemID; }
		set 
		{
			_accessoryItemID = value;
			mark(10);
		}				
	}

	public byte[] playerID 
	{
		get { return _playerID; }
		set 
		{
			_playerID = value;
			mark(11);
		}				
	}

	public override void read(GByteBuf buf)
	{
		readStamps (buf);
		if (isMark (1)) {
			playerName = buf.ReadString();
		}
		if (isMark (2)) {
			characterLv = buf.ReadShort();
		}
		if (isMark (3)) {
			// trait and the four skill levels are single raw bytes with no tag.
			trait = buf.ReadByte();
		}
		if (isMark (4)) {
			skillLv1 = buf.ReadByte();
		}
		if (isMark (5)) {
			skillLv2 = buf.ReadByte();
		}
		if (isMark (6)) {
			skillLv3 = buf.ReadByte();
		}
		if (isMark (7)) {
			skillLv4 = buf.ReadByte();
		}
		if (isMark (8)) {
			int value = 0;
			{
				// Item ids use a width tag: 1 reads one unsigned byte (0 to 255), 2 reads a signed
				// short, and any other tag reads a four-byte int. An item id of 300 therefore
				// needs tag 2 or wider.
				byte tag = buf.ReadByte();
				if(tag == 1)
					value = buf.ReadByte();
				else if(tag == 2)
					value = (short)buf.ReadShort();
				else
					value = buf.ReadInt();
			}
			weaponItemID = value;
		}
		if (isMark (9)) {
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
			armorItemID = value;
		}
		if (isMark (10)) {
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
			accessoryItemID = value;
		}
		if (isMark (11)) {
			// playerID arrives as a short length followed by that many bytes.
			short len = buf.ReadShort();
			playerID = buf.ReadBytes(len);
		}
	}

	public override void write(GByteBuf buf)
	{
		writeStamps (buf);
		if (isMark (1)) {
			basicWrite(buf, playerName);
		}
		if (isMark (2)) {
			basicWrite(buf, characterLv);
		}
		if (isMark (3)) {
			basicWrite(buf, trait);
		}
		if (isMark (4)) {
			basicWrite(buf, skillLv1);
		}
		if (isMark (5)) {
			basicWrite(buf, skillLv2);
		}
		if (isMark (6)) {
			basicWrite(buf, skillLv3);
		}
		if (isMark (7)) {
			basicWrite(buf, skillLv4);
		}
		if (isMark (8)) {
			basicWrite(buf, weaponItemID);
		}
		if (isMark (9)) {
			basicWrite(buf, armorItemID);
		}
		if (isMark (10)) {
			basicWrite(buf, accessoryItemID);
		}
		if (isMark (11)) {
			basicWrite(buf, playerID);
		}
	}

	public override int maxFid()
	{
		return 11;
	}

	public override int cid()
	{
		return 14;
	}

	public void copyfrom(PSixthCharacter from){
		// Round-trips from through a temporary buffer, so only the fields marked on from are read
		// into this instance.
		GByteBuf tmpBuf = new GByteBuf ();
		from.write (tmpBuf);
		read (tmpBuf);
	}
	public override int GetHashCode() {
		// Folds each playerID byte in order. For example, {1, 2} gives 37 * 17 + 1 = 630, then 37
		// * 630 + 2 = 23312. A null playerID leaves the hash at 17.
		int result = 17;
		// byte[] playerID;
		if(playerID != null)
			for(int i=0;i<playerID.Length;i++)
				result = 37 * result + playerID[i];
		return result;
	}

	public override bool Equals(object obj) {
		// An object that is not a PSixthCharacter, or null, is never equal.
		if (obj is PSixthCharacter) {
			PSixthCharacter o = (PSixthCharacter)obj;
			// byte[] playerID;
			if(playerID != o.playerID) {
				// This is reached only when the two references differ, so both null or the same
				// array has already counted as equal. Here, one null, a length mismatch or any
				// differing byte makes them unequal.
				if(playerID == null || o.playerID == null)
					return false;
				if(playerID.Length != o.playerID.Length)
					return false;
				for(int i=0;i<playerID.Length;i++) {
					if(playerID[i] != o.playerID[i])
						return false;
				}
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// Copies each of the eleven fields only when it is marked on o, leaving unmarked ones as they
	/// are. playerID is assigned by reference, so both objects then share one array.
	/// </summary>
	public void Replace1(PSixthCharacter o)
	{
		if (o != null) 
		{
			if (o.isMark (1))
			{
				playerName = o.playerName;
			}
			if (o.isMark (2))
			{
				characterLv = o.characterLv;
			}
			if (o.isMark (3))
			{
				trait = o.trait;
			}
			if (o.isMark (4))
			{
				skillLv1 = o.skillLv1;
			}
			if (o.isMark (5))
			{
				skillLv2 = o.skillLv2;
			}
			if (o.isMark (6))
			{
				skillLv3 = o.skillLv3;
			}
			if (o.isMark (7))
			{
				skillLv4 = o.skillLv4;
			}
			if (o.isMark (8))
			{
				weaponItemID = o.weaponItemID;
			}
			if (o.isMark (9))
			{
				armorItemID = o.armorItemID;
			}
			if (o.isMark (10))
			{
				accessoryItemID = o.accessoryItemID;
			}
			if (o.isMark (11))
			{
				playerID = o.playerID;
			}
		}
	}
		
	public void Replace2(PSixthCharacter o)
	{
		if (o != null) 
		{
			if (o.isMark (1))
			{
				playerName = o.playerName;
			}
			if (o.isMark (2))
			{
				characterLv = o.characterLv;
			}
			if (o.isMark (3))
			{
				trait = o.trait;
			}
			if (o.isMark (4))
			{
				skillLv1 = o.skillLv1;
			}
			if (o.isMark (5))
			{
				skillLv2 = o.skillLv2;
			}
			if (o.isMark (6))
			{
				skillLv3 = o.skillLv3;
			}
			if (o.isMark (7))
			{
				skillLv4 = o.skillLv4;
			}
			if (o.isMark (8))
			{
				weaponItemID = o.weaponItemID;
			}
			if (o.isMark (9))
			{
				armorItemID = o.armorItemID;
			}
			if (o.isMark (10))
			{
				accessoryItemID = o.accessoryItemID;
			}
			if (o.isMark (11))
			{
				playerID = o.playerID;
			}
		}
	}

	public void Remove1(PSixthCharacter o)
	{
		if(o != null) 
		{
		}
	}
}
}
