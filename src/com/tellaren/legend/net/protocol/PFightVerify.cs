/*
 * Carries nineteen optional fields about a fight and its dungeon context, serialised to and from a
 * GByteBuf with presence tracked per field number through mark and isMark. read calls readStamps
 * first and then decodes each marked field in ascending number; write emits stamps and then the
 * same fields in that order. Replace1 overwrites marked fields by reference. Replace2 merges
 * nested objects and collections element by element and can report newly appended elements to
 * callbacks held in delegateFunctions under the field's number. Remove1 deletes matching elements
 * from the characters and dungeonEnemyList lists.
 */
using System;
using System.Collections.Generic;

using g.net;
using g.utils;

namespace com.tellaren.legend.net.protocol
{
public class PFightVerify : GProtocolClass
{

	/// <summary>
	/// Callback types that Replace2 invokes with only the elements it appended to the matching
	/// collection, not the whole collection.
	/// </summary>
	public delegate void OnInsertCharacters(List<PCharacter> value);	
	public delegate void OnInsertDungeonCharacters(g.utils.HashSet<PDungeonCharacter> value);	
	public delegate void OnInsertDungeonEnemyList(List<PDungeonEnemy> value);	
	private sbyte[] _target;
	public bool HasTarget() { return isMark(1); }
	public sbyte[] target { get { return _target; } set { _target = value; mark(1); } }
	
	private int _level;
	public bool HasLevel() { return isMark(2); }
	public int level { get { return _level; } set { _level = value; mark(2); } }
	
	private int _difficulty;
	public bool HasDifficulty() { return isMark(3); }
	public int difficulty { get { return _difficulty; } set { _difficulty = value; mark(3); } }
	
	private PBattleFormation _battleFormation;
	public bool HasBattleFormation() { return isMark(4); }
	public PBattleFormation battleFormation { get { return _battleFormation; } set { _battleFormation = value; mark(4); } }
	
	/// <summary>
	/// Stores the callback under key 5, the number of the characters field, replacing any earlier
	/// one; storing null leaves Replace2 without a callback for that field.
	/// </summary>
	public void AddCharactersDelegate(OnInsertCharacters dfunc)
	{
		if (!delegateFunctions.ContainsKey(5))
		{
			delegateFunctions.Add(5,dfunc);
		}
		else
		{
			delegateFunctions[5] = dfunc;
		}
	}
	private List<PCharacter> _characters;
	public bool HasCharacters() { return isMark(5); }
	public List<PCharacter> characters { get { return _characters; } set { _characters = value; mark(5); } }
	
	private sbyte _victory;
	public bool HasVictory() { return isMark(6); }
	public sbyte victory { get { return _victory; } set { _victory = value; mark(6); } }
	
	/// <summary>
	/// Key 7 matches the dungeonCharacters field number, which Replace2 uses to find this callback.
	/// </summary>
	public void AddDungeonCharactersDelegate(OnInsertDungeonCharacters dfunc)
	{
		if (!delegateFunctions.ContainsKey(7))
		{
			delegateFunctions.Add(7,dfunc);
		}
		else
		{
			delegateFunctions[7] = dfunc;
		}
	}
	private g.utils.HashSet<PDungeonCharacter> _dungeonCharacters;
	public bool HasDungeonCharacters() { return isMark(7); }
	public g.utils.HashSet<PDungeonCharacter> dungeonCharacters { get { return _dungeonCharacters; } set { _dungeonCharacters = value; mark(7); } }
	
	private PCharacter _sixthCharacter;
	public bool HasSixthCharacter() { return isMark(8); }
	public PCharacter sixthCharacter { get { return _sixthCharacter; } set { _sixthCharacter = value; mark(8); } }
	
	private Dictionary<int,PDungeonBuf> _dungeonBuf;
	public bool HasDungeonBuf() { return isMark(9); }
	public Dictionary<int, PDungeonBuf> dungeonBuf { get { return _dungeonBuf; } set { _dungeonBuf = value; mark(9); } }
	
	private int _randseed;
	public bool HasRandseed() { return isMark(10); }
	public int randseed { get { return _randseed; } set { _randseed = value; mark(10); } }
	
	private string _battleId;
	public bool HasBattleId() { return isMark(11); }
	public string battleId { get { return _battleId; } set { _battleId = value; mark(11); } }
	
	private bool _saveReport;
	public bool HasSaveReport() { return isMark(12); }
	public bool saveReport { get { return _saveReport; } set { _saveReport = value; mark(12); } }
	
	private sbyte _sixthPosition;
	public bool HasSixthPosition() { return isMark(13); }
	public sbyte sixthPosition { get { return _sixthPosition; } set { _sixthPosition = value; mark(13); } }
	
	/// <summary>
	/// Key 14 matches the dungeonEnemyList field number, which Replace2 uses to find this callback.
	/// </summary>
	public void AddDungeonEnemyListDelegate(OnInsertDungeonEnemyList dfunc)
	{
		if (!delegateFunctions.ContainsKey(14))
		{
			delegateFunctions.Add(14,dfunc);
		}
		else
		{
			delegateFunctions[14] = dfunc;
		}
	}
	private List<PDungeonEnemy> _dungeonEnemyList;
	public bool HasDungeonEnemyList() { return isMark(14); }
	public List<PDungeonEnemy> dungeonEnemyList { get { return _dungeonEnemyList; } set { _dungeonEnemyList = value; mark(14); } }
	
	private int _dungeonScore;
	public bool HasDungeonScore() { return isMark(15); }
	public int dungeonScore { get { return _dungeonScore; } set { _dungeonScore = value; mark(15); } }
	
	private sbyte _dungeonLv;
	public bool HasDungeonLv() { return isMark(16); }
	public sbyte dungeonLv { get { return _dungeonLv; } set { _dungeonLv = value; mark(16); } }
	
	private int _formationSeed;
	public bool HasFormationSeed() { return isMark(17); }
	public int formationSeed { get { return _formationSeed; } set { _formationSeed = value; mark(17); } }
	
	private int _fiendHP;
	public bool HasFiendHP() { return isMark(18); }
	public int fiendHP { get { return _fiendHP; } set { _fiendHP = value; mark(18); } }
	
	private int _fiendMP;
	public bool HasFiendMP() { return isMark(19); }
	public int fiendMP { get { return _fiendMP; } set { _fiendMP = value; mark(19); } }
	
	/// <summary>
	/// Callback registry keyed by field number; values are stored as object and cast back to the
	/// delegate type in Replace2, so each key must hold the delegate type that its Add method
	/// accepts.
	/// </summary>
	public Dictionary<int, object> delegateFunctions = new Dictionary<int, object>();

	public PFightVerify() {}

    public override void read(GByteBuf buf)
    {
    	readStamps(buf);
		
		if (isMark(1)){
			// The byte array is prefixed by its length as a short.
			short sz = buf.ReadShort();
			target = buf.ReadSBytes(sz);
		}
		
		if (isMark(2)){
			// Same width-prefixed integer encoding used by every int field here: 1 is a signed
			// byte, 2 a short, anything else a full int.
			int t = 0;
			byte ldc = buf.ReadByte();
			if (ldc == 1)
			{
				t = (sbyte)buf.ReadByte();
			}
			else if (ldc == 2)
			{
				t = buf.ReadShort();
			}
			else
			{
				t = buf.ReadInt();
			}
			
	        level = t;
		}
		
		if (isMark(3)){
			int t = 0;
			byte ldc = buf.ReadByte();
			if (ldc == 1)
			{
				t = (sbyte)buf.ReadByte();
			}
			else if (ldc == 2)
			{
				t = buf.ReadShort();
			}
			else
			{
				t = buf.ReadInt();
			}
			
	        difficulty = t;
		}
		
		if (isMark(4)){
		    // When isNullGProtocolClass reports null, the property is not assigned, so any earlier
		    // battleFormation stays in place.
		    if (!isNullGProtocolClass(buf))
		    {
		    	battleFormation = new PBattleFormation();
		        battleFormation.read(buf);
		    }
		}
		
		if (isMark(5)){
			// A short count is followed by one entry per element; null entries are added as null,
			// so the list length equals the count.
			short count = buf.ReadShort();
			characters = new List<PCharacter>(count);
			for (int i = 0; i < count; i++) {
				PCharacter it = null;
				if (!isNullGProtocolClass(buf))
				{
					it = new PCharacter();
			        it.read(buf);
				}
				
	            characters.Add(it);
			}
		}
		
		if (isMark(6)){
	        victory = (sbyte)buf.ReadByte();
		}
		
		if (isMark(7)){
			short count = buf.ReadShort();
			dungeonCharacters = new g.utils.HashSet<PDungeonCharacter>(count);
			for (int i = 0; i < count; i++) {
				PDungeonCharacter it = null;
				if (!isNullGProtocolClass(buf))
				{
					it = new PDungeonCharacter();
			        it.read(buf);
				}
				
	            dungeonCharacters.Add(it);
			}
		}
		
		if (isMark(8)){
		    if (!isNullGProtocolClass(buf))
		    {
		    	sixthCharacter = new PCharacter();
		        sixthCharacter.read(buf);
		    }
		}
		
		if (isMark(9)){
			int sz = buf.ReadShort();
			Dictionary<int, PDungeonBuf> mtmp = new Dictionary<int, PDungeonBuf>(sz);
			for (int i = 0; i < sz; i++) {
				int key = buf.ReadInt();
				PDungeonBuf value = null;
				// Peeks the value's leading int: zero means a null entry and stays consumed;
				// otherwise the offset is rewound so PDungeonBuf.read sees that int again as the
				// start of its own data. For example, key 3 followed by int 0 stores 3 mapped to
				// null.
				buf.MarkReadOffset();
				bool isNull = buf.ReadInt() == 0;
				if (!isNull)
		        {
		        	buf.ResetReadOffset();
		        	value = new PDungeonBuf();
			        value.read(buf);
			    }
				// Dictionary.Add throws ArgumentException if the stream repeats a key.
				mtmp.Add(key, value);
			}
			// Built in a local and assigned once, so the field is only replaced and marked after
			// every entry has been read.
			dungeonBuf = mtmp;
		}
		
		if (isMark(10)){
			int t = 0;
			byte ldc = buf.ReadByte();
			if (ldc == 1)
			{
				t = (sbyte)buf.ReadByte();
			}
			else if (ldc == 2)
			{
				t = buf.ReadShort();
			}
			else
			{
				t = buf.ReadInt();
			}
			
	        randseed = t;
		}
		
		if (isMark(11)){
	        battleId = buf.ReadString();
		}
		
		if (isMark(12)){
	        saveReport = buf.ReadBool();
		}
		
		if (isMark(13)){
	        sixthPosition = (sbyte)buf.ReadByte();
		}
		
		if (isMark(14)){
			short count = buf.ReadShort();
			// Same count-then-elements layout as characters, with null elements kept.
			dungeonEnemyList = new List<PDungeonEnemy>(count);
			for (int i = 0; i < count; i++) {
				PDungeonEnemy it = null;
				if (!isNullGProtocolClass(buf))
				{
					it = new PDungeonEnemy();
			        it.read(buf);
				}
				
	            dungeonEnemyList.Add(it);
			}
		}
		
		if (isMark(15)){
			int t = 0;
			byte ldc = buf.ReadByte();
			if (ldc == 1)
			{
				t = (sbyte)buf.ReadByte();
			}
			else if (ldc == 2)
			{
				t = buf.ReadShort();
			}
			else
			{
				t = buf.ReadInt();
			}
			
	        dungeonScore = t;
		}
		
		if (isMark(16)){
	        dungeonLv = (sbyte)buf.ReadByte();
		}
		
		if (isMark(17)){
			int t = 0;
			byte ldc = buf.ReadByte();
			if (ldc == 1)
			{
				t = (sbyte)buf.ReadByte();
			}
			else if (ldc == 2)
			{
				t = buf.ReadShort();
			}
			else
			{
				t = buf.ReadInt();
			}
			
	        formationSeed = t;
		}
		
		if (isMark(18)){
			int t = 0;
			byte ldc = buf.ReadByte();
			if (ldc == 1)
			{
				t = (sbyte)buf.ReadByte();
			}
			else if (ldc == 2)
			{
				t = buf.ReadShort();
			}
			else
			{
				t = buf.ReadInt();
			}
			
	        fiendHP = t;
		}
		
		if (isMark(19)){
			int t = 0;
			byte ldc = buf.ReadByte();
			if (ldc == 1)
			{
				t = (sbyte)buf.ReadByte();
			}
			else if (ldc == 2)
			{
				t = buf.ReadShort();
			}
			else
			{
				t = buf.ReadInt();
			}
			
	        fiendMP = t;
		}
		
    }

    public override void write(GByteBuf buf)
    {
    	// The order of these blocks must match read, because read decodes marked fields by
    	// position with no field tags.
    	writeStamps(buf);
        
        if (isMark(1))
        {
        	basicWrite(buf, target);
        }
        if (isMark(2))
        {
        	basicWrite(buf, level);
        }
        if (isMark(3))
        {
        	basicWrite(buf, difficulty);
        }
        if (isMark(4))
        {
        	basicWrite(buf, battleFormation);
        }
        if (isMark(5))
        {
        	basicWrite(buf, characters);
        }
        if (isMark(6))
        {
        	basicWrite(buf, victory);
        }
        if (isMark(7))
        {
        	basicWrite(buf, dungeonCharacters);
        }
        if (isMark(8))
        {
        	basicWrite(buf, sixthCharacter);
        }
        if (isMark(9))
        {
        	basicWrite(buf, dungeonBuf);
        }
        if (isMark(10))
        {
        	basicWrite(buf, randseed);
        }
        if (isMark(11))
        {
        	basicWrite(buf, battleId);
        }
        if (isMark(12))
        {
        	basicWrite(buf, saveReport);
        }
        if (isMark(13))
        {
        	basicWrite(buf, sixthPosition);
        }
        if (isMark(14))
        {
        	basicWrite(buf, dungeonEnemyList);
        }
        if (isMark(15))
        {
        	basicWrite(buf, dungeonScore);
        }
        if (isMark(16))
        {
        	basicWrite(buf, dungeonLv);
        }
        if (isMark(17))
        {
        	basicWrite(buf, formationSeed);
        }
        if (isMark(18))
        {
        	basicWrite(buf, fiendHP);
        }
        if (isMark(19))
        {
        	basicWrite(buf, fiendMP);
        }
    }

    /// <summary>
    /// Highest field number passed to mark in this class.
    /// </summary>
    public override int maxFid()
    {
        return 19;
    }
    
    public override int cid()
    {
        return 19;
    }

    /// <summary>
    /// Round-trips through a fresh buffer, so this object gets newly built lists and nested objects
    /// for each transferred field rather than sharing from's references.
    /// </summary>
    public void copyfrom (PFightVerify from)
    {
        GByteBuf buf = new GByteBuf();
        from.write(buf);
        read(buf);
    }

    public override int GetHashCode ()
    {
        return base.GetHashCode();
    }
	
    /// <summary>
    /// Shallow overwrite: marked reference fields such as characters or dungeonBuf are assigned by
    /// reference, so both objects then share the same list or dictionary. No insert callbacks fire
    /// here.
    /// </summary>
    public void Replace1(PFightVerify o)
    {
    	if(o != null)
    	{
    		if (o.isMark(1)){
    			target = o.target;
    		}
    		if (o.isMark(2)){
    			level = o.level;
    		}
    		if (o.isMark(3)){
    			difficulty = o.difficulty;
    		}
    		if (o.isMark(4)){
    			battleFormation = o.battleFormation;
    		}
    		if (o.isMark(5)){
    			characters = o.characters;
    		}
    		if (o.isMark(6)){
    			victory = o.victory;
    		}
    		if (o.isMark(7)){
    			dungeonCharacters = o.dungeonCharacters;
    		}
    		if (o.isMark(8)){
    			sixthCharacter = o.sixthCharacter;
    		}
    		if (o.isMark(9)){
    			dungeonBuf = o.dungeonBuf;
    		}
    		if (o.isMark(10)){
    			randseed = o.randseed;
    		}
    		if (o.isMark(11)){
    			battleId = o.battleId;
    		}
    		if (o.isMark(12)){
    			saveReport = o.saveReport;
    		}
    		if (o.isMark(13)){
    			sixthPosition = o.sixthPosition;
    		}
    		if (o.isMark(14)){
    			dungeonEnemyList = o.dungeonEnemyList;
    		}
    		if (o.isMark(15)){
    			dungeonScore = o.dungeonScore;
    		}
    		if (o.isMark(16)){
    			dungeonLv = o.dungeonLv;
    		}
    		if (o.isMark(17)){
    			formationSeed = o.formationSeed;
    		}
    		if (o.isMark(18)){
    			fiendHP = o.fiendHP;
    		}
    		if (o.isMark(19)){
    			fiendMP = o.fiendMP;
    		}
    	}
	}
	
	//合并
	public void Replace2(PFightVerify o)
	{
		if(o != null)
    	{
    		if (o.isMark(1)){
    			this.target = o.target;
    		}
    		if (o.isMark(2)){
    			this.level = o.level;
    		}
    		if (o.isMark(3)){
    			this.difficulty = o.difficulty;
    		}
    		if (o.isMark(4)){
    			// This merges into the existing formation instead of replacing it; with none set
    			// yet, o's formation is adopted.
    			if(this.battleFormation == null)
    			{
    				this.battleFormation = o.battleFormation;
    			}
    			else
    			{
    				this.battleFormation.Replace2(o.battleFormation);
    			}
    		}
    		if (o.isMark(5)){
    			// With no list on this side yet, o's list is adopted by reference and the insert
    			// callback is not invoked.
    			if(this.characters == null)
    			{
    				this.characters = o.characters;
    			}
    			else
    			{
    				// The callback is looked up under key 5. insertLists is only allocated when a
    				// callback exists, and the callback runs once after the loop even if nothing
    				// was appended.
    				Object dfunc = null;
    				if(delegateFunctions.ContainsKey(5))
    				{
    					dfunc = delegateFunctions[5];
    				}
	    			List<PCharacter> insertLists = null;
	    			if(dfunc != null)
	    			{
	    				insertLists = new List<PCharacter>();
	    			}
	    			foreach(PCharacter t in o.characters)
	    			{
	    				// IndexOf finds the first element equal to t under PCharacter equality. A
	    				// match is merged in place through Replace2; otherwise t itself is
	    				// appended. For example, if this holds A and B and o holds B' and C, B'
	    				// merges into B and C is appended, so the callback receives just C.
	    				int index = this.characters.IndexOf(t);
	    				if(index >= 0)
	    				{
	    					this.characters[index].Replace2(t);
	    				}
	    				else
	    				{
	    					this.characters.Add(t);
	    					if(insertLists != null)
				    		{
				    			insertLists.Add(t);
				    		}
	    				}
	    			}
	    			if(dfunc != null)
				    {
				    	((OnInsertCharacters) dfunc)(insertLists);
				    }
    			}
    		}
    		if (o.isMark(6)){
    			this.victory = o.victory;
    		}
    		if (o.isMark(7)){
    			// As with characters, an absent set is replaced by o's set by reference without a
    			// callback.
    			if(this.dungeonCharacters == null)
    			{
    				this.dungeonCharacters = o.dungeonCharacters;
    			}
    			else
    			{
    				Object dfunc = null;
    				if(delegateFunctions.ContainsKey(7))
    				{
    					dfunc = delegateFunctions[7];
    				}
	    			g.utils.HashSet<PDungeonCharacter> insertLists = null;
	    			if(dfunc != null)
	    			{
	    				insertLists = new g.utils.HashSet<PDungeonCharacter>();
	    			}
	    			// Membership is found by a linear scan with Equals rather than a set lookup;
	    			// the first equal element is merged, and t is added only when none matches.
	    			foreach(PDungeonCharacter t in o.dungeonCharacters.Values())
	    			{
	    				bool isBreak = false;
	    				foreach(PDungeonCharacter k in this.dungeonCharacters.Values())
		    			{
		    				if(k.Equals(t))
		    				{
		    					k.Replace2(t);
		    					isBreak = true;
		    					break;
		    				}
		    			}
		    			if(!isBreak)
		    			{
		    				this.dungeonCharacters.Add(t);
		    				if(insertLists != null)
				    		{
				    			insertLists.Add(t);
				    		}
		    			}
	    			}
	    			if(dfunc != null)
				    {
				    	((OnInsertDungeonCharacters) dfunc)(insertLists);
				    }
    			}
    		}
    		if (o.isMark(8)){
    			if(this.sixthCharacter == null)
    			{
    				this.sixthCharacter = o.sixthCharacter;
    			}
    			else
    			{
    				this.sixthCharacter.Replace2(o.sixthCharacter);
    			}
    		}
    		if (o.isMark(9)){
    			// Entries are copied key by key and overwrite existing values rather than merging
    			// them; keys found only on this side are kept.
    			if(this.dungeonBuf == null)
    			{
    				this.dungeonBuf = o.dungeonBuf;
    			}
    			else
    			{
    			// The keys are copied to a list first so the loop does not enumerate o.dungeonBuf
    			// while this.dungeonBuf is written. Both can be the same dictionary after Replace1
    			// or the adoption above.
    			List<int> keys = new List<int>(o.dungeonBuf.Keys);
				foreach(int idx in keys)
				{
					this.dungeonBuf[idx] = o.dungeonBuf[idx];
				}
    			}
    		}
    		if (o.isMark(10)){
    			this.randseed = o.randseed;
    		}
    		if (o.isMark(11)){
    			this.battleId = o.battleId;
    		}
    		if (o.isMark(12)){
    			this.saveReport = o.saveReport;
    		}
    		if (o.isMark(13)){
    			this.sixthPosition = o.sixthPosition;
    		}
    		if (o.isMark(14)){
    			// Same merge as characters, using PDungeonEnemy equality and the callback stored
    			// under key 14.
    			if(this.dungeonEnemyList == null)
    			{
    				this.dungeonEnemyList = o.dungeonEnemyList;
    			}
    			else
    			{
    				Object dfunc = null;
    				if(delegateFunctions.ContainsKey(14))
    				{
    					dfunc = delegateFunctions[14];
    				}
	    			List<PDungeonEnemy> insertLists = null;
	    			if(dfunc != null)
	    			{
	    				insertLists = new List<PDungeonEnemy>();
	    			}
	    			foreach(PDungeonEnemy t in o.dungeonEnemyList)
	    			{
	    				int index = this.dungeonEnemyList.IndexOf(t);
	    				if(index >= 0)
	    				{
	    					this.dungeonEnemyList[index].Replace2(t);
	    				}
	    				else
	    				{
	    					this.dungeonEnemyList.Add(t);
	    					if(insertLists != null)
				    		{
				    			insertLists.Add(t);
				    		}
	    				}
	    			}
	    			if(dfunc != null)
				    {
				    	((OnInsertDungeonEnemyList) dfunc)(insertLists);
				    }
    			}
    		}
    		if (o.isMark(15)){
    			this.dungeonScore = o.dungeonScore;
    		}
    		if (o.isMark(16)){
    			this.dungeonLv = o.dungeonLv;
    		}
    		if (o.isMark(17)){
    			this.formationSeed = o.formationSeed;
    		}
    		if (o.isMark(18)){
    			this.fiendHP = o.fiendHP;
    		}
    		if (o.isMark(19)){
    			this.fiendMP = o.fiendMP;
    		}
    	}
	}
	
	/// <summary>
	/// For each element of o's marked characters or dungeonEnemyList, removes the first equal
	/// element here, so a duplicate on this side loses one copy per matching element in o. This
	/// object's list must be non-null when o has that mark. All other fields are left untouched.
	/// </summary>
	public void Remove1(PFightVerify o)
	{
		if(o != null)
    	{
    		if (o.isMark(5)){
    			foreach(PCharacter t in o.characters)
    			{
    				int index = this.characters.IndexOf(t);
    				if(index >= 0)
    				{
    					this.characters.RemoveAt(index);
    				}
    			}
    		}
    		if (o.isMark(14)){
    			foreach(PDungeonEnemy t in o.dungeonEnemyList)
    			{
    				int index = this.dungeonEnemyList.IndexOf(t);
    				if(index >= 0)
    				{
    					this.dungeonEnemyList.RemoveAt(index);
    				}
    			}
    		}
    	}
	}
}
}
