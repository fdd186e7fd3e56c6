/*
 * Holds a message with twelve optional fields: five lists of protocol objects, several ints, a
 * signed byte result, a string and a time. Each setter marks its field. write emits the stamps and
 * then only the marked fields in a fixed order, and read must take them back in that same order,
 * because nothing but the isMark checks tells it which bytes follow. Replace1 overwrites marked
 * fields wholesale. Replace2 merges incoming lists element by element and reports newly appended
 * items to callbacks registered through the Add…Delegate methods, and Remove1 deletes matching
 * list elements.
 */
using System;
using System.Collections.Generic;
using g.net;
using g.utils;
using com.tellaren.legend.net.protocol;

namespace com.tellaren.legend.net.protocol {
	public class PDownloadParams : GProtocolClass {
		/// <summary>
		/// Maps a list field index (ECharacters, EDroplist, EMails, EFriends or EItems) to its
		/// insert callback, stored as object. Replace2 casts the entry back to that field's
		/// delegate type, so the value under each key must be of the matching delegate type.
		/// </summary>
		public Dictionary<int, object> delegateFunctions = new Dictionary<int, object>();
		public PDownloadParams () {
		}
		public delegate void OnInsertCharacters(List<PCharacter> value);
		/// <summary>
		/// Registers the single callback Replace2 invokes with the characters it appended; a later
		/// call overwrites the earlier one rather than chaining both.
		/// </summary>
		public void AddCharactersDelegate(OnInsertCharacters dfunc) {
			if(!delegateFunctions.ContainsKey(ECharacters))
				delegateFunctions.Add(ECharacters, dfunc);
			else
				delegateFunctions[ECharacters] = dfunc;
		}
		public bool HasCharacters() {
			return isMark(ECharacters);
		}
		public List<PCharacter> characters {
			get { return _characters; }
			// Setting marks the field even when value is null; the mark, not the content, decides
			// whether write and the Replace methods include the field.
			set { _characters = value; mark(ECharacters); }
		}
		
		public delegate void OnInsertDroplist(List<PChest> value);
		public void AddDroplistDelegate(OnInsertDroplist dfunc) {
			if(!delegateFunctions.ContainsKey(EDroplist))
				delegateFunctions.Add(EDroplist, dfunc);
			else
				delegateFunctions[EDroplist] = dfunc;
		}
		public bool HasDroplist() {
			return isMark(EDroplist);
		}
		public List<PChest> droplist {
			get { return _droplist; }
			set { _droplist = value; mark(EDroplist); }
		}
		
		public bool HasCount() {
			return isMark(ECount);
		}
		public int count {
			get { return _count; }
			set { _count = value; mark(ECount); }
		}
		
		public bool HasRandseed() {
			return isMark(ERandseed);
		}
		public int randseed {
			get { return _randseed; }
			set { _randseed = value; mark(ERandseed); }
		}
		
		public bool HasResult() {
			return isMark(EResult);
		}
		public sbyte result {
			get { return _result; }
			set { _result = value; mark(EResult); }
		}
		
		public bool HasValue() {
			return isMark(EValue);
		}
		public int value {
			get { return _value; }
			set { _value = value; mark(EValue); }
		}
		
		public bool HasStringValue() {
			return isMark(EStringValue);
		}
		public string stringValue {
			get { return _stringValue; }
			set { _stringValue = value; mark(EStringValue); }
		}
		
		public bool HasTimeValue() {
			return isMark(ETimeValue);
		}
		public DateTime timeValue {
			get { return _timeValue; }
			set { _timeValue = value; mark(ETimeValue); }
		}
		
		public bool HasFormationSeed() {
			return isMark(EFormationSeed);
		}
		public int formationSeed {
			get { return _formationSeed; }
			set { _formationSeed = value; mark(EFormationSeed); }
		}
		
		public delegate void OnInsertMails(List<PMail> value);
		public void AddMailsDelegate(OnInsertMails dfunc) {
			if(!delegateFunctions.ContainsKey(EMails))
				delegateFunctions.Add(EMails, dfunc);
			else
				delegateFunctions[EMails] = dfunc;
		}
		public bool HasMails() {
			return isMark(EMails);
		}
		public List<PMail> mails {
			get { return _mails; }
			set { _mails = value; mark(EMails); }
		}
		
		public delegate void OnInsertFriends(List<PFriend> value);
		public void AddFriendsDelegate(OnInsertFriends dfunc) {
			if(!delegateFunctions.ContainsKey(EFriends))
				delegateFunctions.Add(EFriends, dfunc);
			else
				delegateFunctions[EFriends] = dfunc;
		}
		public bool HasFriends() {
			return isMark(EFriends);
		}
		public List<PFriend> friends {
			get { return _friends; }
			set { _friends = value; mark(EFriends); }
		}
		
		public delegate void OnInsertItems(List<PItem> value);
		public void AddItemsDelegate(OnInsertItems dfunc) {
			if(!delegateFunctions.ContainsKey(EItems))
				delegateFunctions.Add(EItems, dfunc);
			else
				delegateFunctions[EItems] = dfunc;
		}
		public bool HasItems() {
			return isMark(EItems);
		}
		public List<PItem> items {
			get { return _items; }
			set { _items = value; mark(EItems); }
		}
		
		public override void read(GByteBuf buf) {
			// readStamps must run first, since every block below tests isMark to decide whether
			// its bytes are present; the blocks must stay in the same order as in write, or later
			// fields would be decoded from the wrong bytes.
			readStamps(buf);

			if(isMark(ECharacters)) {
				// A list is a signed 16-bit count followed by that many elements. A count of 0
				// gives an empty but marked list, and a negative count makes the List constructor
				// throw ArgumentOutOfRangeException.
				Int16 __size = buf.ReadShort();
				characters = new List<PCharacter>(__size);
				for(int __loop = 0; __loop < __size; ++__loop) {
					PCharacter __element = null;
					// isNullGProtocolClass consumes each element's null check. A null entry is
					// still added, so the list length always equals __size.
					if(!isNullGProtocolClass(buf)) {
						__element = new PCharacter();
						__element.read(buf);
					}
					characters.Add(__element);
				}
			}
			if(isMark(EDroplist)) {
				Int16 __size = buf.ReadShort();
				droplist = new List<PChest>(__size);
				for(int __loop = 0; __loop < __size; ++__loop) {
					PChest __element = null;
					if(!isNullGProtocolClass(buf)) {
						__element = new PChest();
						__element.read(buf);
					}
					droplist.Add(__element);
				}
			}
			if (isMark(ECount)) {
				int _t = 0;
				// Ints carry a width tag: mask 1 means one signed byte, 2 a short, and anything
				// else a full int. For example, mask 1 followed by byte 254 decodes through the
				// SByte cast to -2.
				byte mask = buf.ReadByte();
				if (mask==1) _t = (SByte)buf.ReadByte();
				else if (mask==2) _t = (Int16)buf.ReadShort();
				else  _t = (int)buf.ReadInt();
				count = (int)_t;
			}
			if (isMark(ERandseed)) {
				int _t = 0;
				byte mask = buf.ReadByte();
				if (mask==1) _t = (SByte)buf.ReadByte();
				else if (mask==2) _t = (Int16)buf.ReadShort();
				else  _t = (int)buf.ReadInt();
				randseed = (int)_t;
			}
			if (isMark(EResult)) {
				result = (SByte)buf.ReadByte();
			}
			if (isMark(EValue)) {
				int _t = 0;
				byte mask = buf.ReadByte();
				if (mask==1) _t = (SByte)buf.ReadByte();
				else if (mask==2) _t = (Int16)buf.ReadShort();
				else  _t = (int)buf.ReadInt();
				value = (int)_t;
			}
			if (isMark(EStringValue)) {
				stringValue = buf.ReadString();
			}
			if (isMark(ETimeValue)) {
				// Time arrives as an int count of seconds since 1970-01-01. It is scaled to
				// milliseconds in long arithmetic, so values past int range in milliseconds do not
				// overflow, and is then shifted by GProtocolFactory.OffsetMillisecond. For
				// example, 3600 gives 01:00 that day plus the offset, with DateTimeKind
				// Unspecified.
				DateTime _t = new DateTime(1970, 1, 1).AddMilliseconds(buf.ReadInt()*1000L).AddMilliseconds(GProtocolFactory.OffsetMillisecond);
				timeValue = (DateTime)_t;
			}
			if (isMark(EFormationSeed)) {
				int _t = 0;
				byte mask = buf.ReadByte();
				if (mask==1) _t = (SByte)buf.ReadByte();
				else if (mask==2) _t = (Int16)buf.ReadShort();
				else  _t = (int)buf.ReadInt();
				formationSeed = (int)_t;
			}
			if(isMark(EMails)) {
				Int16 __size = buf.ReadShort();
				mails = new List<PMail>(__size);
				for(int __loop = 0; __loop < __size; ++__loop) {
					PMail __element = null;
					if(!isNullGProtocolClass(buf)) {
						__element = new PMail();
						__element.read(buf);
					}
					mails.Add(__element);
				}
			}
			if(isMark(EFriends)) {
				Int16 __size = buf.ReadShort();
				friends = new List<PFriend>(__size);
				for(int __loop = 0; __loop < __size; ++__loop) {
					PFriend __element = null;
					if(!isNullGProtocolClass(buf)) {
						__element = new PFriend();
						__element.read(buf);
					}
					friends.Add(__element);
				}
			}
			if(isMark(EItems)) {
				Int16 __size = buf.ReadShort();
				items = new List<PItem>(__size);
				for(int __loop = 0; __loop < __size; ++__loop) {
					PItem __element = null;
					if(!isNullGProtocolClass(buf)) {
						__element = new PItem();
						__element.read(buf);
					}
					items.Add(__element);
				}
			}
		}
		
		public override void write(GByteBuf buf) {
			// Stamps go out before any field, mirroring read; copyfrom relies on read accepting
			// exactly what these basicWrite calls produce in this order.
			writeStamps(buf);

			if(isMark(ECharacters)) {
				basicWrite(buf, characters);
			}
			if(isMark(EDroplist)) {
				basicWrite(buf, droplist);
			}
			if (isMark(ECount)) {
				basicWrite(buf, count);
			}
			if (isMark(ERandseed)) {
				basicWrite(buf, randseed);
			}
			if (isMark(EResult)) {
				basicWrite(buf, result);
			}
			if (isMark(EValue)) {
				basicWrite(buf, value);
			}
			if (isMark(EStringValue)) {
				basicWrite(buf, stringValue);
			}
			if (isMark(ETimeValue)) {
				basicWrite(buf, timeValue);
			}
			if (isMark(EFormationSeed)) {
				basicWrite(buf, formationSeed);
			}
			if(isMark(EMails)) {
				basicWrite(buf, mails);
			}
			if(isMark(EFriends)) {
				basicWrite(buf, friends);
			}
			if(isMark(EItems)) {
				basicWrite(buf, items);
			}
		}

		public override int maxFid() { return MaxFid; }
		public override int cid() { return CID; }

		public void copyfrom(PDownloadParams from) {
			// Copies by writing from into a fresh buffer and reading it back, so list elements
			// become new objects built by read and only fields marked on from are decoded.
			GByteBuf buf = new GByteBuf();
			from.write(buf);
			read(buf);
		}

		public override int GetHashCode() {
			// Keeps the base hash; no Equals override is defined here either.
			return base.GetHashCode();
		}
				/// <summary>
				/// Copies every field that o has marked, taking o's list references directly, so
				/// both objects then share the same list instances. Unmarked fields, and a null o,
				/// leave this unchanged.
				/// </summary>
				public void Replace1(PDownloadParams o) {
			if(o != null) {
				if(o.isMark(ECharacters))
					characters = o.characters;
				if(o.isMark(EDroplist))
					droplist = o.droplist;
				if(o.isMark(ECount))
					count = o.count;
				if(o.isMark(ERandseed))
					randseed = o.randseed;
				if(o.isMark(EResult))
					result = o.result;
				if(o.isMark(EValue))
					value = o.value;
				if(o.isMark(EStringValue))
					stringValue = o.stringValue;
				if(o.isMark(ETimeValue))
					timeValue = o.timeValue;
				if(o.isMark(EFormationSeed))
					formationSeed = o.formationSeed;
				if(o.isMark(EMails))
					mails = o.mails;
				if(o.isMark(EFriends))
					friends = o.friends;
				if(o.isMark(EItems))
					items = o.items;
			}
		}

		public void Replace2(PDownloadParams o) {
			if(o != null) {
				// Lists merge rather than being replaced. A null local list adopts o's list by
				// reference; otherwise each incoming element is located with IndexOf, which relies
				// on the element type's Equals.
				if(o.isMark(ECharacters)) {
					if(characters == null) {
						characters = o.characters;
					}
					else {
						object dfunc = null;
					if(delegateFunctions.ContainsKey(ECharacters))
						dfunc = delegateFunctions[ECharacters];
						// addedin exists only when a callback is registered, so the callback
						// always gets a non-null list, which is empty when every incoming element
						// matched an existing one.
						List<PCharacter> addedin = null;
						if(dfunc != null) {
							addedin = new List<PCharacter>();
						}
						foreach(PCharacter i in o.characters) {
							int eidx = characters.IndexOf(i);
							// A match is updated in place through the element's own Replace2, and
							// a non-match is appended. For example, local [A1, B1] and incoming
							// [B2, C2] with B1 equal to B2 leave [A1, B1 updated, C2] and pass
							// [C2] to the callback.
							if(eidx >= 0) characters[eidx].Replace2(i);
							else {
								characters.Add(i);
								if(addedin != null) addedin.Add(i);
							}
						}
						if(dfunc != null) {
							((OnInsertCharacters)dfunc)(addedin);
						}
					}
				}
				if(o.isMark(EDroplist)) {
					if(droplist == null) {
						droplist = o.droplist;
					}
					else {
						object dfunc = null;
					if(delegateFunctions.ContainsKey(EDroplist))
						dfunc = delegateFunctions[EDroplist];
						List<PChest> addedin = null;
						if(dfunc != null) {
							addedin = new List<PChest>();
						}
						foreach(PChest i in o.droplist) {
							int eidx = droplist.IndexOf(i);
							if(eidx >= 0) droplist[eidx].Replace2(i);
							else {
								droplist.Add(i);
								if(addedin != null) addedin.Add(i);
							}
						}
						if(dfunc != null) {
							((OnInsertDroplist)dfunc)(addedin);
						}
					}
				}
				// Scalar fields have nothing to merge, so Replace2 copies them exactly as Replace1
				// does.
				if(o.isMark(ECount))
					count = o.count;
				if(o.isMark(ERandseed))
					randseed = o.randseed;
				if(o.isMark(EResult))
					result = o.result;
				if(o.isMark(EValue))
					value = o.value;
				if(o.isMark(EStringValue))
					stringValue = o.stringValue;
				if(o.isMark(ETimeValue))
					timeValue = o.timeValue;
				if(o.isMark(EFormationSeed))
					formationSeed = o.formationSeed;
				// Mails, friends and items follow the same merge-and-notify steps as characters,
				// each under its own delegate key.
				if(o.isMark(EMails)) {
					if(mails == null) {
						mails = o.mails;
					}
					else {
						object dfunc = null;
					if(delegateFunctions.ContainsKey(EMails))
						dfunc = delegateFunctions[EMails];
						List<PMail> addedin = null;
						if(dfunc != null) {
							addedin = new List<PMail>();
						}
						foreach(PMail i in o.mails) {
							int eidx = mails.IndexOf(i);
							if(eidx >= 0) mails[eidx].Replace2(i);
							else {
								mails.Add(i);
								if(addedin != null) addedin.Add(i);
							}
						}
						if(dfunc != null) {
							((OnInsertMails)dfunc)(addedin);
						}
					}
				}
				if(o.isMark(EFriends)) {
					if(friends == null) {
						friends = o.friends;
					}
					else {
						object dfunc = null;
					if(delegateFunctions.ContainsKey(EFriends))
						dfunc = delegateFunctions[EFriends];
						List<PFriend> addedin = null;
						if(dfunc != null) {
							addedin = new List<PFriend>();
						}
						foreach(PFriend i in o.friends) {
							int eidx = friends.IndexOf(i);
							if(eidx >= 0) friends[eidx].Replace2(i);
							else {
								friends.Add(i);
								if(addedin != null) addedin.Add(i);
							}
						}
						if(dfunc != null) {
							((OnInsertFriends)dfunc)(addedin);
						}
					}
				}
				if(o.isMark(EItems)) {
					if(items == null) {
						items = o.items;
					}
					else {
						object dfunc = null;
					if(delegateFunctions.ContainsKey(EItems))
						dfunc = delegateFunctions[EItems];
						List<PItem> addedin = null;
						if(dfunc != null) {
							addedin = new List<PItem>();
						}
						foreach(PItem i in o.items) {
							int eidx = items.IndexOf(i);
							if(eidx >= 0) items[eidx].Replace2(i);
							else {
								items.Add(i);
								if(addedin != null) addedin.Add(i);
							}
						}
						if(dfunc != null) {
							((OnInsertItems)dfunc)(addedin);
						}
					}
				}
			}
		}
		/// <summary>
		/// For each marked list in o, removes the first local element equal to each incoming
		/// element, leaving scalar fields untouched. Duplicates in o each remove one match: local
		/// [X, X, Y] minus incoming [X, X] leaves [Y].
		/// </summary>
		public void Remove1(PDownloadParams o) {
			if(o != null) {
				if(o.isMark(ECharacters) && characters != null) {
					foreach(PCharacter i in o.characters) {
						int eidx = characters.IndexOf(i);
						if(eidx >= 0) characters.RemoveAt(eidx);
					}
				}
				if(o.isMark(EDroplist)) {
					foreach(PChest i in o.droplist) {
						int eidx = droplist.IndexOf(i);
						if(eidx >= 0) droplist.RemoveAt(eidx);
					}
				}
				if(o.isMark(EMails)) {
					foreach(PMail i in o.mails) {
						int eidx = mails.IndexOf(i);
						if(eidx >= 0) mails.RemoveAt(eidx);
					}
				}
				if(o.isMark(EFriends)) {
					foreach(PFriend i in o.friends) {
						int eidx = friends.IndexOf(i);
						if(eidx >= 0) friends.RemoveAt(eidx);
					}
				}
				if(o.isMark(EItems)) {
					foreach(PItem i in o.items) {
						int eidx = items.IndexOf(i);
						if(eidx >= 0) items.RemoveAt(eidx);
					}
				}
			}
		}

		/// <summary>
		/// Field indices passed to mark and isMark and used as delegateFunctions keys; MaxFid
		/// equals the largest of them, 12.
		/// </summary>
		private const int ECharacters = 1;
		private const int EDroplist = 2;
		private const int ECount = 3;
		private const int ERandseed = 4;
		private const int EResult = 5;
		private const int EValue = 6;
		private const int EStringValue = 7;
		private const int ETimeValue = 8;
		private const int EFormationSeed = 9;
		private const int EMails = 10;
		private const int EFriends = 11;
		private const int EItems = 12;
		private const int MaxFid = 12;
		private const int CID = 16;

		/// <summary>
		/// In the code shown, these are assigned only through the properties, so every assignment
		/// also sets the field's mark.
		/// </summary>
		private List<PCharacter> _characters;
		private List<PChest> _droplist;
		private int _count;
		private int _randseed;
		private sbyte _result;
		private int _value;
		private string _stringValue;
		private DateTime _timeValue;
		private int _formationSeed;
		private List<PMail> _mails;
		private List<PFriend> _friends;
		private List<PItem> _items;
	}
}
