/*
 * Holds the client's shared copy of the logged-in player's state and answers most game-screen
 * questions from it. GetInstance lazily creates the one instance, which owns the current PPlayer
 * plus session lists for mail, friends and six-man characters. Most members read Player and
 * combine it with static tables from the Reader singletons, with GFormula values and with network
 * time from TimeUtil. Assigning Player clears the "new" id lists and registers delegates, so later
 * character and item additions are flagged until a Set...NotNew call clears them. PlayerReplace2
 * merges server updates and starts the level-up flow when the level rises. IsCharacterInFormation
 * reads a cache that SetDataToTempInFormationChars must fill first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using com.tellaren.legend.net.protocol;
using g.txt;
using static g.txt.TXTFactory;
using g.save;
using legend.battle.logic;
using g.formula;
using Libra.Unity;
using LitJson;

public partial class GameData
{
    /// <summary>
    /// Created on the first GetInstance call and kept for the life of the process; the private
    /// constructor stops any other code from making a second copy.
    /// </summary>
    private static GameData Instance = null;

    /// <summary>
    /// Starts as an empty PPlayer rather than null, so the Player != null guards below only matter
    /// after a caller assigns null through the setter.
    /// </summary>
    private PPlayer m_Player = new PPlayer();
  
    public List<PItem> arenaItems = new List<PItem>();

    public List<PItem> repAttackItems = new List<PItem>();
    public List<PItem> repDefenceItems = new List<PItem>();

    public List<PItem> sixmanItems = new List<PItem>();
    /// <summary>
    /// Character instance ids taken from every non-ftype-1 formation and from any unfinished
    /// dungeon or event dungeon; rebuilt by SetDataToTempInFormationChars and read by
    /// IsCharacterInFormation, and it may hold the same id more than once.
    /// </summary>
    public List<int> tempInFormationChars = new List<int> ();
    /// <summary>
    /// Filled with the same ids as tempInFormationChars at the end of each rebuild, so it keeps the
    /// starting membership even if the temp list is edited later.
    /// </summary>
    public List<int> originalInFormationChar = new List<int> ();
    public List<int> originalInFormationCharConst = new List<int> ();
    public List<PItem> friendItems = new List<PItem>();

    public List<PMail> MailList = new List<PMail>();
    public List<PFriend> FriendList = new List<PFriend>();
    public List<PCharacter> SixManList = new List<PCharacter>();
    /// <summary>
    /// Instance ids (PCharacter.id) of characters added since the last Player assignment, appended
    /// by the delegate registered in the Player setter and removed by SetCharacterNotNew or
    /// SetAllCharactersNotNew.
    /// </summary>
    public List<int> NewCharacterIdList = new List<int>();
    /// <summary>
    /// Instance ids of added items that EquipmentData.IsEquipmentData accepts; every other added
    /// item goes to NewItemIdList instead.
    /// </summary>
    public List<int> NewEquipmentIdList = new List<int>();
    public List<int> NewItemIdList = new List<int>();

    public string playerPwd;
    public bool isHasNewFriendAgree;
    public bool isHasNewFriendAdded;
    public bool isHasAchievementFinish;
    public int selectedInitGacha;
    /// <summary>
    /// Starts true; while it is false, IsHasNewMailToRead reports new mail without looking at
    /// MailList. Clear sets it back to true.
    /// </summary>
    public bool isHasRecievedAllMails = true;
    public bool isFriendDataIsUpdated = true;
    public bool isHasSpecialShopRefresh = true;
    public DateTime nextItemMarketRefreshTime = DateTime.MinValue;

    //this var will control the UI using in the battle
    public bool ignoreLevelUpUI = false;

    private GameData() {}

    static GameData() {}

    /// <summary>
    /// Creates the instance lazily on the first call and returns that same object on every later
    /// call.
    /// </summary>
    public static GameData GetInstance()
    {
        if(Instance == null)
        {
            Instance = new GameData();
        }

        return Instance;
    }

    /// <summary>
    /// The setter does more than store the value: it empties all three "new" id lists and hooks
    /// delegates on the new player, so the "new" markers describe only additions made after this
    /// assignment.
    /// </summary>
    public PPlayer Player
    {
        get
        {
            return this.m_Player;
        }
        set
        {
            this.m_Player = value;
            NewCharacterIdList.Clear();
            NewEquipmentIdList.Clear();
            NewItemIdList.Clear();
            // Each character in a batch passed to this delegate is recorded by instance id, so
            // IsThisCharacterNew(id) becomes true for it.
            this.m_Player.AddCharacterDelegate(delegate (List<PCharacter> list) {
                foreach (PCharacter pChar in list)
                {
                    NewCharacterIdList.Add(pChar.id);
                }
            });
            // Splits each added item into the equipment list or the normal item list, using the
            // same test that GetEquipmentDataList uses.
            this.m_Player.AddItemsDelegate(delegate (List<PItem> list) {
                foreach (PItem pItem in list)
                {
                    if (EquipmentData.IsEquipmentData(pItem))
                    {
                        NewEquipmentIdList.Add(pItem.id);
                    }
                    else
                    {
                        NewItemIdList.Add(pItem.id);
                    }
                }
            });
        }
    }

    public PServerInfo SeverInfo
    {
        get;
        set;
    }

    public PFriend LastSearchFriend
    {
        get;
        set;
    }

    public sbyte[] LastAgreeFriendId
    {
        get;
        set;
    }

    public sbyte[] LastDeleteFriendId
    {
        get;
        set;
    }

    public PLimitPackage LimitPackage
    {
        get;
        set;
    }

    public PSign SignIn
    {
        get;
        set;
    }

    public PArena Arena
    {
        get;
        set;
    }

    public sbyte[] pid
    {
        get
        {
            return this.Player.pid;
        }
    }

    /// <summary>
    /// Renders pid as lowercase hex, two digits per byte. The cast to byte keeps negative sbytes in
    /// range: -1 becomes 255 and prints "ff", so { 1, -1 } yields "01ff". An empty pid yields an
    /// empty string.
    /// </summary>
    public string pid16
    {
        get
        {
            string pidStr16 = string.Empty;
            foreach (sbyte t in this.pid)
            {
                pidStr16 += ((byte)t).ToString("x2");
            }
            return pidStr16;
        }
    }

    /// <summary>
    /// Pads the portrait number to three digits, so portrait 7 gives "character007" and portrait
    /// 123 gives "character123".
    /// </summary>
    public string playerPortraitName
    {
        get
        {
            return "character" + this.Player.portrait.ToString("000");
        }
    }

    public int playerLv
    {
        get
        {
            return this.Player.lv;
        }
    }

    public string playerName
    {
        get
        {
            return this.Player.name;
        }
    }

    public int playerExp
    {
        get
        {
            return this.Player.exp;
        }
    }

    /// <summary>
    /// Exp value from the player exp table row of the current level.
    /// </summary>
    public int playerMaxExp
    {
        get
        {
            return PlayerExpReader.GetInstance().GetTable(this.Player.lv).exp;
        }
    }

    /// <summary>
    /// Exp value from the table row one level below the current one. Level 1 or lower returns 0, so
    /// the table is never asked for row 0.
    /// </summary>
    public int playerPrevLvMaxExp
    {
        get
        {
            if (this.Player.lv > 1)
            {
                return PlayerExpReader.GetInstance().GetTable(this.Player.lv - 1).exp;
            }
            else
            {
                return 0;
            }
        }
    }

    public int playerEnergy
    {
        get
        {
            return EnergyManager.GetEnergy();
        }
    }

    /// <summary>
    /// Maximum energy comes from the Frm_Energy formula with the player level as its argument, not
    /// from a stored field.
    /// </summary>
    public int playerMaxEnergy
    {
        get
        {
            return (int)GFormula.runFormula(ConstantData.Frm_Energy,GameData.GetInstance().playerLv);
        }
    }

    public int gemfree
    {
        get
        {
            return this.Player.gameCoin;
        }
    }

    public int gempay
    {
        get
        {
            return this.Player.gameCoinPay;
        }
    }

    /// <summary>
    /// Sum of free and paid gems; gemfree and gempay return the two parts separately.
    /// </summary>
    public int gem
    {
        get
        {
            return this.Player.gameCoin + this.Player.gameCoinPay;
        }
    }

    public int money
    {
        get
        {
            return this.Player.goldCoin;
        }
    }

    public int iron
    {
        get
        {
            return this.Player.iron;
        }
    }

    public int friendshipPoint
    {
        get
        {
            return this.Player.friendshipPoint;
        }
    }

    /// <summary>
    /// Sums stack counts over every item whose table data has type AwakenStone. Each PItem is
    /// wrapped through BaseTxtItemData.Create so its type and count can be read; 0 when the player
    /// has none.
    /// </summary>
    public int awakenstone
    {
        get
        {
            int awakenstone = 0;
            if (this.Player != null)
            {
                foreach (PItem pItem in this.Player.items)
                {
                    BaseTxtItemData itemData = BaseTxtItemData.Create(pItem);
                    if (itemData.itemType == ConstantItemType.AwakenStone)
                    {
                        awakenstone += itemData.GetCount();
                    }
                }
            }
            return awakenstone;
        }
    }

    public int arenascore
    {
        get
        {
            return this.Player.arenaScore;
        }
    }

    public int dungeonscore
    {
        get
        {
            return this.Player.dungeonScore;
        }
    }

    /// <summary>
    /// Returns 0 while collectionPersonal is empty. Otherwise it counts the collection coin
    /// currently held in the item list, summed by template id.
    /// </summary>
    public int collectionCoinNow
    {
        get
        {
            if (Player.collectionPersonal.Count == 0)
            {
                return 0;
            }
            return GetItemTotalByTemplateId(CollectionMarketReader.GetInstance().GetCollectionMarketCoinID());
        }
    }

    /// <summary>
    /// Unlike collectionCoinNow, this reads the value stored in collectionPersonal under the coin
    /// id, not the item stacks; it also returns 0 while that collection is empty.
    /// </summary>
    public int collectionCoinTotal
    {
        get
        {
            if(Player.collectionPersonal.Count == 0)
            {
                return 0;
            }
            return GetInstance().Player.collectionPersonal[CollectionMarketReader.GetInstance().GetCollectionMarketCoinID()];
        }
    }

    /// <summary>
    /// Maps the running sign-in count onto one cycle of the sign table. With 30 rows and days = 45
    /// the result is 15. When days = 30 the remainder is 0, and if the player signed today the
    /// method returns 30, so a just-finished cycle shows as full.
    /// </summary>
    public int alreadySignInDay
    {
        get
        {
            int totalSignInDay = SignReader.GetInstance().GetSignInTotal();
            int todaySignIn = this.Player.daily.days % totalSignInDay;
            if (isSignInToday && todaySignIn == 0)
            {
                return totalSignInDay;
            }
            return todaySignIn;
        }
    }

    /// <summary>
    /// Compares the last sign-in stamp with network time, not device time.
    /// </summary>
    public bool isSignInToday
    {
        get
        {
            return TimeUtil.IsSameDayByNetworkStamp(GetInstance().Player.daily.lastTime);
        }
    }

    /// <summary>
    /// True once the card's end time falls within three days of network time, or has already
    /// passed. With an end two days away, now plus three days is later than the end, so this
    /// returns true.
    /// </summary>
    public bool isMoonCardExpired {
        get {
            DateTime networkDatetime = TimeUtil.GetNetworkTime().AddDays(3);
            return networkDatetime >= Player.monthCardEndTime;
        }
    }

    /// <summary>
    /// Largest mail id in MailList. Starts at 0, so an empty list, or one holding only ids of 0 or
    /// below, returns 0.
    /// </summary>
    public int lastMailId
    {
        get
        {
            int lastMailID = 0;
            foreach (PMail pMail in MailList)
            {
                lastMailID = pMail.id <= lastMailID ? lastMailID : pMail.id;
            }
            return lastMailID;
        }
    }

    public string announcementJson
    {
        get;
        set;
    }

    public string bannerJson {
        get;
        set;
    }

    /// <summary>
    /// Merges a server player update into the current player. A null argument is ignored. Level-up
    /// UI is only raised when the incoming level is higher and ignoreLevelUpUI is false.
    /// </summary>
    public void PlayerReplace2(PPlayer player)
    {
        if (player == null) return;

        if (player.lv > Player.lv && !ignoreLevelUpUI)
        {
            // The "prev" values must be read before Replace2 and the "next" values after it,
            // because playerLv reads the player being replaced and playerEnergy is read again once
            // the merge is done.
            LevelUpInfo levelUpInfo = new LevelUpInfo();
            levelUpInfo.prevLv = playerLv;
            levelUpInfo.prevEnergy = playerEnergy;

            Player.Replace2(player);
            
            levelUpInfo.nextLv = playerLv;
            levelUpInfo.nextEnergy = playerEnergy;

            LegendRoot.GetInstance().ActiveObj(new LogicLevelUp(levelUpInfo));
            // Reports the new level string together with the fixed game, user and server ids from
            // ConstantData.
            FrConstantAction.UpdateRoleInfo(ConstantData.GameID, ConstantData.UID, ConstantData.ServerId, playerLv.ToString());
        }
        else
        {
            Player.Replace2(player);
        }
    }

    public FriendData lastSearchFriendData
    {
        get
        {
            return new FriendData(LastSearchFriend);
        }
    }

    /// <summary>
    /// Bit 0 (value 1) of lifetime still clear means true. A lifetime of 6 has bit 0 clear and
    /// returns true; 7 returns false.
    /// </summary>
    public bool isFirstEnter
    {
        get
        {
            return (this.Player.lifetime & 1L) == 0L;
        }
    }

    /// <summary>
    /// Tests bit 2 (value 4) of lifetime: 4 or 5 return true, 3 returns false.
    /// </summary>
    public bool isFirstInfinityLose
    {
        get
        {
            return (this.Player.lifetime & 4L) != 0L;
        }
    }

    /// <summary>
    /// Resets the session lists and the arena data and restores both refresh flags to true. Player
    /// itself and the "new" id lists are left untouched.
    /// </summary>
    public void Clear()
    {
        MailList.Clear();
        FriendList.Clear();
        SixManList.Clear();
        Arena = null;
        isHasRecievedAllMails = true;
        isFriendDataIsUpdated = true;
    }

    /// <summary>
    /// Drops item stacks whose num is zero or negative. They are gathered first and removed
    /// afterward, because removing from a List while a foreach walks it throws
    /// InvalidOperationException.
    /// </summary>
    public void CheckItems()
    {
        if (Player != null)
        {
            List<PItem> removeList = new List<PItem>();
            foreach (PItem pItem in Player.items)
            {
                if (pItem.num <= 0)
                {
                    removeList.Add(pItem);
                }
            }
            foreach (PItem pItem in removeList)
            {
                Player.items.Remove(pItem);
            }
        }
    }

    /// <summary>
    /// Matches on the template itemId across all of the player's items, not only equipment, and
    /// stops at the first hit.
    /// </summary>
    public bool IsExistOneEquipment(int itemID)
    {
        if (Player != null)
        {
            foreach (PItem t in Player.items)
            {
                if (t.itemId == itemID)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Looks up each owned character's table row and checks its group. Rows that come back null are
    /// skipped instead of failing.
    /// </summary>
    public bool IsExistOneGroupCharacter(int groupId)
    {
        if (Player != null)
        {
            foreach (PCharacter p in Player.character)
            {
                TXTcharacter table = CharacterReader.GetInstance().GetTable(p.characterId);
                if (table != null)
                {
                    if (table.group == groupId)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Wraps a single character in a list so it goes through the same removal path as
    /// RemoveCharacters.
    /// </summary>
    public void RemoveCharacter(CharacterData charData)
    {
        List<CharacterData> list = new List<CharacterData>();
        list.Add(charData);
        RemoveCharacters(list);
    }

    /// <summary>
    /// Characters are matched by instance id. The inner loop keeps the last match and only removes
    /// after the scan, so Player.character is never changed while it is being enumerated. Ids the
    /// player does not own are ignored.
    /// </summary>
    public void RemoveCharacters(List<CharacterData> charList)
    {
        foreach (CharacterData character in charList)
        {
            PCharacter targetCharacter = null;
            foreach (PCharacter pCharacter in Player.character)
            {
                if (pCharacter.id == character.id)
                {
                    targetCharacter = pCharacter;
                }
            }
            if (targetCharacter != null)
            {
                Player.character.Remove(targetCharacter);
            }
        }
    }

    /// <summary>
    /// Builds a fixed starting roster of four level-1 self-owned characters from hard-coded
    /// character ids.
    /// </summary>
    public List<CharacterData> GetInitCharacters()
    {
        List<CharacterData> charDataList = new List<CharacterData>();
        charDataList.Add(new CharacterData(4, 1, CharacterOwnership.Self));
        charDataList.Add(new CharacterData(8, 1, CharacterOwnership.Self));
        charDataList.Add(new CharacterData(12, 1, CharacterOwnership.Self));
        charDataList.Add(new CharacterData(16, 1, CharacterOwnership.Self));
        return charDataList;
    }

    /// <summary>
    /// Looks up by instance id (PCharacter.id) and returns the first match, or null when none
    /// matches.
    /// </summary>
    public PCharacter GetCharacterByID(int id)
    {
        PCharacter targetCharacter = null;
        foreach (PCharacter pCharacter in Player.character)
        {
            if (pCharacter.id == id)
            {
                targetCharacter = pCharacter;
                break;
            }
        }
        return targetCharacter;
    }

    /// <summary>
    /// Looks up by template characterId, so if several copies of one character are owned, only the
    /// first in Player.character is returned.
    /// </summary>
    public PCharacter GetCharacterByCharacterID(int characterId)
    {
        PCharacter targetCharacter = null;
        foreach (PCharacter pCharacter in Player.character)
        {
            if (pCharacter.characterId == characterId)
            {
                targetCharacter = pCharacter;
                break;
            }
        }
        return targetCharacter;
    }

    /// <summary>
    /// Wraps the owned character as self-owned CharacterData, or returns null when the id is not
    /// owned.
    /// </summary>
    public CharacterData GetCharacterDataByID(int id)
    {
        PCharacter pChar = GetCharacterByID(id);
        if (pChar != null)
        {
            return new CharacterData(pChar, CharacterOwnership.Self);
        }
        return null;
    }

    public bool IsHasNewCharacterGet()
    {
        return IsHasNewGet(NewCharacterIdList);
    }

    public bool IsHasNewEquipmentGet()
    {
        return IsHasNewGet(NewEquipmentIdList);
    }

    public bool IsHasNewItemGet()
    {
        return IsHasNewGet(NewItemIdList);
    }

    /// <summary>
    /// Any id still present counts as a "new" marker to show.
    /// </summary>
    private bool IsHasNewGet(List<int> idList)
    {
        return idList.Count > 0;
    }

    public bool IsThisCharacterNew(int id)
    {
        return IsThisNew(NewCharacterIdList, id);
    }

    public bool IsThisEquipmentNew(int id)
    {
        return IsThisNew(NewEquipmentIdList, id);
    }
    public bool IsThisItemNew(int id)
    {
        return IsThisNew(NewItemIdList, id);
    }

    private bool IsThisNew(List<int> idList, int id)
    {
        foreach (int i in idList)
        {
            if (i == id)
            {
                return true;
            }
        }
        return false;
    }

    public void SetCharacterNotNew(int id)
    {
        SetNotNew(NewCharacterIdList, id);
    }

    public void SetEquipmentNotNew(int id)
    {
        SetNotNew(NewEquipmentIdList, id);
    }

    public void SetItemNotNew(int id)
    {
        SetNotNew(NewItemIdList, id);
    }

    /// <summary>
    /// Finds a stored value equal to id and removes it through List.Remove, which drops only the
    /// first occurrence, so an id recorded twice stays new after one call. An id that is absent is
    /// a no-op.
    /// </summary>
    private void SetNotNew(List<int> idList, int id)
    {
        int indexOfId = -1;
        foreach (int i in idList)
        {
            if (i == id)
            {
                indexOfId = i;
                break;
            }
        }
        if (indexOfId > -1)
        {
            idList.Remove(indexOfId);
        }
    }

    public void SetAllCharactersNotNew()
    {
        SetAllNotNew(NewCharacterIdList);
    }

    public void SetAllEquipmentsNotNew()
    {
        SetAllNotNew(NewEquipmentIdList);
    }

    public void SetAllItemsNotNew()
    {
		SetAllNotNew(NewItemIdList);
    }

    private void SetAllNotNew(List<int> idList)
    {
        idList.Clear();
    }

    /// <summary>
    /// Returns the first level entry with the given groupId, or null.
    /// </summary>
    public PLevel GetLevelByGroupID(int id)
    {
        PLevel targetLevel = null;
        foreach (PLevel pLevel in Player.levels)
        {
            if (pLevel.groupId == id)
            {
                targetLevel = pLevel;
                break;
            }
        }
        return targetLevel;
    }

    /// <summary>
    /// Prefers the formation whose id equals lastBattleFormationId, when that id is positive and
    /// still present. Otherwise it falls back to the first formation, and returns null when there
    /// are none.
    /// </summary>
    public PBattleFormation GetDefaultFormation()
    {
        if (GetInstance().Player.playerFight.lastBattleFormationId > 0)
        {
            for (int i=0; i < GetInstance().Player.playerFight.battleFormation.Count; i++)
            {
                if (GetInstance().Player.playerFight.battleFormation[i].id == GetInstance().Player.playerFight.lastBattleFormationId)
                {
                    return GetInstance().Player.playerFight.battleFormation[i];
                }
            }
        }

        if (GetInstance().Player.playerFight.battleFormation.Count > 0)
        {
            return GetInstance().Player.playerFight.battleFormation[0];
        }

        return null;
    }

    /// <summary>
    /// Sums battlePoint over the default formation's six member slots, where 0 marks an empty slot.
    /// With no formation the result is 0.
    /// </summary>
    public int GetDefaultFormationBattlePoint()
    {
        PBattleFormation pBattleFormation = GetDefaultFormation();
        if (pBattleFormation == null)
        {
            return 0;
        }
        List<CharacterData> charDataList = new List<CharacterData>();
        if (pBattleFormation.member0 != 0)
        {
            charDataList.Add(GetCharacterDataByID(pBattleFormation.member0));
        }
        if (pBattleFormation.member1 != 0)
        {
            charDataList.Add(GetCharacterDataByID(pBattleFormation.member1));
        }
        if (pBattleFormation.member2 != 0)
        {
            charDataList.Add(GetCharacterDataByID(pBattleFormation.member2));
        }
        if (pBattleFormation.member3 != 0)
        {
            charDataList.Add(GetCharacterDataByID(pBattleFormation.member3));
        }
        if (pBattleFormation.member4 != 0)
        {
            charDataList.Add(GetCharacterDataByID(pBattleFormation.member4));
        }
        if (pBattleFormation.member5 != 0)
        {
            charDataList.Add(GetCharacterDataByID(pBattleFormation.member5));
        }
        int battlePoint = 0;
        foreach (CharacterData charData in charDataList)
        {
            battlePoint += charData.battlePoint;
        }
        return battlePoint;
    }

    public List<EquipmentData> GetEquipmentList(PCharacter character)
    {
        return GetEquipmentList(character, Player.items);
    }

    /// <summary>
    /// Collects equipment for the four slots in slot order, matching slot values against item
    /// instance ids; slots holding 0 are empty. Passing null for items means the player's own items
    /// are searched.
    /// </summary>
    public List<EquipmentData> GetEquipmentList(PCharacter character, List<PItem> items)
    {
        if (items == null)
        {
            items = Player.items;
        }
        List<int> equipmentIds = new List<int>();
        if (character.equipment1 != 0)
        {
            equipmentIds.Add(character.equipment1);
        }
        if (character.equipment2 != 0)
        {
            equipmentIds.Add(character.equipment2);
        }
        if (character.equipment3 != 0)
        {
            equipmentIds.Add(character.equipment3);
        }
        if (character.equipment4 != 0)
        {
            equipmentIds.Add(character.equipment4);
        }
        List<EquipmentData> equipmentDataList = new List<EquipmentData>();
        if (items != null)
        {
            foreach (int eId in equipmentIds)
            {
                foreach (PItem item in items)
                {
                    if (item.id == eId)
                    {
                        equipmentDataList.Add(new EquipmentData(item));
                    }
                }
            }
        }
        return equipmentDataList;
    }

    /// <summary>
    /// True when the owned count has reached or passed capacity, so a 50-slot roster holding 50
    /// characters counts as lacking.
    /// </summary>
    public bool IsCharacterGridNumLacking()
    {
        return GetCharacterTotal() >= GetCharacterGridTotal();
    }

    public bool IsItemGridNumLacking()
    {
        return GetItemTotal() >= GetItemGridTotal();
    }

    public int GetCharacterTotal()
    {
        return Player.character.Count;
    }

    /// <summary>
    /// Capacity is the Frm_Hero_Base formula value plus the slots the player has bought.
    /// </summary>
    public int GetCharacterGridTotal()
    {
        return (int)GFormula.runFormula(ConstantData.Frm_Hero_Base) + GetInstance().Player.extendCharacterGridNum;
    }

    /// <summary>
    /// Adds one purchase step to the current capacity unless that would pass the cap. With cur 60,
    /// add 5 and max 100 the result is 65; with cur 98 the sum 103 is over 100, so 98 comes back
    /// unchanged.
    /// </summary>
    public int GetNextCharacterGridTotal()
    {
        int add = (int)GFormula.runFormula(ConstantData.Frm_Hero_Add);
        int max = (int)GFormula.runFormula(ConstantData.Frm_Hero_Max);
        int cur = GetCharacterGridTotal();
        return (add + cur <= max) ? add + cur : cur;
    }

    public int GetBuyCharacterGridPrice()
    {
        return (int)GFormula.runFormula(ConstantData.Frm_Hero_Price);
    }

    /// <summary>
    /// Counts stacks, not quantities: each PItem with a known item table row adds 1, whatever its
    /// num. Items without a table row are left out.
    /// </summary>
    public int GetItemTotal()
    {
        int totalCount = 0;
        foreach (PItem pItem in Player.items)
        {
            TXTbaseitem table = ItemReader.GetInstance().GetTable(pItem.itemId);
            if (table == null)
            {
                continue;
            }
            totalCount++;
        }
        return totalCount;
    }

    /// <summary>
    /// Item capacity is the Frm_Item_Base formula value plus the item slots the player has bought.
    /// </summary>
    public int GetItemGridTotal()
    {
        return (int)GFormula.runFormula(ConstantData.Frm_Item_Base) + GetInstance().Player.extendItemGridNum;
    }

    /// <summary>
    /// Same capping rule as GetNextCharacterGridTotal, using the item formulas.
    /// </summary>
    public int GetNextItemGridTotal()
    {
        int add = (int)GFormula.runFormula(ConstantData.Frm_Item_Add);
        int max = (int)GFormula.runFormula(ConstantData.Frm_Item_Max);
        int cur = GetItemGridTotal();
        return (add + cur <= max) ? add + cur : cur;
    }

    public int GetBuyItemGridPrice()
    {
        return (int)GFormula.runFormula(ConstantData.Frm_Item_Price);
    }

    /// <summary>
    /// Owned characters in the same group as charData, leaving out charData itself by instance id.
    /// </summary>
    public List<CharacterData> GetSameTypeCharacterList(CharacterData charData)
    {
        List<CharacterData> sameTypeCharaterList = new List<CharacterData>();
        List<CharacterData> charList = GetCharacterList();
        foreach (CharacterData data in charList)
        {
            if (charData.id == data.id)
            {
                continue;
            }
            if (charData.group == data.group)
            {
                sameTypeCharaterList.Add(data);
            }
        }
        return sameTypeCharaterList;
    }

    /// <summary>
    /// Reads the character's resolve_item_id from its table row and sums num over every owned stack
    /// whose item table id equals it. Items without a table row are skipped.
    /// </summary>
    public int GetSameTypeCharacterPiecesCount(CharacterData charData)
    {
        int resolve_item_id = CharacterReader.GetInstance().GetTable(charData.characterId).resolve_item_id;
        int count = 0;
        foreach (PItem pItem in Player.items)
        {
            TXTbaseitem i = ItemReader.GetInstance().GetTable(pItem.itemId);
            if (i == null)
            {
                continue;
            }
            if (i.item_id != resolve_item_id)
            {
                continue;
            }
            count += pItem.num;
        }
        return count;
    }

    /// <summary>
    /// Every owned character except the one with charData's instance id, each wrapped as new
    /// CharacterData.
    /// </summary>
    public List<CharacterData> GetCharacterListWithout(CharacterData charData)
    {
        List<CharacterData> charList = new List<CharacterData>();
        if (Player != null)
        {
            foreach (PCharacter pChar in Player.character)
            {
                if (pChar.id != charData.id)
                {
                    charList.Add(new CharacterData(pChar));
                }
            }
        }
        return charList;
    }

    public List<CharacterData> GetCharacterList()
    {
        List<CharacterData> charList = new List<CharacterData>();
        if (Player != null)
        {
            foreach (PCharacter pChar in Player.character)
            {
                charList.Add(new CharacterData(pChar));
            }
        }
        return charList;
    }

    /// <summary>
    /// Must run before IsCharacterInFormation, which only reads the list built here. It collects
    /// positive member ids from formations whose ftype is not 1, then the character ids of any
    /// dungeon and event dungeon that is not over, then copies the result into both "original"
    /// lists.
    /// </summary>
    public void SetDataToTempInFormationChars ()
    {
        tempInFormationChars.Clear ();
        for (int i = 0; i < Player.playerFight.battleFormation.Count; i++)
        {
            if (Player.playerFight.battleFormation[i].ftype == 1)
            {
                continue;
            }
            if (Player.playerFight.battleFormation[i].member0 > 0)
            {
                tempInFormationChars.Add (Player.playerFight.battleFormation[i].member0);
            }
            if (Player.playerFight.battleFormation[i].member1 > 0)
            {
                tempInFormationChars.Add (Player.playerFight.battleFormation[i].member1);
            }
            if (Player.playerFight.battleFormation[i].member2 > 0)
            {
                tempInFormationChars.Add (Player.playerFight.battleFormation[i].member2);
            }
            if (Player.playerFight.battleFormation[i].member3 > 0)
            {
                tempInFormationChars.Add (Player.playerFight.battleFormation[i].member3);
            }
            if (Player.playerFight.battleFormation[i].member4 > 0)
            {
                tempInFormationChars.Add (Player.playerFight.battleFormation[i].member4);
            }
            if (Player.playerFight.battleFormation[i].member5 > 0)
            {
                tempInFormationChars.Add (Player.playerFight.battleFormation[i].member5);
            }
        }
        if (!Player.playerFight.dungeon.dungeonOver)
        {
            foreach (PDungeonCharacter PDC in Player.playerFight.dungeon.dungeonCharacterList.Values())
            {
                if (PDC.id > 0)
                {
                    tempInFormationChars.Add(PDC.id);
                }
            }
        }

        if (!Player.playerFight.dungeonEvent.dungeonOver)
        {
            foreach (PDungeonCharacter PDC in Player.playerFight.dungeonEvent.dungeonCharacterList.Values())
            {
                if (PDC.id > 0)
                {
                    tempInFormationChars.Add(PDC.id);
                }
            }
        }

        originalInFormationChar.Clear ();
        originalInFormationCharConst.Clear();
        for (int i = 0; i < tempInFormationChars.Count; i++)
        {
            originalInFormationChar.Add (tempInFormationChars [i]);
            originalInFormationCharConst.Add (tempInFormationChars [i]);
        }
    }

    /// <summary>
    /// Linear search of the cached tempInFormationChars list; it returns false whenever
    /// SetDataToTempInFormationChars has not filled it yet.
    /// </summary>
    public bool IsCharacterInFormation(int characterID)
    {
        bool isInFormation = false;
        for (int i = 0; i < tempInFormationChars.Count; i++)
        {
            if (tempInFormationChars [i] == characterID)
            {
                isInFormation = true;
                break;
            }
        }
        return isInFormation;
    }

    public int GetCharacterFormation(int characterID)
    {
        int formationindex = -1;
        return formationindex;
    }

    /// <summary>
    /// Builds one max-level entry per character table row, keeps only those whose isExistInManual
    /// flag is set, and sorts them with CharSort.IdSort.
    /// </summary>
    public List<CharacterData> GetCharacterManual()
    {
        List<CharacterData> charList = new List<CharacterData>();
        Dictionary<int, TXTcharacter> characterInfoDictionary = CharacterReader.GetInstance().TableDic;
        foreach (KeyValuePair<int, TXTcharacter> item in characterInfoDictionary)
        {
            CharacterData characterData = new CharacterData(item.Value.id, item.Value.maxlv, CharacterOwnership.Self, 0, null, true);
            if (characterData.isExistInManual)
            {
                charList.Add(characterData);
            }
        }
        charList.Sort(new CharSort.IdSort());
        return charList;
    }

    /// <summary>
    /// album is a bitfield with eight character ids per byte. characterId 10 gives group 1 and
    /// offset 1, so bit 0x02 of album[1] is tested; &lt;&lt; binds tighter than &amp;, so the mask
    /// is applied before the test. Ids past the array count as unset, and the boss album list is
    /// checked as a fallback.
    /// </summary>
    public bool IsActiveInManual(CharacterData charData)
    {
        int group = (charData.characterId - 1) / 8;
        int offset = (charData.characterId - 1) % 8;
        bool isInManual = (group < Player.album.Length && (Player.album[group] & 0x01 << offset) != 0x00);
        bool isInBossAlbum = false;
        if (Player.bossAlbum != null)
        {
            foreach (short bossId in Player.bossAlbum)
            {
                if (charData.characterId == bossId)
                {
                    isInBossAlbum = true;
                    break;
                }
            }
        }
        return isInManual ? true : isInBossAlbum;
    }

    /// <summary>
    /// Returns the stored quickClearNum only when its updateTime falls on the current network day;
    /// an older record or a level with no history gives 0.
    /// </summary>
    public int GetAlreadyQuickVictoryTimes(int levelID)
    {
        short alreadyQuickTimes = 0;
        if (Player.playerFight.levelsHistory.ContainsKey(levelID))
        {
            PLevelPass pLevelPass = Player.playerFight.levelsHistory[levelID];
            alreadyQuickTimes = pLevelPass.quickClearNum;
            if (!TimeUtil.IsSameDayByNetworkStamp(pLevelPass.updateTime))
            {
                return 0;
            }
        }
        return alreadyQuickTimes;
    }

    /// <summary>
    /// Removes count units of one template across its stacks in list order. With stacks of 3 and 5
    /// and a count of 6, the first stack drops to 0 and the second to 2. Emptied stacks stay in the
    /// list until CheckItems runs.
    /// </summary>
    public void ReduceNormalItemCount(BaseTxtItemData normalItem, int count)
    {
        foreach (PItem item in Player.items)
        {
            if (item.itemId != normalItem.itemid)
            {
                continue;
            }
            if (item.num >= count)
            {
                item.num -= (short)count;
                break;
            }
            count -= item.num;
            item.num = 0;
        }
    }

    /// <summary>
    /// Removes items by instance id. Ids that are not found are skipped.
    /// </summary>
    public void RemoveNormalItems(List<NormalItemData> normalList)
    {
        foreach (NormalItemData normalItem in normalList)
        {
            PItem targetItem = null;
            foreach (PItem pItem in Player.items)
            {
                if (pItem.id == normalItem.id)
                {
                    targetItem = pItem;
                }
            }
            if (targetItem != null)
            {
                Player.items.Remove(targetItem);
            }
        }
    }

    /// <summary>
    /// Wraps every item that NormalItemData.IsNormalItemData accepts.
    /// </summary>
    public List<NormalItemData> GetNormalItemDataList()
    {
        List<NormalItemData> normalDataList = new List<NormalItemData>();
        if (Player != null)
        {
            foreach (PItem normalItem in Player.items)
            {
                if (NormalItemData.IsNormalItemData(normalItem))
                {
                    normalDataList.Add(new NormalItemData(normalItem));
                }
            }
        }
        return normalDataList;
    }

    /// <summary>
    /// Normal items whose type is GachaTicket.
    /// </summary>
    public List<NormalItemData> GetGachaTickets()
    {
        List<NormalItemData> normalItemList = new List<NormalItemData>();
        List<NormalItemData> list = GameData.GetInstance().GetNormalItemDataList();
        foreach (NormalItemData n in list)
        {
            if (n.itemType == ConstantItemType.GachaTicket)
            {
                normalItemList.Add(n);
            }
        }
        return normalItemList;
    }

    /// <summary>
    /// Normal items whose isCanSell flag is set.
    /// </summary>
    public List<NormalItemData> GetOnSaleNormalItemDataList()
    {
        List<NormalItemData> normalDataList = GetNormalItemDataList();
        List<NormalItemData> normalDataWillShowList = new List<NormalItemData>();
        foreach (NormalItemData n in normalDataList)
        {
            if (n.isCanSell)
            {
                normalDataWillShowList.Add(n);
            }
        }
        return normalDataWillShowList;
    }

    /// <summary>
    /// Id 0 returns null at once, because empty equipment slots hold 0 and would otherwise match
    /// the first character.
    /// </summary>
    public CharacterData GetEquipmentOwner(int id)
    {
        if (id == 0)
        {
            return null;
        }
        if (Player != null)
        {
            foreach (PCharacter character in Player.character)
            {
                if (character.equipment1 == id || character.equipment2 == id || character.equipment3 == id || character.equipment4 == id)
                {
                    return new CharacterData(character);
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Finds an item by instance id and wraps it through BaseTxtItemData.Create; null when absent.
    /// </summary>
    public BaseTxtItemData GetItemData(int id)
    {
        if (Player != null)
        {
            foreach (PItem item in Player.items)
            {
                if (item.id == id)
                {
                    return BaseTxtItemData.Create(item);
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Sums num over every stack with the given template id. Stacks of 3 and 4 give 7; with no
    /// items, or a null item list, the result is 0.
    /// </summary>
    public int GetItemTotalByTemplateId(int itemId)
    {
        int total = 0;
        if (Player != null && Player.items != null)
        {
            foreach (PItem item in Player.items)
            {
                if (item.itemId == itemId)
                {
                    total += item.num;
                }
            }
        }
        return total;
    }

    public List<BaseTxtItemData> GetItemDataByTemplateId(int itemId)
    {
        List<BaseTxtItemData> list = new List<BaseTxtItemData>();
        if (Player != null)
        {
            foreach (PItem item in Player.items)
            {
                if (item.itemId == itemId)
                {
                    BaseTxtItemData itemData = BaseTxtItemData.Create(item);
                    list.Add(itemData);
                }
            }
        }
        return list;
    }

    /// <summary>
    /// Returns up to selectCount entries, one list slot per unit, taking stacks in order. With
    /// stacks of 3 and 5 and selectCount 4, the first stack is added three times and the second
    /// once. When fewer units exist than requested, the list is shorter.
    /// </summary>
    public List<BaseTxtItemData> GetSelectedItemDataListByTemplateId(int itemId, int selectCount)
    {
        List<BaseTxtItemData> list = new List<BaseTxtItemData>();
        List<BaseTxtItemData> itemList = GameData.GetInstance().GetItemDataByTemplateId(itemId);
        foreach (BaseTxtItemData item in itemList)
        {
            if (item.GetCount() < selectCount)
            {
                for (int i = 0; i < item.GetCount(); i++)
                {
                    list.Add(item);
                }
                selectCount -= item.GetCount();
            }
            else
            {
                for (int i = 0; i < selectCount; i++)
                {
                    list.Add(item);
                }
                break;
            }
        }
        return list;
    }

    public List<EquipmentData> GetEquipmentDataList()
    {
        List<EquipmentData> equipmentDataList = new List<EquipmentData>();
        if (Player != null)
        {
            foreach (PItem item in Player.items)
            {
                if (EquipmentData.IsEquipmentData(item))
                {
                    equipmentDataList.Add(new EquipmentData(item));
                }
            }
        }
        return equipmentDataList;
    }

    /// <summary>
    /// The explicit cast needs BaseTxtItemData.Create to return a NormalItemData for this item
    /// type; any other type would make it throw InvalidCastException.
    /// </summary>
    public List<NormalItemData> GetEnchantUpMaterialList()
    {
        List<NormalItemData> normalDataList = new List<NormalItemData>();
        if (Player != null)
        {
            foreach (PItem item in Player.items)
            {
                BaseTxtItemData data = BaseTxtItemData.Create(item);
                if (data.itemType == ConstantItemType.Character_Ability_Material)
                {
                    normalDataList.Add((NormalItemData)data);
                }
            }
        }
        return normalDataList;
    }

    /// <summary>
    /// Resource-type items whose item table row gives a positive character_exp.
    /// </summary>
    public List<BaseTxtItemData> GetLevelUpMaterialList()
    {
        List<BaseTxtItemData> equipmentDataList = new List<BaseTxtItemData>();
        if (Player != null)
        {
            foreach (PItem item in Player.items)
            {
                BaseTxtItemData data = BaseTxtItemData.Create(item);
                if (data.itemType == ConstantItemType.Resource)
                {
                    TXTitem targetItem = ItemReader.GetInstance().GetTable (data.itemid) as TXTitem;
                    if (targetItem.character_exp > 0)
                    {
                        equipmentDataList.Add(data);
                    }
                }
            }
        }
        return equipmentDataList;
    }

    /// <summary>
    /// Starts from all equipment minus the target and then appends upgrade materials. List.Remove
    /// takes the target out only if EquipmentData's equality matches it against one of the freshly
    /// built entries.
    /// </summary>
    public List<BaseTxtItemData> GetEquipmentUpgradeMaterialDataList(EquipmentData targetEquipment)
    {
        List<EquipmentData> equipmentDataList = GetEquipmentDataList();
        equipmentDataList.Remove(targetEquipment);
        List<BaseTxtItemData> list = new List<BaseTxtItemData>();
        foreach (EquipmentData equipmentData in equipmentDataList)
        {
            list.Add(equipmentData);
        }
        if (Player != null)
        {
            foreach (PItem item in Player.items)
            {
                if (NormalItemData.IsNormalItemData(item))
                {
                    NormalItemData nIData = new NormalItemData(item);
                    if (nIData.itemType == ConstantItemType.Equipment_Upgrade_Material)
                    {
                        list.Add(nIData);
                    }
                }
            }
        }
        return list;
    }

    public List<NormalItemData> GetSkillUpgradeMaterial()
    {
        List<NormalItemData> normalDataList = new List<NormalItemData>();
        if (Player != null)
        {
            foreach (PItem item in Player.items)
            {
                BaseTxtItemData data = BaseTxtItemData.Create(item);
                if (data.itemType == ConstantItemType.Skill_Material)
                {
                    normalDataList.Add((NormalItemData)data);
                }
            }
        }
        return normalDataList;
    }

    /// <summary>
    /// Joins one random entry from each list, in dictionary order. UnityEngine.Random.Range with
    /// ints excludes the upper bound, so every index stays inside the list.
    /// </summary>
    public string GetRandomName()
    {
        Dictionary<sbyte, List<string>> nameDictionary = NameDictionaryReader.GetInstance().GetTableDic();
        string name = string.Empty;
        foreach (KeyValuePair<sbyte, List<string>> nameDic in nameDictionary)
        {
            List<string> itemList = nameDic.Value;
            name += itemList[UnityEngine.Random.Range(0, itemList.Count)];
        }
        return name;
    }

    public double GetArenaRewardTime()
    {
        return GFormula.runFormula(ConstantData.Frm_ArenaRewardTime);
    }

	public double GetTournamentWeekRewardTime()
	{
		return 0f;
	}

    /// <summary>
    /// True as soon as any weekly task has state 1.
    /// </summary>
    public bool IsHasWeeklyTaskFinish()
    {
        foreach (PWeeklyTask weeklyTask in Player.weeklyTasks)
        {
            if (weeklyTask.state == 1)
            {
                return true;
            }
        }
        return false;
    }

    public List<WeeklyTaskData> GetWeeklyTaskList()
    {
        List<WeeklyTaskData> weeklyTaskDataList = new List<WeeklyTaskData>();
        foreach (PWeeklyTask weeklyTask in Player.weeklyTasks)
        {
            weeklyTaskDataList.Add(new WeeklyTaskData(weeklyTask));
        }
        return weeklyTaskDataList;
    }

    /// <summary>
    /// First checks stored tasks for state 1. If none has it, the result comes from the first
    /// energy task in the sequence-1 list, whose state is computed from the current time by
    /// GetEnergyDailyTask; the loop returns on that first energy task.
    /// </summary>
    public bool IsHasDailyTaskFinish()
    {
        foreach (PDailyTask dailyTask in Player.dailyTasks)
        {
            if (dailyTask.state == 1)
            {
                return true;
            }
        }

        List<TXTdaily_task> txtDailyTaskList = DailyTaskReader.GetInstance().GetListOfSequence1();
        foreach (TXTdaily_task txtDailyTask in txtDailyTaskList)
        {
            PDailyTask firstInList = new PDailyTask();
            if (DailyTaskReader.GetInstance().IsEnergyTask(txtDailyTask.type))
            {
                firstInList = GetEnergyDailyTask(txtDailyTask);
                return firstInList.state == 1;
            }
        }
        return false;
    }

    /// <summary>
    /// Looks at growth rows at or below the player level. The first such row returns false if
    /// growth was not bought; otherwise a reward is pending if nothing has been claimed or that
    /// row's level is not among the claimed growths. With no qualifying rows the result is false.
    /// </summary>
    public bool WhetherThereIsLevelReward()
    {
        bool WhetherThereIsReward = false;
        Dictionary<int, TXTgrowth> growthTableDic = GrowthReader.GetInstance().GetTableDic();
        foreach (TXTgrowth growthTable in growthTableDic.Values)
        {
            if (growthTable.level <= playerLv)
            {
                if (this.Player.PPromotion == null || !(this.Player.PPromotion.buyGrowth))
                {
                    return false;
                }
                if (this.Player.growths.Count == 0)
                {
                    WhetherThereIsReward = true;
                    break;
                }
                bool gotReward = false;
                foreach (var v in this.Player.growths.Values())
                {
                    if (v.level == growthTable.level)
                    {
                        gotReward = true;
                        break;
                    }
                }
                if (!gotReward)
                {
                    WhetherThereIsReward = true;
                }
                if (WhetherThereIsReward)
                {
                    break;
                }
            }
        }
        
        return WhetherThereIsReward;
    }

    /// <summary>
    /// Two passes with the same pattern: cost rows reached by consumeGem are checked against the
    /// claimed cost ids, and only when none is pending are purchase rows reached by chargeMoney
    /// checked against the claimed purchase ids.
    /// </summary>
    public bool WhetherThereIsCumulativeReward()
    {
        bool WhetherThereIsReward = false;
        Dictionary<int, TXTcumulativecost> cumulativeCostTableDic = CumulativeCostReader.GetInstance().GetTableDic();
        foreach (TXTcumulativecost cumulativeCostTable in cumulativeCostTableDic.Values)
        {
            if (cumulativeCostTable.cost_gem <= this.Player.consumeGem)
            {
                if (this.Player.cumulativecostReward.Count == 0)
                {
                    WhetherThereIsReward = true;
                    break;
                }
                
                bool gotReward = false;
                foreach (int reward in this.Player.cumulativecostReward)
                {
                    if (reward == cumulativeCostTable.id)
                    {
                        gotReward = true;
                        break;
                    }
                }
                if (!gotReward)
                {
                    WhetherThereIsReward = true;
                }
                if (WhetherThereIsReward)
                {
                    break;
                }
            }
        }

        if (!WhetherThereIsReward)
        {
            /*游戏币 开始*/
            Dictionary<int, TXTcumulativepurchase> cumulativepurchaseTableDic = CumulativePurchaseReader.GetInstance().GetTableDic();
            foreach (TXTcumulativepurchase cumulativepurchaseTable in cumulativepurchaseTableDic.Values)
            {
                if (cumulativepurchaseTable.need_gem_pay <= this.Player.chargeMoney)
                {
                    if (this.Player.cumulativepurchaseReward.Count == 0)
                    {
                        WhetherThereIsReward = true;
                        break;
                    }

                    bool gotReward = false;
                    foreach (int reward in this.Player.cumulativepurchaseReward)
                    {
                        if (reward == cumulativepurchaseTable.id)
                        {
                            gotReward = true;
                            break;
                        }
                    }
                    if (!gotReward)
                    {
                        WhetherThereIsReward = true;
                    }
                    if (WhetherThereIsReward)
                    {
                        break;
                    }
                }
            }
            /*游戏币 结束*/
        }
        
        return WhetherThereIsReward;
    }

    /// <summary>
    /// Energy tasks are swapped for the entry GetEnergyDailyTask computes for their line, so their
    /// shown state follows the clock; other tasks are passed through as stored.
    /// </summary>
    public List<DailyTaskData> GetDailyTaskList()
    {
        List<DailyTaskData> dailyTaskDataList = new List<DailyTaskData>();

        foreach (PDailyTask pDailyTask in Player.dailyTasks)
        {
            PDailyTask targetPDailyTask = null;
            TXTdaily_task txtDailyTask = DailyTaskReader.GetInstance().GetTable(pDailyTask.did);
            if (DailyTaskReader.GetInstance().IsEnergyTask(txtDailyTask.type))
            {
                targetPDailyTask = GetEnergyDailyTask(txtDailyTask);
            }
            else {
                targetPDailyTask = pDailyTask;
            }

            dailyTaskDataList.Add(new DailyTaskData(targetPDailyTask));
        }

        return dailyTaskDataList;
    }

    /// <summary>
    /// Walks the tasks of the given line in table order, copying each task's id and line into a
    /// scratch task, and stops once a task's time window in condition2 is Busy at the current
    /// network hour and minute; that task is marked state 1. When no window is Busy, the scratch
    /// task ends as the line's last task with state 0.
    /// </summary>
    private PDailyTask GetEnergyDailyTask(TXTdaily_task txtDailyTask)
    {
        PDailyTask targetEnergyPDailyTask = new PDailyTask();
        PDailyTask pDailyTask = null;
        foreach (PDailyTask pDT in Player.dailyTasks)
        {
            if (pDT.line == txtDailyTask.line)
            {
                pDailyTask = pDT;
            }
        }

        DateTime dtNow = TimeUtil.GetNetworkTime();
        bool isEnergyTaskEnough = false;
        Dictionary<int, TXTdaily_task>.Enumerator energyTaskIterator = DailyTaskReader.GetInstance().GetTableOfSequence(txtDailyTask.line);
        while (energyTaskIterator.MoveNext() && !isEnergyTaskEnough)
        {
            TXTdaily_task energyTask = energyTaskIterator.Current.Value;
            targetEnergyPDailyTask.did = energyTask.id;
            targetEnergyPDailyTask.line = energyTask.line;
            string conditionStr = energyTask.condition2;
            BusinessHours energyTimeHours = new BusinessHours(conditionStr);
            int currentHour = dtNow.Hour;
            int currentMinute = dtNow.Minute;
            BusinessHours.HourType hourType = energyTimeHours.GetHourType(currentHour, currentMinute);
            if (hourType != BusinessHours.HourType.Closed)
            {
                if (hourType == BusinessHours.HourType.Busy)
                {
                    targetEnergyPDailyTask.state = 1;
                    isEnergyTaskEnough = true;
                }
            }
        }

        // The player's own task for this line, the last match found above, replaces the computed
        // one when: its sequence is higher; both are sequence 3 and its completion is still inside
        // the window; or both share a sequence and its state is not 0.
        if (pDailyTask != null)
        {
            TXTdaily_task todayTask = DailyTaskReader.GetInstance().GetTable(pDailyTask.did);
            TXTdaily_task tomorrowTask = DailyTaskReader.GetInstance().GetTable(targetEnergyPDailyTask.did);
            if (todayTask.sequence > tomorrowTask.sequence || (tomorrowTask.sequence == 3 && todayTask.sequence == 3 && JudgeNetAndLocalTime(pDailyTask, tomorrowTask))
                || (todayTask.sequence == tomorrowTask.sequence && pDailyTask.state != 0))
            {
                targetEnergyPDailyTask = pDailyTask;
            }
        }
        return targetEnergyPDailyTask;
    }

    /// <summary>
    /// condition2 is split on '-' into two "H:MM" times. A window of 11:00-13:00 gives 7200
    /// seconds; 22:00-02:00 ends earlier than it starts, so the end moves to the next day and the
    /// window is four hours. Returns true while the time since completedTime is no longer than the
    /// window.
    /// </summary>
    private bool JudgeNetAndLocalTime(PDailyTask pdt, TXTdaily_task table)
    {
        string[] cdt=table.condition2.Split('-');
        DateTime dt1 = _CreateDateTime(cdt[0]);
        DateTime dt2 = _CreateDateTime(cdt[1]);
        if (dt2 < dt1)
        {
            dt2 = dt2.AddDays(1);//到第二天
        }
        TimeSpan ts=TimeUtil.GetNetworkTime()-pdt.completedTime;
        if (ts.TotalSeconds > (dt2 - dt1).TotalSeconds)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Builds a time of day on the default DateTime date, so only differences between two results
    /// are meaningful. The input must be "hour:minute" with integer parts, or int.Parse throws.
    /// </summary>
    private DateTime _CreateDateTime(string timeStr)
    {
        string[] s1 = timeStr.Split(':');
        int hour = int.Parse(s1[0]);
        int min = int.Parse(s1[1]);
        DateTime dt;
        dt = default(DateTime);
        dt = dt.AddHours(hour);
        dt = dt.AddMinutes(min);
        return dt;
    }

    /// <summary>
    /// Sets the finish flag when any achievement has state 1; it leaves the flag unchanged when
    /// none do.
    /// </summary>
    public void SetAchievementSign()
    {
        if (Player.achievements != null) {
            foreach (PAchievement

            pAchievement in Player.achievements) {
                if (pAchievement.state == 1) {
                    isHasAchievementFinish = true;
                }
                }
        }
    }

    /// <summary>
    /// One entry per sequence-1 achievement. A placeholder carrying the achievement id and line is
    /// replaced by the first stored achievement that PAchievement.Equals matches, so ones with no
    /// progress still appear.
    /// </summary>
    public List<AchievementData> GetAchievementList()
    {
        List<AchievementData> currentAchievementList = new List<AchievementData>();
        List<TXTachievement> achievementList = AchievementReader.GetInstance().GetListOfSequence1();
        foreach (TXTachievement achievement in achievementList)
        {
            PAchievement targetAchievement = new PAchievement();
            targetAchievement.aid = achievement.id;
            targetAchievement.line = achievement.line;
            foreach(PAchievement pAchievement in GetInstance().Player.achievements)
            {
                if (pAchievement.Equals(targetAchievement))
                {
                    targetAchievement = pAchievement;
                    break;
                }
            }
            currentAchievementList.Add(new AchievementData(targetAchievement));
        }
        return currentAchievementList;
    }

    /// <summary>
    /// Pairs each sign table row with a 1-based position in enumeration order.
    /// </summary>
    public List<SignInData> GetSignDataList()
    {
        List<SignInData> signList = new List<SignInData>();
        Dictionary<sbyte, TXTsign>.Enumerator signTableIterator = SignReader.GetInstance().GetEnumerator();
        sbyte signCount = 1;
        while (signTableIterator.MoveNext())
        {
            TXTsign signTable = signTableIterator.Current.Value;
            SignInData signInData = new SignInData(signTable, signCount);
            signList.Add(signInData);
            signCount++;

        }
        return signList;
    }

    /// <summary>
    /// Unread mail is assumed while not all mail has been received; otherwise it is true when any
    /// mail in MailList is not read.
    /// </summary>
    public bool IsHasNewMailToRead()
    {
        bool isNewMail = false;

        if (!isHasRecievedAllMails)
        {
            isNewMail = true;
        } else
        {
            foreach (PMail pMail in MailList)
            {
                MailData md = new MailData(pMail);
                if (!md.isRead)
                {
                    isNewMail = true;
                    break;
                }
            }
        }
        return isNewMail;
    }

    public List<MailData> GetMailDataList()
    {
        List<MailData> mailList = new List<MailData>();
        foreach (PMail pMail in MailList)
        {
            mailList.Add(new MailData(pMail));
        }
        return mailList;
    }

    public List<FriendData> GetFriendDataList()
    {
        List<FriendData> friendList = new List<FriendData>();
        foreach (PFriend pFriend in FriendList)
        {
            friendList.Add(new FriendData(pFriend));
        }
        return friendList;
    }

    /// <summary>
    /// Counts friends whose relationship is Request and reports full at 50 or more.
    /// </summary>
    public bool IsRequestFriendListFull()
    {
        List<FriendData> friendList = new List<FriendData>();
        foreach (PFriend pFriend in FriendList)
        {
            FriendData fd = new FriendData(pFriend);
            if (fd.relationship == FriendData.Relationship.Request)
            {
                friendList.Add(new FriendData(pFriend));
            }
        }
        return friendList.Count >= 50;
    }

    /// <summary>
    /// Parses the stored JSON as an array and keeps announcements that have started and are not
    /// expired. A null or empty string gives an empty list.
    /// </summary>
    public List<AnnouncementData> GetAnnouncementDataList()
    {
        List<AnnouncementData> announcementDataList = new List<AnnouncementData>();
        if (!string.IsNullOrEmpty(announcementJson))
        {
            JsonData jd = JsonMapper.ToObject(announcementJson);
            int count = jd.Count;
            for (int i = 0; i < count; i++)
            {
                AnnouncementData announcementData = new AnnouncementData(jd [i]);
                if (!announcementData.isExpired && announcementData.isStart)
                {
                    announcementDataList.Add(announcementData);
                }
            }
        }
        return announcementDataList;
    }

    /// <summary>
    /// Keeps banners whose "stage" field reads "1" and that have started and are not expired; the
    /// HUD city list below uses stage "2" instead.
    /// </summary>
    public List<BannerData> GetLoginBannerDataList()
    {
        List<BannerData> bannerDataList = new List<BannerData>();
        if (!string.IsNullOrEmpty(bannerJson))
        {
            JsonData jd = JsonMapper.ToObject(bannerJson);
            int count = jd.Count;
            for (int i = 0; i < count; i++)
            {
                string stage = jd [i] ["stage"].ToString();
                if (stage.Equals("1"))
                {
                    BannerData bannerData = new BannerData(jd [i]);
                    if (!bannerData.isExpired && bannerData.isStart)
                    {
                        bannerDataList.Add(bannerData);
                    }
                }
            }
        }
        return bannerDataList;
    }

    public List<BannerData> GetHUDCityBannerDataList()
    {
        List<BannerData> bannerDataList = new List<BannerData>();
        if (!string.IsNullOrEmpty(bannerJson))
        {
            JsonData jd = JsonMapper.ToObject(bannerJson);
            int count = jd.Count;
            for (int i = 0; i < count; i++)
            {
                string stage = jd [i] ["stage"].ToString();
                if (stage.Equals("2"))
                {
                    BannerData bannerData = new BannerData(jd [i]);
                    if (!bannerData.isExpired && bannerData.isStart)
                    {
                        bannerDataList.Add(bannerData);
                    }
                }
            }
        }
        return bannerDataList;
    }

    /// <summary>
    /// One entry per makeup table row, carrying the player's total count of that template id.
    /// </summary>
    public List<BaseTxtItemData> GetSimthyItemList()
    {
        List<BaseTxtItemData> list = new List<BaseTxtItemData>();
        Dictionary<int, TXTmakeup>.Enumerator iterator = MakeUpReader.GetInstance().GetEnumerator();
        while (iterator.MoveNext())
        {
            TXTmakeup txtMakeUp = iterator.Current.Value;
            BaseTxtItemData itemData = BaseTxtItemData.Create(txtMakeUp.id, (short)GetItemTotalByTemplateId(txtMakeUp.id), true, txtMakeUp.id);
            list.Add(itemData);
        }
        return list;
    }

    /// <summary>
    /// Adds a level for each positive source id, keeping source order, so an item has zero to three
    /// entries.
    /// </summary>
    public List<InstanceData> GetIntancesContainsThisItem(BaseTxtItemData itemData)
    {
        List<InstanceData> list = new List<InstanceData>();
        if (itemData.source1 > 0)
        {
            list.Add(new InstanceData(LevelReader.GetInstance().GetTable(itemData.source1)));
        }
        if (itemData.source2 > 0)
        {
            list.Add(new InstanceData(LevelReader.GetInstance().GetTable(itemData.source2)));
        }
        if (itemData.source3 > 0)
        {
            list.Add(new InstanceData(LevelReader.GetInstance().GetTable(itemData.source3)));
        }
        return list;
    }

    public ShopData GetNormalShopData()
    {
        List<PShop> pShopList = Player.playerShop.itemMarkets;
        List<GoodsData> goodsList = new List<GoodsData>();
        if (pShopList != null)
        {
            for (int i = 0, count = pShopList.Count; i < count; i++)
            {
                PShop pShop = pShopList [i];
                GoodsData goods = new GoodsData(pShop);
                goodsList.Add(goods);
            }
        }
        return null;
    }

    /// <summary>
    /// Reads fiend market rows 1 to 4 and returns each required item id once, with a count of 1, in
    /// first-seen order.
    /// </summary>
    public List<IItemData> GetFiendShopMaterialList()
    {
        List<IItemData> list = new List<IItemData>();
        List<int> ids = new List<int>();
        for (int i = 1; i <= 4; i++)
        {
            TXTfiendmarket txtFiendMarket = FiendShopReader.GetInstance().GetTable(i);
            if (!ids.Contains(txtFiendMarket.need_item_1))
            {
                ids.Add(txtFiendMarket.need_item_1);
            }
            if (!ids.Contains(txtFiendMarket.need_item_2))
            {
                ids.Add(txtFiendMarket.need_item_2);
            }
        }
        for (int i = 0; i < ids.Count; i++)
        {
            list.Add(BaseTxtItemData.Create(ids [i], 1, false, 0));
        }
        return list;
    }

    /// <summary>
    /// One goods entry per fiend market row 1 to 4. The two required item ids in a row must differ,
    /// because Dictionary.Add throws ArgumentException on a duplicate key.
    /// </summary>
    public List<FiendShopGoodsData> GetFiendShopGoodsList()
    {
        List<FiendShopGoodsData> list = new List<FiendShopGoodsData>();
        for (int i = 1; i <= 4; i++)
        {
            TXTfiendmarket txtFiendMarket = FiendShopReader.GetInstance().GetTable(i);
            Dictionary<int, int> dic = new Dictionary<int, int>();
            dic.Add(txtFiendMarket.need_item_1, txtFiendMarket.need_item_1_num);
            dic.Add(txtFiendMarket.need_item_2, txtFiendMarket.need_item_2_num);
            FiendShopGoodsData data = new FiendShopGoodsData(dic, i);
            list.Add(data);
        }
        return list;
    }

    /// <summary>
    /// Combines IAP entries other than the Gifts type with every gold finger entry and every supply
    /// entry, in that order.
    /// </summary>
    public List<IapGoodsData> GetIapGoodsList()
    {
        List<IapGoodsData> list = new List<IapGoodsData>();
        Dictionary<int, TXTiap>.ValueCollection.Enumerator txtIapIterator = IapReader.GetInstance().GetEnumerator();
        while (txtIapIterator.MoveNext())
        {
            TXTiap txtIap = txtIapIterator.Current;
            IapGoodsData d = new IapGoodsData(txtIap, Player.chargeEventInfo);
            if (d.iapType != IapGoodsData.IapType.Gifts)
            {
                list.Add(d);
            }
        }
        Dictionary<int, TXTgold_finger>.ValueCollection.Enumerator goldFingerIterator = GoldFingerReader.GetInstance().GetEnumerator();
        while (goldFingerIterator.MoveNext())
        {
            TXTgold_finger txtGF = goldFingerIterator.Current;
            list.Add(new IapGoodsData(txtGF));
        }
        Dictionary<int, TXTsupply>.ValueCollection.Enumerator supplyIterator = SupplyReader.GetInstance().GetEnumerator();
        while (supplyIterator.MoveNext())
        {
            TXTsupply txtSupply = supplyIterator.Current;
            list.Add(new IapGoodsData(txtSupply));
        }

        return list;
    }

    /// <summary>
    /// On the day of the last purchase the price uses energyBuyCount + 1; on any other network day
    /// the count restarts, so the first purchase's price is used.
    /// </summary>
    public int GetPurchaseEnergyCost()
    {
        if (TimeUtil.IsSameDayByNetwork(Player.playerFight.energyBuyTime))
        {
            return (int)GFormula.runFormula(ConstantData.Frm_PriceBuyEnergy, Player.playerFight.energyBuyCount + 1);
        }
        else
        {
            return (int)GFormula.runFormula(ConstantData.Frm_PriceBuyEnergy, 1);
        }
    }

    /// <summary>
    /// Daily cap minus today's purchases; the full cap once the last purchase falls on an earlier
    /// day.
    /// </summary>
    public int GetRemainingPurchaseEnergyTimes()
    {
        if (TimeUtil.IsSameDayByNetwork(Player.playerFight.energyBuyTime))
        {
            return GFormula.runIntFormula(ConstantData.Frm_Max_Buy_Energy) - Player.playerFight.energyBuyCount;
        }
        else
        {
            return GFormula.runIntFormula(ConstantData.Frm_Max_Buy_Energy);
        }
    }

    public int GetValueByPurchasingEnergy()
    {
        return GFormula.runIntFormula(ConstantData.Frm_Energy_Repoint);
    }

    public int GetValueByPurchasingInfinityKey()
    {
        return GFormula.runIntFormula(ConstantData.Frm_InfinityBuyNum);
    }

    /// <summary>
    /// Unlike the energy price, this passes infinityBuyCount itself (0 on a new day), not the count
    /// plus one.
    /// </summary>
    public int GetPurchaseInfinityKeyCost()
    {
        if (TimeUtil.IsSameDayByNetwork(Player.playerFight.infinityLastBuyTime))
        {
            return (int)GFormula.runFormula(ConstantData.Frm_InfinityBuyPrice, Player.playerFight.infinityBuyCount);
        }
        else
        {
            return (int)GFormula.runFormula(ConstantData.Frm_InfinityBuyPrice, 0);
        }
    }

    public int GetRemainingPurchaseInfinityKeyTimes()
    {
        if (TimeUtil.IsSameDayByNetwork(Player.playerFight.infinityLastBuyTime))
        {
            return GFormula.runIntFormula(ConstantData.Frm_InfinityMaxBuyTimes) - Player.playerFight.infinityBuyCount;
        }
        else
        {
            return GFormula.runIntFormula(ConstantData.Frm_InfinityMaxBuyTimes);
        }
    }

    /// <summary>
    /// Characters flagged as material are skipped. True when any other has Rare, SuperRare or
    /// UltraRare rarity.
    /// </summary>
    public bool IsExistRareCharacter(List<CharacterData> list)
    {
        bool isExistRare = false;
        foreach (CharacterData data in list)
        {
            if (data.isMaterial)
            {
                continue;
            }

            if (data.rare == ConstantCharacterRare.Rare
                || data.rare == ConstantCharacterRare.SuperRare
                || data.rare == ConstantCharacterRare.UltraRare)
            {
                isExistRare = true;
                break;
            }
        }
        return isExistRare;
    }

    public bool IsExistRareItem(List<BaseTxtItemData> list)
    {
        bool isExistRare = false;
        foreach (BaseTxtItemData data in list)
        {
            if (data.rare == ConstantItemRare.Legend
                || data.rare == ConstantItemRare.Epic)
            {
                isExistRare = true;
                break;
            }
        }
        return isExistRare;
    }

    /// <summary>
    /// Coroutine that preloads the models of the saved default formation. The stored index picks
    /// among formations with ftype 0; a missing or out-of-range index falls back to an empty
    /// formation and so loads nothing. A stored value that is not an integer makes Int32.Parse
    /// throw.
    /// </summary>
    public IEnumerator LoadDefaultFormation()
    {
        string nowIndexOfFormation = SaveDataByKeyValue.GetStringWithPid("NowIndexOFFormation");
        int defaultIndex = 0;
        if (nowIndexOfFormation != string.Empty)
        {
            defaultIndex = Int32.Parse(nowIndexOfFormation);
        }
        List<PBattleFormation> characterInfos = new List<PBattleFormation>();
        foreach (PBattleFormation one in GetInstance().Player.playerFight.battleFormation)
        {
            if (one.ftype == 0)
            {
                characterInfos.Add(one);
            }
        }
        PBattleFormation defaultFormation = new PBattleFormation();
        if (characterInfos.Count >= defaultIndex + 1)
        {
            defaultFormation = characterInfos[defaultIndex];
        }

        List<int> charIdList = new List<int>();
        if (defaultFormation.member0 != 0)
        {
            // Member slots hold instance ids, and paths use template characterId, so each member
            // is resolved through GetCharacterByID.
            charIdList.Add(GetInstance().GetCharacterByID(defaultFormation.member0).characterId);
        }
        if (defaultFormation.member1 != 0)
        {
            charIdList.Add(GetInstance().GetCharacterByID(defaultFormation.member1).characterId);
        }
        if (defaultFormation.member2 != 0)
        {
            charIdList.Add(GetInstance().GetCharacterByID(defaultFormation.member2).characterId);
        }
        if (defaultFormation.member3 != 0)
        {
            charIdList.Add(GetInstance().GetCharacterByID(defaultFormation.member3).characterId);
        }
        if (defaultFormation.member4 != 0)
        {
            charIdList.Add(GetInstance().GetCharacterByID(defaultFormation.member4).characterId);
        }
        if (defaultFormation.member5 != 0)
        {
            charIdList.Add(GetInstance().GetCharacterByID(defaultFormation.member5).characterId);
        }

        //read list
        List<string> nameList = new List<string>();
        for (int i = 0; i < charIdList.Count; i++)
        {
            string fileName = "Resources/Char/" + charIdList[i];
            Debug.Log ("file name:" + fileName);
            nameList.Add(fileName);
        }
        // Yields until the cache coroutine finishes, so callers that wait on this coroutine see
        // the characters already cached.
        yield return LegendRoot.GetInstance().StartCoroutine(FrAssetbundleObjCache.GetInstance().SaveCharacterList(nameList));
    }

    /// <summary>
    /// Zero-based chapter index (chapter id − 1) of the chapter that lists levelId in any of its
    /// ten slots; a later match overwrites an earlier one. A level that is not found also gives 0,
    /// the same as the first chapter.
    /// </summary>
    public int GetChapterIndex(int levelId)
    {
        int chapterIndex = 0;
        Dictionary<int, TXTchapter> table = ChapterReader.GetInstance().GetTableDic();
        foreach (TXTchapter txtChapter in table.Values)
        {
            if (txtChapter.level_1 == levelId)
            {
                chapterIndex = txtChapter.id - 1;
            }
            if (txtChapter.level_2 == levelId)
            {
                chapterIndex = txtChapter.id - 1;
            }
            if (txtChapter.level_3 == levelId)
            {
                chapterIndex = txtChapter.id - 1;
            }
            if (txtChapter.level_4 == levelId)
            {
                chapterIndex = txtChapter.id - 1;
            }
            if (txtChapter.level_5 == levelId)
            {
                chapterIndex = txtChapter.id - 1;
            }
            if (txtChapter.level_6 == levelId)
            {
                chapterIndex = txtChapter.id - 1;
            }
            if (txtChapter.level_7 == levelId)
            {
                chapterIndex = txtChapter.id - 1;
            }
            if (txtChapter.level_8 == levelId)
            {
                chapterIndex = txtChapter.id - 1;
            }
            if (txtChapter.level_9 == levelId)
            {
                chapterIndex = txtChapter.id - 1;
            }
            if (txtChapter.level_10 == levelId)
            {
                chapterIndex = txtChapter.id - 1;
            }
        }
        return chapterIndex;
    }

    /// <summary>
    /// Chapter of the level after the highest cleared one, so clearing level 15 makes the chapter
    /// holding level 16 current.
    /// </summary>
    public int GetCurrentChapterIndex()
    {
        return GetChapterIndex(GetMaxClearLevelID() + 1);
    }

    /// <summary>
    /// Ids above 2000 are folded back with % 2000, so 2015 counts as 15; exactly 2000 stays 2000.
    /// Returns 0 when there is no history.
    /// </summary>
    public int GetMaxClearLevelID()
    {
        int maxLevelID = 0;
        foreach (int normalLevelID in GetInstance().Player.playerFight.levelsHistory.Keys)
        {
            int levelId = normalLevelID;
            if (normalLevelID > 2000)
            {
                levelId = normalLevelID % 2000;
            }
            if (levelId > maxLevelID)
            {
                maxLevelID = levelId;
            }
        }
        return maxLevelID;
    }

    /// <summary>
    /// Index 3 says whether the level has a pass record and indexes 0 to 2 hold its three mission
    /// flags; without a record all four are false.
    /// </summary>
    public bool[] isLevelPass(int level)
    {
        Dictionary<int, PLevelPass> passLevelMap = Player.playerFight.levelsHistory;
        bool[] missionStatus = new bool[4];
        if (passLevelMap.ContainsKey(level))
        {
            missionStatus[3] = true;
            missionStatus [0] = passLevelMap [level].mission1;
            missionStatus [1] = passLevelMap [level].mission2;
            missionStatus [2] = passLevelMap [level].mission3;
        } else
        {
            for (int i = 0; i < 4; i++)
            {
                missionStatus [i] = false;
            }
        }
        return missionStatus;
    }

    /// <summary>
    /// quick_clear_consume of the first level table is read as "itemId:count", and the owned total
    /// of that item is returned. "0" or an empty value returns 0 before parsing.
    /// </summary>
    public int GetSweepTicketsCount()
    {
        TXTlevel levelInstance = LevelReader.GetInstance().GetFirstTable();
        if (levelInstance.quick_clear_consume.Equals("0") || levelInstance.quick_clear_consume.Equals(string.Empty))
        {
            return 0;
        }
        string[] strList = levelInstance.quick_clear_consume.Split(new char[]{ ':' });
        int itemID = Int32.Parse(strList [0]);
        int ticketCount = Int32.Parse(strList [1]);
        int hasTicket = GetInstance().GetItemTotalByTemplateId(itemID);
        return hasTicket;
    }

    /// <summary>
    /// One-based slot (1 to 10) of levelID within the first chapter listing it. Returns 1 when no
    /// chapter lists it, the same as a real first slot.
    /// </summary>
    public int GetLevelIndex(int levelID)
    {
        int[] chiptersList = new int[ChapterReader.GetInstance().GetTableSize()];
        Dictionary<int, TXTchapter> dic = ChapterReader.GetInstance().GetTableDic();
        foreach (TXTchapter txtChapter in dic.Values)
        {
            if (txtChapter.level_1 == levelID)
            {
                return 1;
            }
            if (txtChapter.level_2 == levelID)
            {
                return 2;
            }
            if (txtChapter.level_3 == levelID)
            {
                return 3;
            }
            if (txtChapter.level_4 == levelID)
            {
                return 4;
            }
            if (txtChapter.level_5 == levelID)
            {
                return 5;
            }
            if (txtChapter.level_6 == levelID)
            {
                return 6;
            }
            if (txtChapter.level_7 == levelID)
            {
                return 7;
            }
            if (txtChapter.level_8 == levelID)
            {
                return 8;
            }
            if (txtChapter.level_9 == levelID)
            {
                return 9;
            }
            if (txtChapter.level_10 == levelID)
            {
                return 10;
            }
        }
        return 1;
    }

    /// <summary>
    /// Each chapter's last non-empty slot overwrites the earlier ones, so the array ends up with
    /// one final level per chapter, and levelID is then looked up there. Chapters with all slots
    /// empty leave 0 in their entry.
    /// </summary>
    public bool IsChapterLastLevel(int levelID)
    {
        int[] chiptersList = new int[ChapterReader.GetInstance().GetTableSize()];
        Dictionary<int, TXTchapter> dic = ChapterReader.GetInstance().GetTableDic();
        int chipterCount = 0;
        foreach (TXTchapter tableChapter in dic.Values)
        {
            if (tableChapter.level_1 != 0)
            {
                chiptersList [chipterCount] = tableChapter.level_1;
            }
            if (tableChapter.level_2 != 0)
            {
                chiptersList [chipterCount] = tableChapter.level_2;
            }
            if (tableChapter.level_3 != 0)
            {
                chiptersList [chipterCount] = tableChapter.level_3;
            }
            if (tableChapter.level_4 != 0)
            {
                chiptersList [chipterCount] = tableChapter.level_4;
            }
            if (tableChapter.level_5 != 0)
            {
                chiptersList [chipterCount] = tableChapter.level_5;
            }
            if (tableChapter.level_6 != 0)
            {
                chiptersList [chipterCount] = tableChapter.level_6;
            }
            if (tableChapter.level_7 != 0)
            {
                chiptersList [chipterCount] = tableChapter.level_7;
            }
            if (tableChapter.level_8 != 0)
            {
                chiptersList [chipterCount] = tableChapter.level_8;
            }
            if (tableChapter.level_9 != 0)
            {
                chiptersList [chipterCount] = tableChapter.level_9;
            }
            if (tableChapter.level_10 != 0)
            {
                chiptersList [chipterCount] = tableChapter.level_10;
            }

            chipterCount++;
        }
        chipterCount = 0;
        for(;chipterCount < chiptersList.Length; chipterCount++)
        {
            if (levelID == chiptersList [chipterCount])
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// check the region is unlocked or not.
    /// </summary>
    /// <param name='regionId'>
    /// region index is from 0-2
    /// </param>
    public bool IsRegionUnLocked(int regionID)
    {
        // A region spans seven chapters. regionID 1 checks chapter row 8, the first of that
        // region; ids 3 and above return false without a lookup.
        if (regionID >= 3) {
            return false;
        }
        int nextRiseID = regionID * 7 + 1;
        int nextLevelID = ChapterReader.GetInstance().GetTable(nextRiseID).level_1;
        return IsLevelUnlock(nextLevelID);
    }

    public bool IsChapterUnlock(int stageId, int chapterId)
    {
        // Same seven-per-stage layout: stage 1, chapter 2 reads chapter row 10 and checks its
        // first level.
        int nextLevelID = ChapterReader.GetInstance().GetTable(stageId*7 + chapterId+1).level_1;
        return IsLevelUnlock(nextLevelID);
    }

    /// <summary>
    /// A level is open when its pre_id level has a pass record or pre_id is 0, meaning no
    /// prerequisite.
    /// </summary>
    public bool IsLevelUnlock(int level)
    {
        int prelevel = LevelReader.GetInstance().GetTable(level).pre_id;
        return GetInstance().isLevelPass(prelevel)[3] || prelevel == 0;
    }

    /// <summary>
    /// The formula gives an hour of day as a fraction: 4.5 becomes 04:30. If the refresh moment has
    /// already passed, the same time tomorrow is returned; otherwise today's.
    /// </summary>
    public DateTime GetNextAutoRefreshDungeonMarketTime()
    {
        float refreshTimeFloat = (float)GFormula.runFormula(ConstantData.Frm_DungeonMarketRefreshTime);//获取配表刷新时间
        long refreshDurationMs = TimeUtil.HourToMillisecond(refreshTimeFloat);
        DateTime networkTime = TimeUtil.GetNetworkTime();
        int nextRefreshTimeHour = (int)refreshTimeFloat;
        int nextRefreshTimeMinute = (int)((refreshTimeFloat - nextRefreshTimeHour) * 60);

        if (TimeUtil.IsNetworkStampOverTime(refreshDurationMs))
        {
            DateTime tmp = new DateTime(networkTime.Year, networkTime.Month, networkTime.Day, nextRefreshTimeHour, nextRefreshTimeMinute, 00);
            tmp = tmp.AddDays(1);
            return tmp;
        } else
        {
            return new DateTime(networkTime.Year, networkTime.Month, networkTime.Day, nextRefreshTimeHour, nextRefreshTimeMinute, 00);
        }
    }

    /// <summary>
    /// Same computation as the dungeon market, using the arena market refresh formula.
    /// </summary>
    public DateTime GetNextAutoRefreshArenaMarketTime()
    {
        float refreshTimeFloat = (float)GFormula.runFormula(ConstantData.Frm_ArenaMarketRefreshTime);//获取配表刷新时间
        long refreshDurationMs = TimeUtil.HourToMillisecond(refreshTimeFloat);
        DateTime networkTime = TimeUtil.GetNetworkTime();
        int nextRefreshTimeHour = (int)refreshTimeFloat;
        int nextRefreshTimeMinute = (int)((refreshTimeFloat - nextRefreshTimeHour) * 60);

        if (TimeUtil.IsNetworkStampOverTime(refreshDurationMs))
        {
            DateTime tmp = new DateTime(networkTime.Year, networkTime.Month, networkTime.Day, nextRefreshTimeHour, nextRefreshTimeMinute, 00);
            tmp = tmp.AddDays(1);
            return tmp;
        } else
        {
            return new DateTime(networkTime.Year, networkTime.Month, networkTime.Day, nextRefreshTimeHour, nextRefreshTimeMinute, 00);
        }
    }

    public List<InstanceData> GetActivityLevelList()
    {
        List<InstanceData> list = new List<InstanceData>();
        Dictionary<int, TXTlevelactivity> dic = LevelActivityReader.GetInstance().GetTableDic();
        foreach (KeyValuePair<int,TXTlevelactivity> pair in dic)
        {
            InstanceData a = new InstanceData(pair.Value);
            list.Add(a);
        }
        return list;
    }

    /// <summary>
    /// Empty string when the free summon is already available; otherwise the remaining time
    /// including days.
    /// </summary>
    public string GetNextFreeDrawTime()
    {
        CountDownData timeLimit = new CountDownData(Player.nextFreeSummonTime);
        if (timeLimit.isTimeUp)
        {
            return string.Empty;
        }
        return timeLimit.remainingTimeStrContainsDay;
    }

    /// <summary>
    /// Daily arena purchase cap minus purchases made; the same-day check used for energy is not
    /// applied here.
    /// </summary>
    public int GetArenaSurplusBuyTimes()
    {
        return (int)(GFormula.runFormula(ConstantData.Frm_ArenaMaxBuyTimes) - Player.playerFight.arenaBuyCount);
    }

    public int GetArenaBuyPrice()
    {
        return (int)GFormula.runFormula(ConstantData.Frm_ArenaBuyPrice, GetInstance().Player.playerFight.arenaBuyCount + 1);
    }

    /// <summary>
    /// Looks for "gachaId_playType", for example "12_1", in buyInfoKeys and reads the value at the
    /// same index. When the key is missing the index ends at the key count, which is out of range
    /// for a same-length values array, so the result is 0.
    /// </summary>
    public int GetGachaPlayTimes(int gachaId, GachaPlayData.PlayType playType)
    {
        string key = gachaId + "_" + (int)playType;
        int times = 0;
        int index = 0;
        if (Player.gacha.buyInfoKeys != null)
        {
            foreach(string str in Player.gacha.buyInfoKeys)
            {
                if (str.Equals(key))
                {
                    break;
                } else
                {
                    index++;
                }
            }
            if (index < Player.gacha.buyInfoValues.Length)
            {
                times = Player.gacha.buyInfoValues[index];
            }
        }
        return times;
    }

    /// <summary>
    /// Every case assigns its own code, including Japanese, so the initial "4" is always
    /// overwritten; unlisted languages get "U".
    /// </summary>
    public string GetLanCode()
    {
        string language = "4";
        SystemLanguage systemLanguage = Application.systemLanguage;
        switch (systemLanguage)
        {
        case SystemLanguage.Chinese:
        case SystemLanguage.ChineseSimplified:
            language = "0";
            break;
        case SystemLanguage.English:
            language = "1";
            break;
        case SystemLanguage.ChineseTraditional:
            language = "2";
            break;
        case SystemLanguage.Korean:
            language = "3";
            break;
        case SystemLanguage.Japanese:
            language = "4";
            break;
        case SystemLanguage.Portuguese:
            language = "5";
            break;
        case SystemLanguage.Russian:
            language = "7";
            break;
        case SystemLanguage.Arabic:
            language = "8";
            break;
        case SystemLanguage.Vietnamese:
            language = "9";
            break;
        case SystemLanguage.Thai:
            language = "A";
            break;
        default:
            language = "U";
            break;
        }
        return language;
    }

    /// <summary>
    /// Sums num of stacks with the given template id in a caller-supplied list; a null list gives
    /// 0.
    /// </summary>
    public int GetItemNum(int id, List<PItem> itemList)
    {
        if (itemList == null)
        {
            return 0;
        }
        int num = 0;
        for (int i = 0; i < itemList.Count; i++)
        {
            if (itemList [i].itemId == id)
            {
                num += itemList [i].num;
            }
        }//获取当前还有几个某物品
        return num;
    }

    /// <summary>
    /// A level with no table row gives -1.
    /// </summary>
    public int GetLevelEnergyConsume(int levelId)
    {
        TXTlevel t = LevelReader.GetInstance().GetTable(levelId);
        if (t != null)
        {
            return t.cost;
        }
        return -1;
    }

    /// <summary>
    /// Compares current energy with cost × times. For an unknown level the cost is -1, so the
    /// product is negative and any non-negative energy passes.
    /// </summary>
    public bool IsEnergyEnoughToEnterLevel(int levelId, int times)
    {
        return EnergyManager.GetEnergy() >= GetLevelEnergyConsume(levelId)*times;
    }

    public double GetSpecialShopRefreshTime()
    {
        return GFormula.runFormula(ConstantData.Frm_Limit_Package_Refresh_Time);
    }

    /// <summary>
    /// Counts down to the refresh hour of the next day. With a refresh hour of 5 and a current time
    /// of 10:00, the limit is 29 hours, so 19 hours (68400 seconds) remain.
    /// </summary>
    public CountDownData GetSpecialShopTimeLimit()
    {
        DateTime dt = TimeUtil.GetNetworkTime();
        double currentSecond = (dt.Hour * 60 * 60 + dt.Minute * 60 + dt.Second) * 1000 + dt.Millisecond;
        double limitDayMillSecond = (24 + GetSpecialShopRefreshTime()) * 60.0 * 60.0 * 1000.0;
        return new CountDownData((float)((limitDayMillSecond - currentSecond) / 1000));
    }

    public IapGoodsData GetSpecialShopItem()
    {
        return new IapGoodsData(LimitPackage);
    }

    public List<HelpCategoryData> GetHelpCategoryList()
    {
        List<HelpCategoryData> list = new List<HelpCategoryData>();
        Dictionary<short, TXThelp_category>.Enumerator enumerator = CategoryReader.GetInstance().GetEnumerator();
        while (enumerator.MoveNext())
        {
            TXThelp_category txtHelpCategory = enumerator.Current.Value;
            HelpCategoryData data = new HelpCategoryData(txtHelpCategory);
            list.Add(data);
        }
        return list;
    }

    public List<HelpCategoryData> GetFaqCategoryList()
    {
        List<HelpCategoryData> list = new List<HelpCategoryData>();
        Dictionary<short, TXTfaq_category>.Enumerator enumerator = FaqCategoryReader.GetInstance().GetEnumerator();
        while (enumerator.MoveNext())
        {
            TXTfaq_category txtFaqCategory = enumerator.Current.Value;
            HelpCategoryData data = new HelpCategoryData(txtFaqCategory);
            list.Add(data);
        }
        return list;
    }

    public List<HelpContentData> GetRuleContentList()
    {
        List<HelpContentData> list = new List<HelpContentData>();
        Dictionary<short, TXTagreement>.Enumerator enumerator = AgreementReader.GetInstance().GetEnumerator();
        while (enumerator.MoveNext())
        {
            TXTagreement txtAgreement = enumerator.Current.Value;
            HelpContentData data = new HelpContentData(txtAgreement);
            list.Add(data);
        }
        return list;
    }

    public int GetChallengeArenaBattlePointLimit()
    {
        return GFormula.runIntFormula(ConstantData.Frm_Challenge_Power_Barrier);
    }

    /// <summary>
    /// True only during an active challenge period and on its first battle.
    /// </summary>
    public bool IsFirstChallengeArenaBattle()
    {
        return IsChallengeArenaFormationSet() && Player.challengeInfo.battle_order == 1;
    }

    /// <summary>
    /// Only outside an active challenge period: true when the status is Beat, or NextBattleEnable
    /// past the first battle, which indicates a finished run whose last reward can still be shown.
    /// </summary>
    public bool IsLastChallengeArenaBattleRewardNotGet()
    {
        ChallengeArenaStatus currentStatus = GetCurrentChallengeArenaStatus();
        if (IsChallengeArenaFormationSet())
        {
            return false;
        }
        else
        {
            return currentStatus == ChallengeArenaStatus.Beat || 
                   (currentStatus == ChallengeArenaStatus.NextBattleEnable && Player.challengeInfo.battle_order > 1);
        }
    }

    /// <summary>
    /// Refresh weekday and time come from formulas. The challenge counts as set while no refresh
    /// has occurred since refresh_time.
    /// </summary>
    public bool IsChallengeArenaFormationSet()
    {
        PChallengeInfo pChallengeInfo = Player.challengeInfo;
        int refreshWeekDay = (int)GFormula.runFormula(ConstantData.Frm_Challenge_Refresh_Weekday);
        float refreshTime = (float)GFormula.runFormula(ConstantData.Frm_Challenge_Refresh_Time);
        return !TimeUtil.CheckRefreshTime(pChallengeInfo.refresh_time, refreshTime, refreshWeekDay);
    }

    /// <summary>
    /// Always six entries in position order, with null for empty positions, so callers can index
    /// slots directly.
    /// </summary>
    public List<CharacterData> GetChallengeArenaFormation()
    {
        PChallengeInfo pChallengeInfo = Player.challengeInfo;
        List<CharacterData> list = new List<CharacterData>();
        if (pChallengeInfo.characterPos1 != 0)
        {
            list.Add(GetCharacterDataByID(pChallengeInfo.characterPos1));
        }
        else
        {
            list.Add(null);
        }
        if (pChallengeInfo.characterPos2 != 0)
        {
            list.Add(GetCharacterDataByID(pChallengeInfo.characterPos2));
        }
        else
        {
            list.Add(null);
        }
        if (pChallengeInfo.characterPos3 != 0)
        {
            list.Add(GetCharacterDataByID(pChallengeInfo.characterPos3));
        }
        else
        {
            list.Add(null);
        }
        if (pChallengeInfo.characterPos4 != 0)
        {
            list.Add(GetCharacterDataByID(pChallengeInfo.characterPos4));
        }
        else
        {
            list.Add(null);
        }
        if (pChallengeInfo.characterPos5 != 0)
        {
            list.Add(GetCharacterDataByID(pChallengeInfo.characterPos5));
        }
        else
        {
            list.Add(null);
        }
        if (pChallengeInfo.characterPos6 != 0)
        {
            list.Add(GetCharacterDataByID(pChallengeInfo.characterPos6));
        }
        else
        {
            list.Add(null);
        }
        return list;
    }

    public int GetCurrentChallengeArenaRandomSeed()
    {
        return Player.challengeInfo.random_seed;
    }

    public List<int> GetCurrentChallengeArenaAbilityRate()
    {
        List<int> list = new List<int>();
        list.Add(Player.challengeInfo.abilityPos1);
        list.Add(Player.challengeInfo.abilityPos2);
        list.Add(Player.challengeInfo.abilityPos3);
        list.Add(Player.challengeInfo.abilityPos4);
        list.Add(Player.challengeInfo.abilityPos5);
        list.Add(Player.challengeInfo.abilityPos6);
        return list;
    }

    public int GetCurrentChallengeArenaBasePower()
    {
        return Player.challengeInfo.basePower;
    }

    /// <summary>
    /// A stored Failed status is reported as NextBattleEnable while challenge chances remain; every
    /// other status is passed through.
    /// </summary>
    public ChallengeArenaStatus GetCurrentChallengeArenaStatus()
    {
        ChallengeArenaStatus status = (ChallengeArenaStatus)Player.challengeInfo.status;
        if (status == ChallengeArenaStatus.Failed)
        {
            if (GetCurrentChallengeArenaChallengeTimes() > 0)
            {
                return ChallengeArenaStatus.NextBattleEnable;
            }
            else
            {
                return status;
            }
        }
        else
        {
            return status;
        }
    }

    /// <summary>
    /// Divides the penalty formula value by 100 and truncates: 2550 gives 25.
    /// </summary>
    public int GetChallengeArenaRewardReducePercent()
    {
        float rate = (float)GFormula.runFormula(ConstantData.Frm_Challenge_Penalty);
        return (int)(rate / 100);
    }

    /// <summary>
    /// When the daily chance refresh has passed since the last recorded defeat, the full daily
    /// count is returned; otherwise the defeats are subtracted from it.
    /// </summary>
    public int GetCurrentChallengeArenaChallengeTimes()
    {
        float refreshHour = (float)GFormula.runFormula(ConstantData.Frm_Challenge_Chance_Refresh_Yime);
        int totalTimes = (int)GFormula.runFormula(ConstantData.Frm_Challenge_Chance_Per_Day);
        return TimeUtil.CheckRefreshTime(Player.daily.challengeDefeatedRefreshTime, refreshHour, 0) ? totalTimes : totalTimes - Player.daily.challengeDefeatedNum;
    }

    /// <summary>
    /// Reads the reward pool JSON: "gold" and "gem" become entries when positive, and "itemList" is
    /// a flat array of id/count pairs, so [101, 2, 205, 1] yields two items. A missing or empty
    /// string gives an empty list.
    /// </summary>
    public List<IItemData> GetCurrentChallengeArenaTotalRewards()
    {
        List<IItemData> list = new List<IItemData>();
        string rewardPoolJsonStr = Player.challengeInfo.rewardPool;
        Debug.Log("rewardPoolJsonStr " + rewardPoolJsonStr);
        if (!string.IsNullOrEmpty(rewardPoolJsonStr))
        {
            JsonData jd = JsonMapper.ToObject(rewardPoolJsonStr);
            if (jd.Keys.Contains("gold"))
            {
                int gold = (int)jd["gold"];
                if (gold > 0)
                {
                    list.Add(new MoneyData(gold));
                }
            }
            if (jd.Keys.Contains("gem"))
            {
                int gem = (int)jd["gem"];
                if (gem > 0)
                {
                    list.Add(new GemData(gem));
                }
            }
            if (jd.Keys.Contains("itemList"))
            {
                int count = jd["itemList"].Count;
                for (int i = 0; i < count; i+=2)
                {
                    int itemId = (int)jd["itemList"] [i];
                    int num = (int)jd["itemList"] [i+1];
                    list.Add(BaseTxtItemData.Create(itemId, (short)num, false, 0));
                }
            }
        }
        return list;
    }

    /// <summary>
    /// Empty after the run is Beat or its reward was taken; otherwise it holds the reward for the
    /// current battle_order.
    /// </summary>
    public List<IItemData> GetNextChallengeArenaReward()
    {
        List<IItemData> list = new List<IItemData>();
        switch (GetCurrentChallengeArenaStatus())
        {
        case ChallengeArenaStatus.Beat:
        case ChallengeArenaStatus.RewardGotten:
            break;
        default:
            IItemData item = GetChallengeArenaReward(Player.challengeInfo.battle_order);
            list.Add(item);
            break;
        }
        return list;
    }

    public List<IItemData> GetLastChallengeArenaReward()
    {
        List<IItemData> list = new List<IItemData>();
        IItemData item = GetChallengeArenaReward(GetChallengeArenaLastBattleOrder());
        list.Add(item);
        return list;
    }

    /// <summary>
    /// After Beat or RewardGotten the current order is the last one fought; in every other status
    /// the last fought battle is one before the current order.
    /// </summary>
    private int GetChallengeArenaLastBattleOrder()
    {
        PChallengeInfo info = Player.challengeInfo;
        ChallengeArenaStatus status = GetCurrentChallengeArenaStatus();
        if (status == ChallengeArenaStatus.Beat || status == ChallengeArenaStatus.RewardGotten)
        {
            return info.battle_order;
        }
        else
        {
            return info.battle_order - 1;
        }
    }

    /// <summary>
    /// reward_type 1 gives gems, 2 an item and 3 gold. Any other type returns null, which
    /// GetNextChallengeArenaReward and GetLastChallengeArenaReward add to their lists as is.
    /// </summary>
    private IItemData GetChallengeArenaReward(int battleId)
    {
        TXTchallenge_config t = ChallengeConfigReader.GetInstance().GetTable(battleId);
        switch (t.reward_type)
        {
        case 1:
            return new GemData(t.reward_num);
        case 2:
            return BaseTxtItemData.Create(t.reward_id, (short)t.reward_num, false, 0);
        case 3:
            return new MoneyData(t.reward_num);
        default:
            return null;
        }
    }

    /// <summary>
    /// Six entries in position order, with null for empty slots. Enemies get synthetic ids 10000 +
    /// slot and are scaled by that slot's ability rate and the shared base power.
    /// </summary>
    public List<CharacterData> GetCurrentChallengeArenaEnemyFormation()
    {
        PChallengeInfo info = Player.challengeInfo;
        List<int> rawlist = new List<int>();
        rawlist.Add(info.enemyPos1);
        rawlist.Add(info.enemyPos2);
        rawlist.Add(info.enemyPos3);
        rawlist.Add(info.enemyPos4);
        rawlist.Add(info.enemyPos5);
        rawlist.Add(info.enemyPos6);
        List<int> ability = GetCurrentChallengeArenaAbilityRate();
        List<CharacterData> list = new List<CharacterData>();
        for (int i=0, count=rawlist.Count; i<count; i++)
        {
            if (rawlist[i] > 0)
            {
                PCharacter pc = CreateChallengeArenaEnemy(10000+i, rawlist[i]);
                CharacterData cd = new CharacterData(pc, ability[i], GetCurrentChallengeArenaBasePower());
                list.Add(cd);
            } else
            {
                list.Add(null);
            }
        }
        return list;
    }

    /// <summary>
    /// Returns a pair: [0] is the list of enemy PCharacters and [1] a formation whose member ids
    /// 10000 to 10005 match the ids given to those enemies, slot for slot.
    /// </summary>
    public object[] GetCurrentChallengeArenaEnemy()
    {
        object[] objays = new object[2];
        PChallengeInfo info = Player.challengeInfo;
        List<PCharacter> list = new List<PCharacter>();
        if (info.enemyPos1 > 0)
        {
            list.Add(CreateChallengeArenaEnemy(10000, info.enemyPos1));
        }
        if (info.enemyPos2 > 0)
        {
            list.Add(CreateChallengeArenaEnemy(10001, info.enemyPos2));
        }
        if (info.enemyPos3 > 0)
        {
            list.Add(CreateChallengeArenaEnemy(10002, info.enemyPos3));
        }
        if (info.enemyPos4 > 0)
        {
            list.Add(CreateChallengeArenaEnemy(10003, info.enemyPos4));
        }
        if (info.enemyPos5 > 0)
        {
            list.Add(CreateChallengeArenaEnemy(10004, info.enemyPos5));
        }
        if (info.enemyPos6 > 0)
        {
            list.Add(CreateChallengeArenaEnemy(10005, info.enemyPos6));
        }
        objays [0] = list;
        PBattleFormation pBattleFormation = new PBattleFormation();
        if (info.enemyPos1 > 0)
        {
            pBattleFormation.member0 = 10000;
        }
        if (info.enemyPos2 > 0)
        {
            pBattleFormation.member1 = 10001;
        }
        if (info.enemyPos3 > 0)
        {
            pBattleFormation.member2 = 10002;
        }
        if (info.enemyPos4 > 0)
        {
            pBattleFormation.member3 = 10003;
        }
        if (info.enemyPos5 > 0)
        {
            pBattleFormation.member4 = 10004;
        }
        if (info.enemyPos6 > 0)
        {
            pBattleFormation.member5 = 10005;
        }
        objays [1] = pBattleFormation;
        return objays;
    }

    /// <summary>
    /// Starts from a level-1 character and raises plus, level and all four active skill levels to
    /// their maximums.
    /// </summary>
    private PCharacter CreateChallengeArenaEnemy(int id, int characterId)
    {
        CharacterData charData = new CharacterData(characterId, 1, CharacterOwnership.Self);
        charData.PCharacter.id = id;
        charData.PCharacter.plus = (sbyte)charData.maxPlus;
        charData.PCharacter.lv = (short)charData.maxlv;
        charData.PCharacter.skill1Lv = (sbyte)charData.activeSkill1.maxlv;
        charData.PCharacter.skill2Lv = (sbyte)charData.activeSkill2.maxlv;
        charData.PCharacter.skill3Lv = (sbyte)charData.activeSkill3.maxlv;
        charData.PCharacter.skill4Lv = (sbyte)charData.activeSkill4.maxlv;
        return charData.PCharacter;
    }

    public List<SignInData> Get7DaysRewards() {
        sbyte signCount = 1;
        List<SignInData> signList = new List<SignInData>();
        Dictionary<sbyte, TXT7days>.Enumerator signTableIterator = SevenDaysReader.GetInstance().GetEnumerator();
        while (signTableIterator.MoveNext()) {
            TXT7days signTable = signTableIterator.Current.Value;
            SignInData signInData = new SignInData(signTable, signCount);
            signList.Add(signInData);
            signCount++;

        }
        return signList;
    }

    public int Get7Day() {
        return Player.daily.reward7Days;
    }

    /// <summary>
    /// True once all seven days are claimed or a claim was already made on the current network day.
    /// </summary>
    public bool IsGet7DayRewardToday() {
        return Get7Day() >= 7 || TimeUtil.IsSameDayByNetworkStamp(Player.daily.reward7DaysLastTime);
    }

    /// <summary>
    /// Rows with a negative day are treated as the final reward. The first such row returns the
    /// player's progress for its type, or a zero-progress placeholder when none is stored; null if
    /// no such row exists.
    /// </summary>
    public StartTaskData GetStartTaskFinalReward()
    {
        int currentDay = GetStartTaskDay();
        Dictionary<int, TXTstart_task>.Enumerator iterator = StartTaskReader.GetInstance().GetEnumerator();
        while (iterator.MoveNext())
        {
            TXTstart_task txtStartTask = iterator.Current.Value;
            if (txtStartTask.day >= 0)
            {
                continue;
            }
            bool added = false;
            foreach (PStartTask pStartTask in Player.startTasks)
            {
                if (pStartTask.type == txtStartTask.type)
                {
                    return new StartTaskData(txtStartTask, pStartTask, currentDay);
                }
            }
            if (!added) {
                PStartTask pStartTask = new PStartTask();
                pStartTask.type = txtStartTask.type;
                pStartTask.reward = 0;
                pStartTask.value = 0;
                return new StartTaskData(txtStartTask, pStartTask, currentDay);
            }
        }
        return null;
    }

    /// <summary>
    /// Rows for the given day, each paired with stored progress or, when none exists, a
    /// zero-progress placeholder so every task is listed.
    /// </summary>
    public List<StartTaskData> GetStartTaskList(int day)
    {
        List<StartTaskData> list = new List<StartTaskData>();
        Dictionary<int, TXTstart_task>.Enumerator iterator = StartTaskReader.GetInstance().GetEnumerator();
        int currentDay = GetStartTaskDay();
        while (iterator.MoveNext())
        {
            TXTstart_task txtStartTask = iterator.Current.Value;
            if (txtStartTask.day != day)
            {
                continue;
            }
            bool added = false;
            foreach (PStartTask pStartTask in Player.startTasks)
            {
                if (pStartTask.type == txtStartTask.type)
                {
                    list.Add(new StartTaskData(txtStartTask, pStartTask, currentDay));
                    added = true;
                    break;
                }
            }
            if (!added) {
                PStartTask pStartTask = new PStartTask();
                pStartTask.type = txtStartTask.type;
                pStartTask.reward = 0;
                pStartTask.value = 0;
                list.Add(new StartTaskData(txtStartTask, pStartTask, currentDay));
            }
        }
        return list;
    }

    /// <summary>
    /// True at the first row whose stored progress is in the Finish state. Rows without stored
    /// progress are not checked.
    /// </summary>
    public bool HasFinishStartTaskButNotGotReward()
    {
        List<StartTaskData> list = new List<StartTaskData>();
        Dictionary<int, TXTstart_task>.Enumerator iterator = StartTaskReader.GetInstance().GetEnumerator();
        int currentDay = GetStartTaskDay();
        while (iterator.MoveNext())
        {
            TXTstart_task txtStartTask = iterator.Current.Value;
            foreach (PStartTask pStartTask in Player.startTasks)
            {
                if (pStartTask.type == txtStartTask.type)
                {
                    StartTaskData startTaskData = new StartTaskData(txtStartTask, pStartTask, currentDay);
                    if (startTaskData.GetQuestState() == ConstantQuestState.Finish)
                    {
                        return true;
                    }
                    else {
                        break;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Both times are cut to midnight before subtracting, so registering at 23:00 on day 1 and
    /// checking at 10:00 on day 3 gives 2. The result is capped at 6.
    /// </summary>
    public int GetStartTaskDay() {
        DateTime dateTime = TimeUtil.GetNetworkTime();
        dateTime = dateTime.AddHours(-dateTime.Hour);
        dateTime = dateTime.AddMinutes(-dateTime.Minute);
        dateTime = dateTime.AddSeconds(-dateTime.Second);
        dateTime = dateTime.AddMilliseconds(-dateTime.Millisecond);

        DateTime registerTime = Player.registerTime;
        registerTime = registerTime.AddHours(-registerTime.Hour);
        registerTime = registerTime.AddMinutes(-registerTime.Minute);
        registerTime = registerTime.AddSeconds(-registerTime.Second);
        registerTime = registerTime.AddMilliseconds(-registerTime.Millisecond);
        return Math.Min((dateTime - registerTime).Days, 6);
    }

    /// <summary>
    /// Counts rows whose reward has been taken, giving zero-progress placeholders to rows without
    /// stored progress.
    /// </summary>
    public int GetStartTaskFinishCount()
    {
        int finishCount = 0;
        Dictionary<int, TXTstart_task>.Enumerator iterator = StartTaskReader.GetInstance().GetEnumerator();
        int currentDay = GetStartTaskDay();
        while (iterator.MoveNext())
        {
            TXTstart_task txtStartTask = iterator.Current.Value;
            bool added = false;
            foreach (PStartTask pStartTask in Player.startTasks)
            {
                if (pStartTask.type == txtStartTask.type)
                {
                    if (StartTaskData.IsGetReward(txtStartTask, pStartTask, currentDay)) {
                        finishCount++;
                    }
                    added = true;
                    break;
                }
            }
            if (!added) {
                PStartTask pStartTask = new PStartTask();
                pStartTask.type = txtStartTask.type;
                pStartTask.reward = 0;
                pStartTask.value = 0;
                if (StartTaskData.IsGetReward(txtStartTask, pStartTask, currentDay)) {
                    finishCount++;
                }
            }
        }
        return finishCount;
    }

    /// <summary>
    /// Masks filtered words with '*'. It sets SourceText on the filter returned by the reader
    /// before filtering.
    /// </summary>
    public string FilterText(string sourceText)
    {
        DirtyWordsFilter filter = ScreeningReader.GetInstance().GetFilter();
        filter.SourceText = sourceText;
        return filter.Filter('*');
    }

    /// <summary>
    /// Scans every tournament row in dictionary order, and the last match wins. A row needs score ≥
    /// score_min; a non-zero score_max bounds the score, while score_max 0 either accepts any rank
    /// (rank_min -1) or requires rank within rank_min to rank_max. Returns 1 when nothing matches.
    /// </summary>
    public int GetTournamentTableId(int score, int rank)
    {
        int rankTableId = 1;
        Dictionary<int, TXTtournament> dic = TournamentReader.GetInstance().TableDic;
        foreach (TXTtournament tournamentTable in dic.Values)
        {
            if (score >= tournamentTable.score_min)
            {
                if (tournamentTable.score_max != 0)
                {
                    if (score <= tournamentTable.score_max)
                    {
                        rankTableId = tournamentTable.id;
                    }
                } else if (tournamentTable.rank_min == -1) {
                    rankTableId = tournamentTable.id;
                } else if (rank >= tournamentTable.rank_min && rank <= tournamentTable.rank_max) {
                    rankTableId = tournamentTable.id;
                }
            }
        }
        return rankTableId;
    }

    /// <summary>
    /// Groups 1 to 8 have fixed colors; other groups use special colors for table ids 26 and 27 and
    /// a shared default otherwise.
    /// </summary>
    public Color GetTournamentColor(TXTtournament table)
    {
        switch (table.group)
        {
        case 1:
            return new Color (211/255f, 198/255f, 167/255f);
        case 2:
            return new Color (192/255f, 211/255f, 167/255f);
        case 3:
            return new Color (144/255f, 226/255f, 163/255f);
        case 4:
            return new Color (161/255f, 241/255f, 90/255f);
        case 5:
            return new Color (201/255f, 1, 71/255f);
        case 6:
            return new Color (28/255f, 227/255f, 210/255f);
        case 7:
            return new Color (51/255f, 219/255f, 1);
        case 8:
            return new Color (107/255f, 177/255f, 1);
        default:
            if (table.id == 26)
            {
                return new Color (1, 120/255f, 120/255f);
            }
            if (table.id == 27)
            {
                return new Color (254/255f, 183/255f, 54/255f);
            }
            return new Color (195/255f, 163/255f, 1);
        }
    }

    public string GetTournamentRankName(int score, int rank)
    {
        TXTtournament table = TournamentReader.GetInstance().GetTable(GetTournamentTableId(score, rank));
        return LocalizationManager.GetInstance().GetString(table.name);
    }

    public string GetTournamentImageName(TXTtournament table)
    {
        switch (table.group)
        {
        case 2:
            return "arena_frqingtong";
        case 3:
            return "arena_frbaiyin";
        case 4:
            return "arena_frhuangjin";
        case 5:
            return "arena_frbaijin";
        case 6:
            return "arena_frzuanshi";
        case 7:
            return "arena_frdashi";
        case 8:
            return "arena_fzongshi";
        case 9:
            return "arena_frguanjun";
        default:
            return "anera_beginning";
        }
    }

    /// <summary>
    /// Moves back to the Monday on or before the server open date and drops the time. ((DayOfWeek −
    /// 1 + 7) % 7) gives 6 for Sunday and 2 for Wednesday.
    /// </summary>
    public DateTime GetFirstSeasonTime()
    {
        DateTime dt;
        DateTime serverOpenTime = GetInstance().Player.serverOpenTime;
        dt = serverOpenTime.AddDays(0 - ((int)GetInstance().Player.serverOpenTime.DayOfWeek - 1 + 7) % 7);
        dt = new DateTime(dt.Year, dt.Month, dt.Day);
        return dt;
    }

    /// <summary>
    /// Equal only when both arrays have the same length and identical bytes in order.
    /// </summary>
    public bool IsSamePid(sbyte[] pid1, sbyte[] pid2)
    {
        if (pid1.Length != pid2.Length)
        {
            return false;
        }
        for (int i = 0; i < pid1.Length; i++)
        {
            if (pid1 [i] != pid2 [i])
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Milliseconds from now until the level's endTime plus the table period in seconds. It is
    /// negative once that point has passed, and 0 when no level has the id.
    /// </summary>
    public long GetPropLevelSurplusTime(int levelID)
    {
        long surplusTime = 0;
        foreach (PLevel pLevel in Player.levels)
        {
            if (pLevel.groupId == levelID)
            {
                TXTlevelprop table = LevelPropReader.GetInstance().GetTable(levelID);
                DateTime openTime = TimeUtil.CalTimeByStamp(pLevel.endTime).AddSeconds(table.period);
                TimeSpan ts = openTime - TimeUtil.GetNetworkTime();
                surplusTime = Convert.ToInt64(ts.TotalMilliseconds);
                break;
            }
        }
        return surplusTime;
    }

    /// <summary>
    /// Highest event room id for the current dungeon level, never lower than the current room id.
    /// </summary>
    public int GetDungeonActivityCurrentLevelLastRoomId()
    {
        int roomId = GetInstance().Player.playerFight.dungeonEvent.dungeonLevelId;
        Dictionary<int, TXTdungeonlevel_event> dic = DungeonEventLevelReader.GetInstance().GetTableDic();
        foreach (TXTdungeonlevel_event txtDLevelEvent in dic.Values)
        {
            if (txtDLevelEvent.dungeon_lv == GetInstance().Player.playerFight.dungeonEvent.dungeonLv && txtDLevelEvent.id > roomId)
            {
                roomId = txtDLevelEvent.id;
            }
        }
        return roomId;
    }

    /// <summary>
    /// Only the listed level ids send a tracking event; any other level sends nothing.
    /// </summary>
    public void PartyTrackLevelEvet(int levelID)
    {
        int eventID = -1;
        switch (levelID)
        {
        case 1:
            eventID = 71548;
            break;
        case 8:
            eventID = 71549;
            break;
        case 9:
            eventID = 71550;
            break;
        case 16:
            eventID = 71551;
            break;
        case 17:
            eventID = 71552;
            break;
        case 24:
            eventID = 71553;
            break;
        case 25:
            eventID = 71554;
            break;
        case 32:
            eventID = 71555;
            break;
        case 33:
            eventID = 71556;
            break;
        case 40:
            eventID = 71557;
            break;
        }
        if (eventID != -1)
        {
            Partytrack.sendEvent(eventID);
        }
    }

    /// <summary>
    /// True when the prop level table has at least one row; the rows' contents are not inspected.
    /// </summary>
    public bool IsPropLevelActitvityOpen()
    {
        Dictionary<int, TXTlevelprop> dic = LevelPropReader.GetInstance().GetTableDic();
        foreach (TXTlevelprop txtLevel in dic.Values)
        {
            return true;
        }
        return false;
    }

    public bool IsActivityLevelActitvityOpen()
    {
        Dictionary<int, TXTlevelactivity> dic = LevelActivityReader.GetInstance().GetTableDic();
        foreach (TXTlevelactivity txtLevel in dic.Values)
        {
            if (IsWithinTheTimeSpan(txtLevel.begin_time, txtLevel.end_time))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Inclusive at both ends, checked against network time.
    /// </summary>
    public bool IsWithinTheTimeSpan(string startTime, string endTime)
    {
        DateTime start = TimeUtil.GetDateTime(startTime);
        DateTime end = TimeUtil.GetDateTime(endTime);
        DateTime current = TimeUtil.GetNetworkTime();
        if (current <= end && current >= start)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Wraps every owned character and orders the list with CharSort.BpSort.
    /// </summary>
    public List<CharacterData> SortCharacterListByBattlePoint()
    {
        List<CharacterData> charList = new List<CharacterData>();
        foreach (PCharacter pChar in Player.character)
        {
            CharacterData charData = new CharacterData(pChar, CharacterOwnership.Self, null);
            charList.Add(charData);
        }
        charList.Sort(new CharSort.BpSort());
        return charList;
    }
}
