/*
 * Holds gacha purchase state as four optional fields: a refresh time, an array of strings, an
 * array of ints and a string-to-int dictionary. read and write handle marked fields in ascending
 * number order after the stamp block, and the arrays and the dictionary are each prefixed by a
 * short count. Replace2 merges the dictionary key by key, while Replace1 replaces it whole.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using g.net;
using g.utils;
namespace com.tellaren.legend.net.protocol{
public class PGacha : GProtocolClass{
	private DateTime _refreshDate;
	private string[] _buyInfoKeys;
	private int[] _buyInfoValues;
	private Dictionary<string,int> _totalBuyInfo;
	public Dictionary<int,Object> delegateFunctions=new Dictionary<int,Object>();
	public PGacha(){}
	public bool HasRefreshDate(){return isMark(1);}
	public DateTime refreshDate{
		get{return _refreshDate;}
		set{
			this._refreshDate=value;
			mark(1);}
	}
	public bool HasBuyInfoKeys(){return isMark(2);}
	public string[] buyInfoKeys{
		get{return _buyInfoKeys;}
		set{
			this._buyInfoKeys=value;
			mark(2);}
	}
	public bool HasBuyInfoValues(){return isMark(3);}
	public int[] buyInfoValues{
		get{return _buyInfoValues;}
		set{
			this._buyInfoValues=value;
			mark(3);}
	}
	public bool HasTotalBuyInfo(){return isMark(4);}
	public Dictionary<string,int> totalBuyInfo{
		get{return _totalBuyInfo;}
		set{
			this._totalBuyInfo=value;
			mark(4);}
	}
	public override void read(GByteBuf buf){
		readStamps(buf);
		if (isMark(1)) {
			// Uses the same timestamp encoding as elsewhere: int seconds since 1970-01-01, scaled
			// by 1000L to milliseconds, plus GProtocolFactory.OffsetMillisecond.
			refreshDate=new DateTime(1970,1,1).AddMilliseconds(buf.ReadInt ()*1000L).AddMilliseconds(GProtocolFactory.OffsetMillisecond);
		}
		if (isMark(2)) {
			int n=buf.ReadShort();
			buyInfoKeys=new string[n];
			for(int nCount=0;nCount<n;nCount++){
				buyInfoKeys[nCount]=buf.ReadString();
			}
		}
		if (isMark(3)) {
			int n=buf.ReadShort();
			buyInfoValues=new int[n];
			for(int nCount=0;nCount<n;nCount++){
				buyInfoValues[nCount]=buf.ReadInt();
			}
		}
		if (isMark(4)) {
			int n=buf.ReadShort();
			// Each entry is a string key followed by a tag-prefixed int. Dictionary.Add throws on
			// a repeated key, so the stream must not repeat one.
			totalBuyInfo=new Dictionary<string,int>(n);
			for(int nCount=0;nCount<n;nCount++){
				string key;
				key=buf.ReadString();
				int obj;
				byte t=buf.ReadByte();
				// Tag 1 reads one byte without a signed cast, so 0xFF gives 255 here. Tag 2 reads
				// a short, and any other tag reads an int.
				if(t==1){
					obj=buf.ReadByte();
				}else if(t==2){
					obj=buf.ReadShort();
				}else{
					obj=buf.ReadInt();
				}
				totalBuyInfo.Add(key,obj);
			}
		}
	}
	public override void write(GByteBuf buf){
		writeStamps(buf);
		if (isMark(1)) {
			basicWrite(buf,refreshDate);
		}
		if (isMark(2)) {
			basicWrite(buf,buyInfoKeys);
		}
		if (isMark(3)) {
			basicWrite(buf,buyInfoValues);
		}
		if (isMark(4)) {
			basicWrite(buf,totalBuyInfo);
		}
	}
	public override int maxFid(){return 4;}
	public override int cid(){return 45;}
	public void copyfrom(PGacha from){
		GByteBuf buf=new GByteBuf();
		from.write(buf);
		read(buf);
	}
	public override int GetHashCode() {
		return base.GetHashCode ();
	}
	public void Replace1(PGacha o){
		if (o != null) {
			if (o.isMark (1)) {
				this.refreshDate = o.refreshDate;
			}
			if (o.isMark (2)) {
				this.buyInfoKeys = o.buyInfoKeys;
			}
			if (o.isMark (3)) {
				this.buyInfoValues = o.buyInfoValues;
			}
			if (o.isMark (4)) {
				this.totalBuyInfo = o.totalBuyInfo;
			}
		}
	}
	public void Replace2(PGacha o){
		if(o!=null){
			if(o.isMark(1)) {
				this.refreshDate = o.refreshDate;
			}
			if(o.isMark(2)) {
				this.buyInfoKeys = o.buyInfoKeys;
			}
			if(o.isMark(3)) {
				this.buyInfoValues = o.buyInfoValues;
			}
			// Keys from o overwrite or add entries here, while keys that only this dictionary has
			// are kept. For example, {a:1,b:2} merged with {b:5,c:3} gives {a:1,b:5,c:3}.
			// o.totalBuyInfo must be non-null when field 4 is marked.
			if(o.isMark(4)) {
				if(this.totalBuyInfo==null){
					this.totalBuyInfo=new Dictionary<string,int>();
				}
				// Snapshotting the keys keeps the loop from enumerating a dictionary it is writing
				// to. This matters when both objects share one dictionary instance after Replace1.
				List<string> keys=new List<string>(o.totalBuyInfo.Keys);
				foreach(string temp in keys){
					this.totalBuyInfo[temp]=o.totalBuyInfo[temp];
				}
			}
		}
	}
	public void Remove1(PGacha o){if(o!=null){}}
}
}
