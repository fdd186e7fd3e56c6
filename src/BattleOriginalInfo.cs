/*
 * Holds the setup for a battle in one shared object that GetInstance creates on first use:
 * formations, character lists, random seeds, dungeon and arena data, and values for the result
 * screens. Callers fill it through SetBattleInitInfo, InfoFromServerInit, SetFiendData or the
 * property setters, then call SetBattleMangerData to copy a subset into a fresh BattleManagerData.
 * That copy takes references, not clones, so later edits to the same list objects show in both
 * places, while replacing a field afterwards does not. InitData clears only part of this state.
 * OrderPackerTeachDemoInit must run before AddOneOrder, which writes into the slot it builds.
 */
using System.Collections.Generic;
using com.tellaren.legend.net.protocol;
using g.utils;
using legend.battle.logic;
using com.battle.check;
using PDungeonCharacter = com.tellaren.legend.net.protocol.PDungeonCharacter;

/// <summary>
/// 战斗初始化信息
/// </summary>
public class BattleOriginalInfo
{
    /// <summary>
    /// The only instance; every caller shares it, so values left from one battle stay until
    /// overwritten or cleared by InitData.
    /// </summary>
    protected static BattleOriginalInfo instance;

    ///<summary>
    ///我方阵容
    ///</summary>
    protected PBattleFormation attackerFormation = new PBattleFormation();

    ///<summary>
    ///我方角色
    ///</summary>
    protected List<PCharacter> attackerCharacterList = new List<PCharacter>();

    ///<summary>
    ///敌方阵容
    ///</summary>
    protected PBattleFormation arenaEnemyFormation = new PBattleFormation();

    ///<summary>
    ///战斗的玩家信息
    ///</summary>
    protected PPlayer oldPlayer;

    ///<summary>
    ///竞技场NPC的ID
    ///</summary>
    protected int arenaNPCID;

    ///<summary>
    ///假人
    ///</summary>
    protected PCharacter sixManCharacter;

    ///<summary>
    ///敌方英雄
    ///</summary>
    protected List<PCharacter> arenaEnemyChararters = new List<PCharacter>();

    ///<summary>
    ///是否赢得战斗
    ///</summary>
    protected bool result;

    /// <summary>
    /// Read and written through ShitNet; neither SetBattleMangerData nor InitData touches it.
    /// </summary>
    protected bool shitNet;

    ///<summary>
    ///战斗类型
    ///</summary>
    protected int battleType;

    ///<summary>
    ///战斗随机数种子
    ///</summary>
    protected int randomSeed;

    ///<summary>
    ///前端增加的布阵辅助功能的随机数种子
    ///</summary>
    private int formationRandomSeed;

    /// <summary>
    /// 主线的战斗角色列表
    /// </summary>
    protected g.utils.HashSet<PDungeonCharacter> dungeonCharacters = new g.utils.HashSet<PDungeonCharacter>();

    /// <summary>
    /// Kept apart from dungeonCharacters: SetBattleMangerData copies only the set, and InitData
    /// leaves this list as it is.
    /// </summary>
    protected List<PCharacter> dungeonCharacterList = new List<PCharacter>();

    /// <summary>
    /// 主线的敌人列表
    /// </summary>
    protected List<PDungeonEnemy> dungeonEnemies = new List<PDungeonEnemy>();

    //假人的阵营位置 0 -- 左边   1 -- 右边，假人默认为1，不是假人时设置为负数
    protected int sixManIndex = -1;

    /// <summary>
    /// 试炼场的等级
    /// </summary>
    public int dungeonBattleSceneType;

    //战斗数据
    public BattleManagerData battleManagerData = new BattleManagerData();

    /// <summary>
    /// Handed to battleManagerData by reference and replaced by InitData, whereas newDungeonBuff
    /// below is copied by neither.
    /// </summary>
    public Dictionary<int, PDungeonBuf> dungeonBuff = new Dictionary<int, PDungeonBuf>();

    public Dictionary<int, PDungeonBuf> newDungeonBuff = new Dictionary<int, PDungeonBuf>();

    //测试用
    public PCharacter[] localTestSelfChars = new PCharacter[6];

    /// <summary>
    /// Both test arrays have six fixed slots, matching currentFormationCharID.
    /// </summary>
    public PCharacter[] localTestEnemyChars = new PCharacter[6];

    /// <summary>
    /// levelID, stageID and diffculty start at 1, but InitData sets only Diffculty to 0 and leaves
    /// LevelID and StageID at their last values.
    /// </summary>
    protected int levelID = 1;

    protected int stageID = 1;

    protected int diffculty = 1;

    /// <summary>
    /// Starts at 1000, is passed unchanged into battleManagerData, and InitData does not reset it.
    /// </summary>
    protected int weakenCoefficient = 1000;

    protected int dungeonMax;

    protected int dungeonCurrent;

    private int historyBest;

    /// <summary>
    /// Replaced wholesale by InfoFromServerInit with the list from the server parameters.
    /// </summary>
    protected List<PChest> dropList = new List<PChest>();

    /// <summary>
    /// 重播的标识
    /// </summary>
    protected bool isRep = false;

    //竞技场重播
    public bool isArenaRep;

    public int repIndex = -1;

    public bool isNeedBattleReconnect = false;

    /// <summary>
    /// Created once with the instance; OrderPackerTeachDemoInit swaps its ordersPack for a new
    /// list, dropping any earlier orders.
    /// </summary>
    public com.battle.check.POrdersPacker orderPacker = new com.battle.check.POrdersPacker();

    // 正在更换的角色id
    public int ChangingCharacterID = -1;

    /// <summary>
    /// Six entries, one per formation position, zero until written.
    /// </summary>
    public int[] currentFormationCharID = new int[6];

    public int selfArenaRank = -1;

    //竞技场重播标识
    public bool arenaRepIsAttack = true;

    public int d_TurnNumRate;
    public int d_DeadNumRate;

    public int equipmentAndCharacterAblityUp;

    public bool isOverUIShow;

    //攻击方阵型战斗力
    public int arenaAttackFormationBattlePoint;
    public string arenaEnemyName;

    public int arenaEnemyRanking;

    public int arenaEnemyPortrait;

    public int dungeonLv;

    /// <summary>
    /// Null until assigned; SetBattleMangerData passes it on unchanged, even when it is null.
    /// </summary>
    public List<int> challengeRandomValue;

    public int challengeStandardBattlePoint;

    public string serverArenaBattleOverInfo;

    /// <summary>
    /// fiendHp and fiendMp are written by SetFiendData and then carried into the battle data by
    /// SetBattleMangerData.
    /// </summary>
    public int fiendHp;
    public int fiendMp;

    /// <summary>
    /// 界面上显示的竞技场信息。战斗场景处的信息不在此处
    /// </summary>
    public int selfTournamentPortrait;//自己的头像
    public int selfTournamentOriginalScore;//自己的积分
    public int selfTournamentCurrentScore;//当期获得积分
    public int selfTournamentOriginalRank;//自己的原始排名
    public int selfTournamentCurrentRank;//自己的当前排名

    public string enemyTournamentName;//对方名称
    public int enemyTournamentScore;//对方积分
    public int enemyTournamentRank;//对方排名
    public int enemyTournamentPortrait;//对方头像

    //begin 必须确定 主地图最大可挑战圈和当前状态
    public int MainMaxRegionIndex = -1;//用来当前进入了那张地图
    public int MainMaxRegionLastState = -1;//用来当前进入的地图的状态. 需要立即恢复
    //end

    public bool isBattleAuto = false;

    public int TestNum;//记录战斗次数，用于弹出评分界面

    public int MainCharacterLevelGroupId;//主角的平衡ID

    /// <summary>
    /// Private, so GetInstance is the only way to obtain an object and the field initializers above
    /// run once.
    /// </summary>
    private BattleOriginalInfo()
    {

    }

    /// <summary>
    /// Creates the instance on the first call and returns that same object on every later call.
    /// </summary>
    public static BattleOriginalInfo GetInstance()
    {
        if (instance == null)
        {
            instance = new BattleOriginalInfo();
        }

        return instance;
    }

    /// <summary>
    /// The setter stores whatever it is given; SetBattleMangerData later reads its leader, so it
    /// must not be null by then.
    /// </summary>
    public PBattleFormation AttackerFormationList
    {
        get { return attackerFormation; }
        set { attackerFormation = value; }
    }

    public List<PCharacter> AttackerCharacterList
    {
        get { return attackerCharacterList; }
        set { attackerCharacterList = value; }
    }

    public PBattleFormation ArenaEnemyFormation
    {
        get { return arenaEnemyFormation; }
        set { arenaEnemyFormation = value; }
    }

    public List<PCharacter> ArenaEnemyCharacters
    {
        get { return arenaEnemyChararters; }
        set { arenaEnemyChararters = value; }
    }

    /// <summary>
    /// Uses the g.utils HashSet type, not System.Collections.Generic's, so the replacement set must
    /// be of that type.
    /// </summary>
    public g.utils.HashSet<PDungeonCharacter> DungeonCharacters
    {
        get { return dungeonCharacters; }
        set { dungeonCharacters = value; }
    }

    public List<PCharacter> DungeonCharacterList
    {
        get { return dungeonCharacterList; }
        set { dungeonCharacterList = value; }
    }

    public List<PDungeonEnemy> DungeonEnemies
    {
        get { return dungeonEnemies; }
        set { dungeonEnemies = value; }
    }

    public List<PChest> DropList
    {
        get { return dropList; }
        set { dropList = value; }
    }

    public int LevelID
    {
        get { return levelID; }
        set { levelID = value; }
    }

    public int StageID
    {
            get { return stageID; }
            set { stageID = value; } 
    }

    public int Diffculty
    {
            get { return diffculty; }
            set { diffculty = value; }
    }

    public bool Result
    {
        get { return result; }
        set { result = value; }
    }

    public bool ShitNet
    {
        get { return shitNet; }
        set { shitNet = value; }
    }

    public int SixManIndex
    {
        get { return sixManIndex; }
        set { sixManIndex = value; }
    }

    public PCharacter SixManCharacter
    {
        get { return sixManCharacter; }
        set { sixManCharacter = value; }
    }

    public int BattleType
    {
        get { return battleType; }
        set { battleType = value; }
    }

    public int RandomSeed
    {
        get { return randomSeed; }
        set { randomSeed = value; }
    }

    public int FormationRandomSeed
    {
        get { return formationRandomSeed; }
        set { formationRandomSeed = value; }
    }

    public int ArenaNPCID
    {
        get { return arenaNPCID; }
        set { arenaNPCID = value; }
    }

    public PPlayer OldPlayer
    {
        get { return oldPlayer; }
        set { oldPlayer = value; }
    }

    public int DungeonMax
    {
        get { return dungeonMax; }
        set { dungeonMax = value; }
    }

    public int DungeonCurrent
    {
        get { return dungeonCurrent; }
        set { dungeonCurrent = value; }
    }

    public int WeakenCoefficient
    {
        get { return weakenCoefficient; }
        set { weakenCoefficient = value; }
    }

    public bool IsRep
    {
        get { return isRep; }
        set { isRep = value; }
    }

    public int HistoryBest
    {
        get { return historyBest; }
        set { historyBest = value; }
    }

    /// <summary>
    /// 设置战斗初始化要传的东西
    /// </summary>
    /// <param name="battleType">战斗类型</param>
    /// <param name="attackerFormation">我方布阵</param>
    /// <param name="defenseFormation">敌方布阵</param>
    /// <param name="attackCharList">我方武将列表</param>
    /// <param name="defenseCharList">敌方武将列表</param>
    /// <param name="randSeed">战斗随机数种子</param>
    public void SetBattleInitInfo(int battleType, PBattleFormation attackerFormation,
                                    PBattleFormation defenseFormation, List<PCharacter> attackCharList,
                                    List<PCharacter> defenseCharList, int randSeed)
    {
        // Stores the caller's objects directly, so lists the caller edits afterwards change here
        // as well; the seed set here is overwritten if InfoFromServerInit runs later.
        BattleType = battleType;
        AttackerFormationList = attackerFormation;
        ArenaEnemyFormation = defenseFormation;
        AttackerCharacterList = attackCharList;
        ArenaEnemyCharacters = defenseCharList;
        RandomSeed = randSeed;
    }

    /// <summary>
    /// 教学关专用的指令包初始化
    /// </summary>
    public void OrderPackerTeachDemoInit()
    {
        // Builds exactly one wave (waveNum 1) holding one turn (turnNum 1) with an empty orders
        // list, the single slot AddOneOrder fills.
        orderPacker.ordersPack = new List<POrdersListGather>();
        com.battle.check.POrdersListGather tempOrderList1 = new POrdersListGather();
        orderPacker.ordersPack.Add(tempOrderList1);
        tempOrderList1.waveNum = 1;
        tempOrderList1.perWaveOrdersGather = new List<POrdersList>();
        com.battle.check.POrdersList tempOrderList = new POrdersList();
        tempOrderList1.perWaveOrdersGather.Add(tempOrderList);
        tempOrderList.turnNum = 1;
        tempOrderList.orders = new List<POrderNum>();
    }

    public void AddOneOrder(POrderNum order)
    {
        // Always appends to the first turn of the first wave; if the pack has no such wave or
        // turn, the indexing throws, so OrderPackerTeachDemoInit has to come first.
        orderPacker.ordersPack[0].perWaveOrdersGather[0].orders.Add(order);
    }

    public void SetBattleMangerData()
    {
        // A new object on each call, so code still holding an earlier battleManagerData keeps the
        // values from that earlier call.
        BattleManagerData battleBox = new BattleManagerData();
        battleBox.ArenaEnemyCharacters = ArenaEnemyCharacters;
        battleBox.ArenaEnemyFormation = ArenaEnemyFormation;
        battleBox.ArenaNPCID = ArenaNPCID;
        battleBox.AttackerCharacterList = AttackerCharacterList;
        battleBox.AttackerFormationList = AttackerFormationList;
        battleBox.BattleType = BattleType;
        battleBox.Diffculty = Diffculty;
        battleBox.DungeonCharacters = DungeonCharacters;
        battleBox.DungeonEnemies = DungeonEnemies;
        battleBox.dungeonBuff = dungeonBuff;
        battleBox.LevelID = LevelID;
        battleBox.RandomSeed = RandomSeed;
        battleBox.FormationRandomSeed = FormationRandomSeed;
        battleBox.SixManCharacter = SixManCharacter;
        battleBox.SixManIndex = SixManIndex;
        battleBox.WeakenCoefficient = WeakenCoefficient;
        // Reads leader from the current attacker formation, so a null formation throws here rather
        // than later in battle.
        battleBox.selfLeaderID = AttackerFormationList.leader;
        battleBox.isArenaRep = isArenaRep;
        battleBox.dungeonLv = dungeonLv;
        battleBox.challengeRandomValue = challengeRandomValue;
        battleBox.challengeStandardBattlePoint = challengeStandardBattlePoint;
        battleBox.fiendHp = fiendHp;
        battleBox.fiendMp = fiendMp;
        // Replaces the public field only after every value is set, so readers never see a partly
        // filled object through it.
        battleManagerData = battleBox;

    }

    /// <summary>
    /// 重置数据
    /// </summary>
    public void InitData()
    {
        // Resets the formations, character lists, NPC id, battle type, difficulty, dungeon
        // characters, enemies and buffs; seeds, LevelID, the sixMan fields, fiend values and
        // replay flags keep their last values.
        ArenaEnemyCharacters = new List<PCharacter>();
        ArenaEnemyFormation = new PBattleFormation();
        ArenaNPCID = 0;
        AttackerCharacterList = new List<PCharacter>();
        AttackerFormationList = new PBattleFormation();
        BattleType = 0;
        Diffculty = 0;
        DungeonCharacters = new g.utils.HashSet<PDungeonCharacter>();
        DungeonEnemies = new List<PDungeonEnemy>();
        dungeonBuff = new Dictionary<int, PDungeonBuf>();       
    }

    public void SetFiendData(PPlayerFightFiend fiendInfo)
    {
        LevelID = fiendInfo.levelID;
        // Sets battle type 70 whatever was set before; call SetBattleMangerData afterwards for the
        // level, type and fiend values to reach the battle data.
        BattleType = 70;
        fiendHp = fiendInfo.fiendHP;
        fiendMp = fiendInfo.fiendMP;
    }

    public void InfoFromServerInit(PDownloadParams pdp)
    {
        // Overwrites both seeds and the drop list, so whichever of this and SetBattleInitInfo runs
        // last decides RandomSeed.
        RandomSeed = pdp.randseed;
        FormationRandomSeed = pdp.formationSeed;
        DropList = pdp.droplist;
    }

}
