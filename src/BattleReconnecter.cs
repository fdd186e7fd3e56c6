/*
 * Saves a snapshot of the battle's starting state and its order stream in per-player save storage,
 * so that a battle can be rebuilt after a reconnect, and later restores that snapshot into
 * BattleOriginalInfo. Records sit in a ring of five slots. The current slot number, repIndex,
 * prefixes every key: slot 3 uses "3Reconnect_BattleStartInfo", "3Reconnect_IsBattleStart" and
 * "3Reconnect_BattleOrders". BattleStartRecord writes the start record and the started flag,
 * BattleOrderRecord stores the orders for a given slot, and BattleOverRecord clears the flag and
 * moves the ring on. When restoring, ContainBattleRep tells whether a slot holds a record before
 * SetDataToBattleOriginalInfo and GetBattleOrders decode it. Each protocol object is kept as its
 * own protocol-encoded blob inside one length-prefixed binary record.
 */
using System.IO;
using g.net;
using g.utils;
using com.tellaren.legend.net.protocol;
using com.battle.check;
using PDungeonCharacter = com.tellaren.legend.net.protocol.PDungeonCharacter;
using System;
using System.Collections.Generic;
using UnityEngine;

public class BattleReconnecter
{
    /// <summary>
    /// Start-of-battle snapshot in which every protocol object is held as the bytes from its own
    /// write call, so ObjectToBytes only has to handle byte arrays and ints.
    /// </summary>
    [System.Serializable]
    public class StartRecordInfo
    {
        public List<byte[]> attackCharacterList = new List<byte[]>();
        public byte[] attackFormation;

        public List<byte[]> dungeonEnemies = new List<byte[]>();
        public List<byte[]> dungeonCharacters = new List<byte[]>();
        /// <summary>
        /// Keyed by the same int keys as BattleOriginalInfo.dungeonBuff, with each value an encoded
        /// PDungeonBuf.
        /// </summary>
        public Dictionary<int,byte[]> dungeonBuff = new Dictionary<int,byte[]>();
        public int weakenCoefficient;

        public int battleRandSeed;
        public int formationRandSeed;

        public int battleType;
        public int levelID;
        public int difficulty;

        /// <summary>
        /// These defaults are replaced whenever a record is filled by BattleStartRecord or read
        /// back by BytesToObject.
        /// </summary>
        public int SixManIndex = -1;
        public int dungeonLv = 1;
        /// <summary>
        /// Null when the battle has no SixManCharacter; WriteBytes stores that as length -1, so the
        /// null survives a round trip.
        /// </summary>
        public byte[] SixManCharacter;

        public int selfLeaderID;
        public int enemyLeaderID;

    }
    /// <summary>
    /// Read once, when the class is first used, so the slot number carries across sessions through
    /// the "BattleReplayIndex" key and changes only in BattleOverRecord.
    /// </summary>
    private static int repIndex = GetRepIndex();

    /// <summary>
    /// Takes the snapshot from BattleOriginalInfo at battle start and stores it in the current
    /// slot; selfLeaderID comes from the leader of the attacker formation.
    /// </summary>
    public static void BattleStartRecord()
    {
        if (BattleOriginalInfo.GetInstance().BattleType == (int)BattleTypeEnum.BATTLE_TYPE_INVADE_PERSONAL ||
            BattleOriginalInfo.GetInstance().BattleType == (int)BattleTypeEnum.BATTLE_TYPE_INVADE_PERSONAL_TEST ||
            BattleOriginalInfo.GetInstance().BattleType == (int)BattleTypeEnum.BATTLE_TYPE_PVP ||
            BattleOriginalInfo.GetInstance().BattleType == (int)BattleTypeEnum.BATTLE_TYPE_PVP_TEST
            )
        {
            //正常战报当前网络问题存在定格情况因此在正常战报场景下不予记录
            return;
        }
        // Stored as the started flag, so a freshly saved record pairs with IsBattleStart returning
        // true until BattleOverRecord runs for that slot.
        bool first = true;
        StartRecordInfo startInfo = new StartRecordInfo();
        startInfo.attackFormation = PClassToBytes(BattleOriginalInfo.GetInstance().AttackerFormationList);//编队

        for (int i = 0; i < BattleOriginalInfo.GetInstance().AttackerCharacterList.Count; i++)//武将数据
        {
            startInfo.attackCharacterList.Add(PClassToBytes(BattleOriginalInfo.GetInstance().AttackerCharacterList[i]));
        }
        //初始化数据
        for (int i = 0; i < BattleOriginalInfo.GetInstance().DungeonEnemies.Count; i++)
        {
            startInfo.dungeonEnemies.Add(PClassToBytes(BattleOriginalInfo.GetInstance().DungeonEnemies[i]));
        }
        // Only the values of DungeonCharacters are kept, not their keys; on restore they are added
        // back in this order with Add.
        foreach (PDungeonCharacter p in BattleOriginalInfo.GetInstance().DungeonCharacters.Values())
        {
            startInfo.dungeonCharacters.Add(PClassToBytes(p));
        }
        foreach (KeyValuePair<int, PDungeonBuf> p in BattleOriginalInfo.GetInstance().dungeonBuff)
        {
            startInfo.dungeonBuff.Add(p.Key,PClassToBytes(p.Value));
        }
        startInfo.weakenCoefficient = BattleOriginalInfo.GetInstance().WeakenCoefficient;
        //种子
        startInfo.battleRandSeed = BattleOriginalInfo.GetInstance().RandomSeed;
        startInfo.formationRandSeed = BattleOriginalInfo.GetInstance().FormationRandomSeed;
        //类型
        startInfo.battleType = BattleOriginalInfo.GetInstance().BattleType;
        startInfo.levelID = BattleOriginalInfo.GetInstance().LevelID;
        startInfo.difficulty = BattleOriginalInfo.GetInstance().Diffculty;
        //其他
        startInfo.SixManIndex = BattleOriginalInfo.GetInstance().SixManIndex;
        startInfo.dungeonLv = BattleOriginalInfo.GetInstance().dungeonLv;

        if (BattleOriginalInfo.GetInstance().SixManCharacter != null)
            startInfo.SixManCharacter = PClassToBytes(BattleOriginalInfo.GetInstance().SixManCharacter);
        else
            startInfo.SixManCharacter = null;
        startInfo.selfLeaderID = BattleOriginalInfo.GetInstance().AttackerFormationList.leader;

        // The whole record is encoded before either key is written; the flag is stored first, then
        // the bytes, both under the same slot prefix.
        byte[] datas = ObjectToBytes(startInfo);
        g.save.SaveDataByKeyValue.SetStringWithPid(repIndex+"Reconnect_IsBattleStart", first.ToString());
        g.save.SaveDataByKeyValue.SetBytesWithPid(repIndex + "Reconnect_BattleStartInfo", datas);
    }
    /// <summary>
    /// The battle ID uses one key shared by all slots, so each call replaces the previous ID.
    /// </summary>
    public static void BattleIDRecord(string battleID)
    {
        g.save.SaveDataByKeyValue.SetStringWithPid("Reconnect_BattleID", battleID);
    }

    public static string GetBattleID()
    {
        return g.save.SaveDataByKeyValue.GetStringWithPid("Reconnect_BattleID");
    }
    /// <summary>
    /// An empty stored string means no slot has been chosen yet and gives slot 0; any other text
    /// must parse as an int, or int.Parse throws.
    /// </summary>
    public static int GetRepIndex()
    {
        string index = g.save.SaveDataByKeyValue.GetStringWithPid("BattleReplayIndex");
        if (index == string.Empty)
            return 0;
        return int.Parse(index);
    }

    public static void SetRepIndex(int index)
    {
        g.save.SaveDataByKeyValue.SetStringWithPid("BattleReplayIndex", index.ToString());
    }

    /// <summary>
    /// Rebuilds BattleOriginalInfo from the record in the given slot. Each list or dictionary is
    /// cleared first, so a repeated restore does not add duplicates. Every blob is decoded by
    /// making the protocol object and calling read on a GByteBuf over its bytes.
    /// </summary>
    public static void SetDataToBattleOriginalInfo(int index)
    {
        // If the slot holds no bytes, BytesToObject hands null to MemoryStream, which throws, so
        // callers check ContainBattleRep first.
        StartRecordInfo startinfo = GetBattleStartInfo(index);
        BattleOriginalInfo.GetInstance().AttackerCharacterList.Clear();
        for (int i = 0; i < startinfo.attackCharacterList.Count; i++)
        {
            GByteBuf buf = new GByteBuf(startinfo.attackCharacterList[i]);
            PCharacter character = new PCharacter();
            character.read(buf);
            BattleOriginalInfo.GetInstance().AttackerCharacterList.Add(character);
        }
        PBattleFormation Pf = new PBattleFormation();
        Pf.read(new GByteBuf(startinfo.attackFormation));
        BattleOriginalInfo.GetInstance().AttackerFormationList = Pf;
        BattleOriginalInfo.GetInstance().RandomSeed = startinfo.battleRandSeed;

        BattleOriginalInfo.GetInstance().BattleType = startinfo.battleType;
        BattleOriginalInfo.GetInstance().Diffculty = startinfo.difficulty;
        BattleOriginalInfo.GetInstance().dungeonLv = startinfo.dungeonLv;


        BattleOriginalInfo.GetInstance().dungeonBuff.Clear();
        foreach (KeyValuePair<int, byte[]> p in startinfo.dungeonBuff)
        {
            PDungeonBuf buff = new PDungeonBuf();
            buff.read(new GByteBuf(p.Value));
            BattleOriginalInfo.GetInstance().dungeonBuff.Add(p.Key, buff);
        }

        BattleOriginalInfo.GetInstance().DungeonCharacters.Clear();
        for (int i = 0; i < startinfo.dungeonCharacters.Count; i++)
        {
            PDungeonCharacter dungeonchar = new PDungeonCharacter();
            dungeonchar.read(new GByteBuf(startinfo.dungeonCharacters[i]));
            BattleOriginalInfo.GetInstance().DungeonCharacters.Add(dungeonchar);
        }
        BattleOriginalInfo.GetInstance().DungeonEnemies.Clear();
        for (int i = 0; i < startinfo.dungeonEnemies.Count; i++)
        {
            PDungeonEnemy dungeonenemy = new PDungeonEnemy();
            dungeonenemy.read(new GByteBuf(startinfo.dungeonEnemies[i]));
            BattleOriginalInfo.GetInstance().DungeonEnemies.Add(dungeonenemy);
        }

        BattleOriginalInfo.GetInstance().FormationRandomSeed = startinfo.formationRandSeed;
        BattleOriginalInfo.GetInstance().LevelID = startinfo.levelID;
        // A stored null SixManCharacter restores as null, not as an empty PCharacter.
        PCharacter SixManC = new PCharacter();
        if (startinfo.SixManCharacter != null)
        {
            SixManC.read(new GByteBuf(startinfo.SixManCharacter));
        }
        else
        {
            SixManC = null;
        }
        BattleOriginalInfo.GetInstance().SixManCharacter = SixManC;
        BattleOriginalInfo.GetInstance().SixManIndex = startinfo.SixManIndex;
        BattleOriginalInfo.GetInstance().WeakenCoefficient = startinfo.weakenCoefficient;
    }
    /// <summary>
    /// A slot counts as present whenever start-record bytes exist, whatever its started flag says.
    /// </summary>
    public static bool ContainBattleRep(int index)
    {
        byte[] datas = g.save.SaveDataByKeyValue.GetBytesWithPid(index + "Reconnect_BattleStartInfo");
        if (datas == null)
            return false;
        return true;
    }
    static StartRecordInfo GetBattleStartInfo(int index)
    {
        byte[] datas = g.save.SaveDataByKeyValue.GetBytesWithPid(index + "Reconnect_BattleStartInfo");
        StartRecordInfo startinfo = BytesToObject(datas) as StartRecordInfo;
        return startinfo;
    }
    /// <summary>
    /// Decodes the order stream that BattleOrderRecord saved for the same slot into a new
    /// POrdersPacker.
    /// </summary>
    public static POrdersPacker GetBattleOrders(int index)
    {
        Debug.LogError("getorders index:" + index);
        GByteBuf buf = new GByteBuf(g.save.SaveDataByKeyValue.GetBytesWithPid(index + "Reconnect_BattleOrders"));
        POrdersPacker orderPacker = new POrdersPacker();
        orderPacker.read(buf);
        return orderPacker;

    }
    /// <summary>
    /// Reads the flag for the current slot only. An empty string means it was never recorded; the
    /// stored "True"/"False" text comes from bool.ToString.
    /// </summary>
    public static bool IsBattleStart()
    {
        string str = g.save.SaveDataByKeyValue.GetStringWithPid(repIndex+"Reconnect_IsBattleStart");
        if (str == string.Empty)
            return false;
        bool _isfirst = bool.Parse(str);
        return _isfirst;
    }
    /// <summary>
    /// Each call overwrites the slot's stored orders with the whole current packer from
    /// POrderListManager.
    /// </summary>
    public static void BattleOrderRecord(int index)
    {
        GByteBuf buf = new GByteBuf();
        POrderListManager.getInstance().orderPacker.write(buf);
        g.save.SaveDataByKeyValue.SetBytesWithPid(index + "Reconnect_BattleOrders", buf.GetBytes());
    }
    /// <summary>
    /// Marks the slot finished. If it is the current slot, repIndex moves to the next of five and
    /// wraps, so slot 4 becomes (4 + 1) % 5 = 0; the new number is saved so the next session starts
    /// there. Finishing any other slot leaves repIndex unchanged.
    /// </summary>
    public static void BattleOverRecord(int index)
    {
        g.save.SaveDataByKeyValue.SetStringWithPid(index+"Reconnect_IsBattleStart", false+"");
        if (index == repIndex)
        {
            repIndex = (repIndex + 1) % 5;
            SetRepIndex(repIndex);
        }
    }
    static byte[] PClassToBytes(GProtocolClass pClass)
    {
        GByteBuf buf = new GByteBuf();
        pClass.write(buf);
        return buf.GetBytes();
    }
    /// <summary>
    /// Convert a record to a byte array
    /// </summary>
    /// <param name="info">The record to convert</param>
    /// <returns>byte[]</returns>
    static byte[] ObjectToBytes(StartRecordInfo info)
    {
        byte[] Bytes;
        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter writer = new BinaryWriter(ms);
            WriteBytesList(writer, info.attackCharacterList);
            WriteBytes(writer, info.attackFormation);
            WriteBytesList(writer, info.dungeonEnemies);
            WriteBytesList(writer, info.dungeonCharacters);
            writer.Write(info.dungeonBuff.Count);
            foreach (KeyValuePair<int, byte[]> p in info.dungeonBuff)
            {
                writer.Write(p.Key);
                WriteBytes(writer, p.Value);
            }
            // BinaryWriter writes each int as four little-endian bytes, which ReadInt32 reads back
            // the same way.
            writer.Write(info.weakenCoefficient);
            writer.Write(info.battleRandSeed);
            writer.Write(info.formationRandSeed);
            writer.Write(info.battleType);
            writer.Write(info.levelID);
            writer.Write(info.difficulty);
            writer.Write(info.SixManIndex);
            writer.Write(info.dungeonLv);
            WriteBytes(writer, info.SixManCharacter);
            writer.Write(info.selfLeaderID);
            writer.Write(info.enemyLeaderID);
            writer.Flush();
            Bytes = ms.ToArray();
        }

        return Bytes;
    }
    /// <summary>
    /// Convert a byte array to a record
    /// </summary>
    /// <param name="Bytes">A byte array</param>
    /// <returns>A record</returns>
    static StartRecordInfo BytesToObject(byte[] Bytes)
    {
        StartRecordInfo result = new StartRecordInfo();
        using (MemoryStream ms = new MemoryStream(Bytes))
        {
            BinaryReader reader = new BinaryReader(ms);
            result.attackCharacterList = ReadBytesList(reader);
            result.attackFormation = ReadBytes(reader);
            result.dungeonEnemies = ReadBytesList(reader);
            result.dungeonCharacters = ReadBytesList(reader);
            int buffCount = reader.ReadInt32();
            for (int i = 0; i < buffCount; i++)
            {
                int key = reader.ReadInt32();
                // Uses indexer assignment, so a repeated key keeps the last blob instead of
                // throwing.
                result.dungeonBuff[key] = ReadBytes(reader);
            }
            result.weakenCoefficient = reader.ReadInt32();
            result.battleRandSeed = reader.ReadInt32();
            result.formationRandSeed = reader.ReadInt32();
            result.battleType = reader.ReadInt32();
            result.levelID = reader.ReadInt32();
            result.difficulty = reader.ReadInt32();
            result.SixManIndex = reader.ReadInt32();
            result.dungeonLv = reader.ReadInt32();
            result.SixManCharacter = ReadBytes(reader);
            result.selfLeaderID = reader.ReadInt32();
            result.enemyLeaderID = reader.ReadInt32();
        }
        return result;
    }

    /// <summary>
    /// Writes a four-byte length and then the bytes, or -1 with no body for null. An empty array is
    /// written as length 0 and reads back as an empty array, not null.
    /// </summary>
    static void WriteBytes(BinaryWriter writer, byte[] bytes)
    {
        if (bytes == null)
        {
            writer.Write(-1);
            return;
        }
        writer.Write(bytes.Length);
        writer.Write(bytes);
    }

    static byte[] ReadBytes(BinaryReader reader)
    {
        int length = reader.ReadInt32();
        if (length < 0)
            return null;
        // A length longer than the rest of the stream throws here, where BinaryReader.ReadBytes
        // would quietly return a shorter array.
        if (length > reader.BaseStream.Length - reader.BaseStream.Position)
            throw new EndOfStreamException();
        return reader.ReadBytes(length);
    }

    static void WriteBytesList(BinaryWriter writer, List<byte[]> list)
    {
        writer.Write(list.Count);
        foreach (byte[] bytes in list)
        {
            WriteBytes(writer, bytes);
        }
    }

    /// <summary>
    /// Entries stored as length -1 come back as null items in the list.
    /// </summary>
    static List<byte[]> ReadBytesList(BinaryReader reader)
    {
        int count = reader.ReadInt32();
        List<byte[]> list = new List<byte[]>();
        for (int i = 0; i < count; i++)
        {
            list.Add(ReadBytes(reader));
        }
        return list;
    }

}
