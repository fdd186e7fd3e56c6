/*
 * Maps a one-byte class id to a new, empty protocol object, which a decoder then fills by calling
 * read on it.
 */
using g.utils;
using g.net;


namespace com.tellaren.legend.net.protocol
{
    public class GProtocolFactory
    {
        /// <summary>
        /// Static millisecond offset held for other code; nothing in this class reads it.
        /// </summary>
        public static int OffsetMillisecond { get; set; }

        /// <summary>
        /// Every id from 1 to 48 has a case; any other value, including 0, returns null, which Send
        /// in CheckingServerConnecter treats as the end of usable data. Each call builds a fresh
        /// object, so two decoded items are always separate objects.
        /// </summary>
        public static GProtocolClass newInstance(byte cid)
        {
            GProtocolClass gpc = null;
            // The cases are not in numeric order, but a switch matches on value, so the order has
            // no effect. Each id must match the one the other end writes before that class's
            // bytes.
            switch (cid)
            {
                // Ids 1, 2 and 4 still build objects, so payloads carrying them can still be read.
                case 1: gpc = new deprecated_PConnectSucceed(); break;
                case 2: gpc = new deprecated_PBaseResult(); break;
                case 3: gpc = new PLogin(); break;
                case 4: gpc = new deprecated_PPing(); break;
                case 5: gpc = new PItem(); break;
                case 6: gpc = new PPlayer(); break;
                case 7: gpc = new PUploadParams1(); break;
                case 8: gpc = new PMail(); break;
                case 9: gpc = new PActorContent(); break;
                case 10: gpc = new PFriend(); break;
                case 11: gpc = new PCharacter(); break;
                case 12: gpc = new PBattleFormation(); break;
                case 13: gpc = new PPlayerFight(); break;
                case 16: gpc = new PDownloadParams(); break;
                case 17: gpc = new PDaily(); break;
                case 18: gpc = new PLevel(); break;
                case 19: gpc = new PFightVerify(); break;
                case 20: gpc = new PDungeonCharacter(); break;
                case 21: gpc = new PDungeonBuf(); break;
                case 14: gpc = new PServerInfo(); break;
                case 22: gpc = new PChest(); break;
                case 23: gpc = new PArenaEnemy(); break;
                case 24: gpc = new PArena(); break;
                case 25: gpc = new PDungeonTrevi(); break;
                case 26: gpc = new PPlayerShop(); break;
                case 27: gpc = new PShop(); break;
                case 28: gpc = new PDungeonPlayer(); break;
                case 29: gpc = new PDungeon(); break;
                case 30: gpc = new PAchievement(); break;
                case 31: gpc = new PArenaBattleReport(); break;
                case 32: gpc = new PDailyTask(); break;
                case 33: gpc = new PGrowth(); break;
                case 34: gpc = new PPromotion(); break;
                case 35: gpc = new PIdNum(); break;
                case 36: gpc = new PDungeonEnemy(); break;
                case 37: gpc = new PGifts(); break;
                case 15: gpc = new PMailWarehouse(); break;
                case 39: gpc = new PLimitPackage(); break;
                case 40: gpc = new PChallengeInfo(); break;
                case 41: gpc = new PPlayerFightFiend(); break;
                case 38: gpc = new PStartTask(); break;
                case 43: gpc = new PTournament(); break;
                case 44: gpc = new PTournamentRank(); break;
                case 45: gpc = new PGacha(); break;
                case 46: gpc = new PWeeklyTask(); break;
                case 47: gpc = new PLevelPass(); break;
                case 48: gpc = new PDungeonFight(); break;
                case 42: gpc = new PRank(); break;
                // Unknown ids fall through here and leave gpc null.
                default: break;
            }

            return gpc;
        }
    }
}
