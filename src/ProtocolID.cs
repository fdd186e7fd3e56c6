/// <summary>
/// Holds the short protocol codes shared by the request classes, which pass them to
/// GSocketRequest.Build, and by GNetworkProcess, which switches on each reply's code and matches it
/// against pending request IDs. SOCKET_EVENT is -99 and codes 2 to 14 sit below the request range;
/// most codes run from 1002 to 1139 with gaps, and a few sit at 2000, 2001, 2111 and 3111. Every
/// value used as a case label in BuildResponse must stay distinct, or that switch won't compile.
/// Being const, the values are copied into each calling assembly at build time.
/// </summary>
public class ProtocolID
{
    public const short SOCKET_EVENT = -99;

    public const short ROLLING_MESSAGE = 2;

    //通知修改玩家数据回调
    public const short PLAYER_DATA_UPDATED = 3;

    //新增好友
    public const short ADD_FRIEND_NOTIFY = 4;

    //删除好友
    public const short DELETE_FRIEND_NOTIFY = 5;

    public const short NEW_MAIL_NOTIFY = 7;

    //战斗结果回调
    public const short BATTLE_RESULT = 8;

    //竞技场战斗结果
    public const short ARENA_BATTLE_RESULT = 10;

    //新的好友信息（刷新好友列表）
    public const short NEW_FRIEND = 11;

    public const short NEW_ALBUM = 12;

    public const short TOURNAMENT_INFO_UPDATE = 13;

    public const short TOURNAMENT_RESULT = 14;

    //设置名字
    public const short SET_PLAYER_NAME = 1002;

    //获取邮件
    public const short GET_MAILS = 1003;

    //发送好友请求
    public const short SEND_FRIEND_REQUEST = 1004;

    //同意邮件请求
    public const short MAIL_AGREE = 1005;

    //获取好友信息
    public const short FRIENDS_GET = 1006;

    //删除好友
    public const short FRIEND_DELETE = 1007;

    //善心召唤
    public const short FRIENDSHIP_SUMMON_CHARACTER = 1008;

    //钻石召唤
    public const short GEM_SUMMON_CHARACTER = 1009;

    //进阶
    public const short CHARACTER_LV_UP = 1010;

    //保存编队
    public const short SAVE_FORMATION = 1011;

    //获取玩家数据
    public const short GET_PLAYER_DATA = 1012;

    //帮助整理
    public const short SORT_ITEMS = 1013;

    //开始战斗
    public const short START_BATTLE = 1014;

    //获取六星卡
    public const short GET_SIX_MAN = 1015;

    //购买体力
    public const short BUY_ENERGY = 1016;

    //发送指令
    public const short SEND_BATTLE_ORDERS = 1017;

    //装备装备
    public const short WEAR_EQUIPMENT = 1018;

    //购买卡牌位置
    public const short BUY_CHARACTER_GRID = 1019;

    //购买物品位置
    public const short BUY_ITEM_GRID = 1020;

    //遣散卡牌
    public const short RETIRE_CHARACTER = 1021;

    //锁卡
    public const short LOCK_CHARACTER = 1022;

    //锻造
    public const short FORGE = 1024;

    //进化
    public const short CHARACTER_EVOLVE = 1025;

    //潜力升级
    public const short CHARACTER_PLUS_UP = 1026;

    //烙印
    public const short CHARACTER_ENCHANT_UP = 1027;

    //技能升级
    public const short CHARACTER_SKILL_UP = 1028;

    //获取每日签到
    public const short GET_DAILY_SIGN_IN_INFO = 1029;

    //每日签到
    public const short DAILY_SIGN_IN = 1030;

    //开始每日关卡
    public const short START_DAILY_LEVEL = 1031;

    //开始精英关卡
    public const short START_PROP_LEVEL = 1032;

    //开始活动关卡
    public const short START_ACTIVITY_LEVEL = 1033;

    //解锁精英关卡
    public const short UNLOCK_PROP_LEVEL = 1035;

    //上传地下城关卡卡牌数据
    public const short UPLOAD_DUNGEON_CHARACTERS = 1036;

    //开始地下城关卡战斗
    public const short START_DUNGEON_BATTLE = 1037;

    public const short FIRST_CHARACTER = 1038;

    //卸下装备
    public const short TAKE_OFF_EQUIPMENT = 1039;

    //卖装备
    public const short SELL_ITEM = 1040;

    //刷新竞技场敌人
    public const short REFRESH_ARENA_ENEMY = 1041;

    //攻击对手
    public const short ATTACK_ARENA_ENEMY = 1042;

    //买CD
    public const short BUY_ARENA_COOLING = 1043;

    //Get Rank Board
    public const short GET_ARENA_RANK = 1044;

    //竞技场奖励
    public const short ARENA_REWARD = 1045;

    //竞技场战报
    public const short GET_ARENA_BATTLE_REPORT = 1046;

    //成就奖励
    public const short ACHIEVEMENT_GET_AWARD = 1047;

    //开始无限关卡
    public const short START_INFINITY_BATTLE = 1048;

    //获取商人
    public const short GET_DUNGEON_MARKET = 1049;

    //刷新商人
    public const short REFRESH_DUNGEON_MARKET = 1050;

    //购买商人物品
    public const short BUY_DUNGEON_MARKET_GOODS = 1051;

    //购买特雷维宝箱
    public const short BUY_DUNGEON_TREVI_GOODS = 1052;

    //神秘商人
    public const short GET_DUNGEON_MYSTERIOUS_BUSINESSMAN = 1053;

    //购买神秘商人宝箱
    public const short BUY_DUNGEON_MYSTERIOUS_BUSINESSMAN_GOODS = 1054;

    //打开宝箱
    public const short OPEN_DUNGEON_CHEST = 1055;

    //购买宝箱
    public const short BUY_DUNGEON_CHEST = 1056;		

    //使用道具
    public const short USE_ITEM = 1058;	

    public const short GET_ITEM_MARKET = 1059;	//获取商店信息
    public const short UPDATE_ITEM_MARKET = 1060;	//刷新商店
    public const short BUY_ITEM_MARKET = 1061;	//购买商店物品
    public const short BUY_ARENA_BATTLE_TIMES = 1062;	//购买竞技场次数
    public const short ARENA_SHOP_BUY_ITEM = 1063;	//竞技场商店购买物品
    public const short DAILY_TASK_GET_AWARD = 1064;	//每日任务奖励
    public const short SYSTEM_ANNOUNCEMENT = 1065;	//系统公告
    public const short GOINTO_DUNGEON_TREVI = 1066;	//进入特雷维
    public const short EXIT_DUNGEON_CHEST = 1067;	//退出宝箱
    public const short EXIT_DUNGEON_TREVI = 1068;	//退出特雷维
    public const short GET_LEVEL_REWARD = 1070;	//获取等级奖励
    public const short SEVEN_DAY_GET_AWARD = 1071;	//七天奖励
    public const short EQUIPMENT_UPGRADE = 1075;	//装备强化

    public const short GET_ARENA_FORMATION = 1076;	//获取竞技场编队信息
    public const short MAIL_DELETE = 1077;	//删除邮件
    public const short QUICK_GET_MAIL_GIFT = 1078;	//一键领取邮件
    public const short FRIENDS_SEARCH = 1079;	//搜索朋友
    public const short FRIENDS_AGREE = 1080;	//同意朋友
    public const short FRIEND_QUICK_REJECT = 1081;	//一键拒绝好友请求
    public const short SEND_MAIL = 1082;	//发送邮件
    public const short QUICK_CLEAR = 1083;	//快速讨伐
    public const short CHECK_BATTLE_VALID = 1084;	//验证战斗合法性
    public const short BUY_INFINITY_KEY = 1085;	//购买无限关卡钥匙
    public const short GET_ARENAMARKET = 1086;	//获取竞技场商店
    public const short REFRESH_ARENAMARKET = 1087;	//刷新竞技场商店
    public const short SET_TUTORIAL = 1088;	//设置新手引导
    public const short GET_TARGET_CHARACTER = 1089;   //从服务器获取卡片数据
    public const short MAIL_ITEM_INFO = 1090;	//通过ID获取邮件信息

    public const short GOLD_EXCHANGE = 1091;	//金币兑换

    public const short GET_IAP_GIFTS_INFO = 1092;//获取首充信息

    public const short START_MAINCHARACTER_BATTLE = 1093;//开始主角战斗


    public const short REFRESH_CHALLENGE_DATA = 1094;//刷新试炼数据
    public const short BEGIN_CHALLENGE = 1095;	//开始试炼
    public const short END_CHALLENGE = 1096;	//结束试炼

    //撒旦入侵
    public const short FIEND_LEVEL = 1097;
    public const short FIEND_MARKET = 1098;
    public const short START_TASK_GET_AWARD = 1099; //战功领取请求
    public const short GET_TOURNAMENT_RIVAL = 1100; //获得竞技场找对手请求
    public const short BUY_TOURNAMENT_TIMES = 1101; //竞技场购买次数请求
    public const short GET_TOURNAMENT_WEEK_REWARD = 1102; //领取天梯周奖励请求
    public const short GET_TOURNAMENT_RANK = 1103;    //竞技场排行榜
    public const short CLEAR_DUNGEON_FORMATION = 1104;//清除深渊编队
    public const short GET_FRIEND_TOURNAMENT_RANK = 1105;//获取好友排行榜
    public const short GET_TOURNAMENT_DATA = 1106;//获取竞技场数据

    public const short GET_GACHA = 1107; //抽卡
    public const short BUY_GACHA = 1108; //购买抽卡
    public const short BANNER = 1109; //公告
    public const short RESET_DATA = 1110; //重置玩家数据

    public const short WEEKLY_TASK_GET_AWARD = 1112; //领取周任务奖励

    public const short TRY_REFRESH_DAILY_TASKS = 1113;	//尝试在到期前再次刷新每日任务
    public const short SET_VOLUNTEER = 1115; //一键上阵

    public const short PUSH_SETTING = 1116; //推送设置

    public const short ENERGY_SHOP_BUY_ITEM = 1117; // 能量商店购买物品

    public const short UPLOAD_DUNGEON_ACTIVITY_CHARACTERS = 1118;//上传地下城活动关卡卡牌数据
    public const short START_DUNGEON_ACTIVITY_BATTLE = 1119;//开始地下城活动关卡战斗
    public const short DUNGEON_EVENT_SHOP_BUY_ITEM = 1120;// 地下城活动商店购买物品
    public const short GET_EVENT_MARKET = 1121;	//获取活动商店
    public const short EVENT_SHOP_BUY_ITEM = 1122;	//购买活动商店物品
    public const short GET_ENERGY_MARKET = 1123;	//获取体力商店
    public const short PROP_LOCK_DAILY_LEVEL = 1124;	//精英关卡锁定
    public const short EXIT_DUNGEON_EVENT_CHEST = 1125;	//退出活动宝箱
    public const short EXIT_DUNGEON_EVENT_TREVI = 1126;	//退出活动特雷维
    public const short ENTER_DUNGEON_EVENT_TREVI = 1127;	//进入活动特雷维
    public const short BUY_DUNGEON_EVENT_TREVI_ITEM = 1128;	//购买特雷维宝箱
    public const short RESET_DUNGEON_ACTIVITY = 1129;	//活动重置
    public const short TOURNAMENT_FIRST_REWARD = 1130;	//竞技场第一名称号奖励
    public const short GET_CUMULATIVE_COST_REWARD = 1131; // 获取累计消费奖励
    public const short GET_CUMULATIVE_PURCHASE_REWARD = 1132; // 获取累计直购奖励
    public const short BUY_COLLECTION_MARKET = 1133;//购买英雄收集商品
    public const short GET_COLLECTION_MARKET = 1134;//获取英雄收集自身数量
    public const short GET_COLLECTION_ALLCOMMAND = 1135;//获取活动总体信息
    public const short GET_COLLECTION_ALLREWARD_COMMAND = 1136; //领取阵营进度奖励
    public const short GET_COLLECTION_PERSONALREWARD_COMMAND = 1137;//领取个人进度奖励
    public const short GET_COLLECTION_SELF_RANKLIST = 1138;  //根据玩家id获取收集榜排行
    public const short GET_COLLECTION_TOP_RANKLIST = 1139;  //获取收集榜前列排行

    public const short RECOMMEND_FRIEND = 2000;
    public const short BUY_IAP = 2001;
    public const short GET_CHEAT_BUTTONS = 2111;
    public const short SEND_CHEAT_REQUEST = 1111;
    public const short GET_GOLD_FINGER_TIMES = 3111;
}
