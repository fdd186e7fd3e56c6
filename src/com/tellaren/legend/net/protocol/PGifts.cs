/*
 * Holds one reward bundle as optional fields numbered 1, 2, 3, 5, 6 and 7: coin and energy
 * amounts, a gift number, an arena score and a list of PIdNum entries. read and write handle
 * marked fields in ascending order after the stamp block, with the list sent as a short count
 * followed by each element. Replace2 merges the list into the existing one and notifies a callback
 * registered under field number 3 about newly appended entries. Remove1 removes matching entries.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using g.net;
using g.utils;
namespace com.tellaren.legend.net.protocol{
public class PGifts : GProtocolClass{
	private int _goldCoin;
	private int _gameCoin;
	private List<PIdNum> _itemsAndCharacters;
	private int _energy;
	private int _giftId;
	private int _arenaScore;
	/// <summary>
	/// Maps a field number to a callback. Only key 3 is used here: it is set by
	/// AddItemsAndCharactersDelegate and cast back to OnInsertItemsAndCharacters in Replace2.
	/// </summary>
	public Dictionary<int,Object> delegateFunctions=new Dictionary<int,Object>();
	public delegate void OnInsertItemsAndCharacters(List<PIdNum> value);
	public PGifts(){}
	public bool HasGoldCoin(){return isMark(1);}
	public int goldCoin{
		get{return _goldCoin;}
		set{
			this._goldCoin=value;
			mark(1);}
	}
	public bool HasGameCoin(){return isMark(2);}
	public int gameCoin{
		get{return _gameCoin;}
		set{
			this._gameCoin=value;
			mark(2);}
	}
	/// <summary>
	/// Registering again replaces the earlier callback, so only one is kept.
	/// </summary>
	public void AddItemsAndCharactersDelegate(OnInsertItemsAndCharacters dfunc){
		if(!delegateFunctions.ContainsKey(3)){
			delegateFunctions.Add(3,dfunc);
		}else{
			delegateFunctions[3] = dfunc;
		}
	}
	public bool HasItemsAndCharacters(){return isMark(3);}
	public List<PIdNum> itemsAndCharacters{
		get{return _itemsAndCharacters;}
		set{
			this._itemsAndCharacters=value;
			mark(3);}
	}
	public bool HasEnergy(){return isMark(5);}
	public int energy{
		get{return _energy;}
		set{
			this._energy=value;
			mark(5);}
	}
	public bool HasGiftId(){return isMark(6);}
	public int giftId{
		get{return _giftId;}
		set{
			this._giftId=value;
			mark(6);}
	}
	public bool HasArenaScore(){return isMark(7);}
	public int arenaScore{
		get{return _arenaScore;}
		set{
			this._arenaScore=value;
			mark(7);}
	}
	public override void read(GByteBuf buf){
		readStamps(buf);
		if (isMark(1)) {
			int obj;
			// The tag byte chooses the width: 1 gives a signed byte, 2 a short, and anything else
			// an int. For example, tag 2 followed by the short 300 yields 300.
			byte t=buf.ReadByte();
			if(t==1){
				obj=(sbyte)buf.ReadByte();
			}else if(t==2){
				obj=buf.ReadShort();
			}else{
				obj=buf.ReadInt();
			}
			goldCoin=obj;
		}
		if (isMark(2)) {
			int obj1;
			byte t=buf.ReadByte();
			if(t==1){
				obj1=(sbyte)buf.ReadByte();
			}else if(t==2){
				obj1=buf.ReadShort();
			}else{
				obj1=buf.ReadInt();
			}
			gameCoin=obj1;
		}
		if (isMark(3)) {
			int n=buf.ReadShort();
			itemsAndCharacters=new List<PIdNum>(n);
			for(int nCount=0;nCount<n;nCount++){
				// Each element is preceded by a null check through isNullGProtocolClass. A null
				// element is added as null, so the list keeps count n and may contain null
				// entries.
				PIdNum pIdNum=null;
if(!isNullGProtocolClass(buf)){
pIdNum=new PIdNum();
pIdNum.read(buf);
						}
				itemsAndCharacters.Add(pIdNum);
			}
		}
		if (isMark(5)) {
			int obj;
			byte t=buf.ReadByte();
			if(t==1){
				obj=(sbyte)buf.ReadByte();
			}else if(t==2){
				obj=buf.ReadShort();
			}else{
				obj=buf.ReadInt();
			}
			energy=obj;
		}
		if (isMark(6)) {
			int obj;
			byte t=buf.ReadByte();
			if(t==1){
				obj=(sbyte)buf.ReadByte();
			}else if(t==2){
				obj=buf.ReadShort();
			}else{
				obj=buf.ReadInt();
			}
			giftId=obj;
		}
		if (isMark(7)) {
			int obj;
			byte t=buf.ReadByte();
			if(t==1){
				obj=(sbyte)buf.ReadByte();
			}else if(t==2){
				obj=buf.ReadShort();
			}else{
				obj=buf.ReadInt();
			}
			arenaScore=obj;
		}
	}
	public override void write(GByteBuf buf){
		writeStamps(buf);
		if (isMark(1)) {
			basicWrite(buf,goldCoin);
		}
		if (isMark(2)) {
			basicWrite(buf,gameCoin);
		}
		if (isMark(3)) {
			basicWrite(buf,itemsAndCharacters);
		}
		if (isMark(5)) {
			basicWrite(buf,energy);
		}
		if (isMark(6)) {
			basicWrite(buf,giftId);
		}
		if (isMark(7)) {
			basicWrite(buf,arenaScore);
		}
	}
	/// <summary>
	/// Field number 4 has no member in this class, but maxFid is still 7.
	/// </summary>
	public override int maxFid(){return 7;}
	public override int cid(){return 37;}
	public void copyfrom(PGifts from){
		GByteBuf buf=new GByteBuf();
		from.write(buf);
		read(buf);
	}
	public override int GetHashCode() {
		return base.GetHashCode ();
	}
	public void Replace1(PGifts o){
		if (o != null) {
			if (o.isMark (1)) {
				this.goldCoin = o.goldCoin;
			}
			if (o.isMark (2)) {
				this.gameCoin = o.gameCoin;
			}
			if (o.isMark (3)) {
				this.itemsAndCharacters = o.itemsAndCharacters;
			}
			if (o.isMark (5)) {
				this.energy = o.energy;
			}
			if (o.isMark (6)) {
				this.giftId = o.giftId;
			}
			if (o.isMark (7)) {
				this.arenaScore = o.arenaScore;
			}
		}
	}
	public void Replace2(PGifts o){
		if(o!=null){
			if(o.isMark(1)) {
				this.goldCoin = o.goldCoin;
			}
			if(o.isMark(2)) {
				this.gameCoin = o.gameCoin;
			}
			if(o.isMark(3)) {
				// When there is no existing list, o's list is taken by reference rather than
				// merged, and no callback fires.
				if(this.itemsAndCharacters==null){
					this.itemsAndCharacters = o.itemsAndCharacters;
				}
				else{
				Object itemsAndCharactersFunc=null;
				if(delegateFunctions.ContainsKey(3)){
					itemsAndCharactersFunc=delegateFunctions[3];
				}
				List<PIdNum> itemsAndCharactersList=null;
				if(itemsAndCharactersFunc!=null){
					itemsAndCharactersList=new List<PIdNum>();
				}
				foreach(PIdNum temp in o.itemsAndCharacters){
					// IndexOf matches entries by PIdNum's Equals, which PIdNum itself does not
					// override. A match is updated in place through Replace2, and anything
					// unmatched is appended.
					int index = this.itemsAndCharacters.IndexOf(temp);
					if(index>=0){
						this.itemsAndCharacters[index].Replace2(temp);
					}else{
						this.itemsAndCharacters.Add(temp);
						if(itemsAndCharactersList!=null){
							itemsAndCharactersList.Add(temp);
						}
					}
				}
				// The callback runs once per merge, after all entries are processed, and receives
				// only the appended ones. The list it gets is empty if every entry matched.
				if(itemsAndCharactersFunc!=null){
					((OnInsertItemsAndCharacters)itemsAndCharactersFunc).Invoke(itemsAndCharactersList);
				}
				}
			}
			if(o.isMark(5)) {
				this.energy = o.energy;
			}
			if(o.isMark(6)) {
				this.giftId = o.giftId;
			}
			if(o.isMark(7)) {
				this.arenaScore = o.arenaScore;
			}
		}
	}
	/// <summary>
	/// For each entry of o, removes the first equal entry here, and entries with no match are
	/// ignored. this.itemsAndCharacters must be non-null when o marks field 3.
	/// </summary>
	public void Remove1(PGifts o){
		if(o!=null){
			if(o.isMark(3)) {
				foreach(PIdNum temp in o.itemsAndCharacters){
					int index = this.itemsAndCharacters.IndexOf(temp);
					if(index>=0){
						this.itemsAndCharacters.RemoveAt(index);
					}
				}
			}
		}
	}
}
}
