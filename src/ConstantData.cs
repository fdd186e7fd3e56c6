/*
 * Gathers game-wide settings in one static class: object tags, battle and formation codes,
 * resource paths for sounds, effects and scenes, server and device values, and the keys used to
 * read tunable numbers from GFormula.runFormula. Most entries are compile-time constants. The
 * static fields are mutable and start with defaults, and a few of them are read from Unity's
 * Application when the type is initialised. A few static helpers map item and ability enums to
 * sprite names and wrap text in rich-text color tags.
 */
using System;
using SimpleFramework;
using UnityEngine;

public class ConstantData
{
	/// <summary>
	/// Tag strings for scene objects. When used as Unity tags they must match a tag defined in the
	/// project exactly, including case.
	/// </summary>
	public const string TAG_BUILDING_DUNGEON = "Building_Dungeon";
	public const string TAG_BUILDING_UNLIMIT = "Building_Unlimit";
	public const string TAG_BUILDING_ARENA = "Building_Arena";
	public const string TAG_BUILDING_DRAWCARD = "Building_DrawCard";
	public const string TAG_BUILDING_MAIN_TASK = "Building_MainTask";
	public const string TAG_BUILDING_FORMATION = "Building_Formation";
	public const string TAG_BUILDING_SMITHY = "Building_Smithy";
	public const string TAG_BUILDING_DAILY = "Building_Daily";
	public const string TAG_BUILDING_MAILBOX = "Building_MailBox";
	public const string TAG_BUILDING_SHOP = "Building_Shop";
	public const string TAG_BUILDING_CHALLENGE_ARENA = "Building_ChallengeArena";

	public const string TAG_EFFECT_MAILBOX = "Effect_MailBox";

	public const string TAG_UI_ROOT = "UIRoot";
	public const string TAG_SCENE = "Scene";
	public const string TAG_UI_MASK = "UIMask";
	public const string TAG_FORMATION = "Formation";
	public const string TAG_MAP_REGIONS = "Map_Regions";

	/// <summary>
	/// Named integer factors. Number_10000 has the same value as DungeonStateSaveZoomValue but is a
	/// separate constant, so changing one leaves the other as it is.
	/// </summary>
	public const int DungeonStateSaveZoomValue = 10000;
	public const int Number_10000 = 10000;
	public const int DungeonEnemyAbilityUpZoomValue = 1000;
	public const int InfinityWeaken_ZoomValue = 1000;
	public const int Challenge_ZoomValue = 1000;
	
	/// <summary>
	/// Battle type codes, grouped by tens per mode. All values are distinct, but they are neither
	/// contiguous nor declared in numeric order (BT_DungeonActivityBattle is 30, below
	/// BT_DungeonBattle's 31). A range test such as 30 to 32 would therefore cover both dungeon
	/// codes and BT_MainCharacterBattle together.
	/// </summary>
	public const int BT_NoBattle = 0;
	public const int BT_PlotlineBattle = 1;
	public const int BT_DailyBattle = 2;
	public const int BT_PropBattle = 3;
	public const int BT_ActivityBattle = 4;
	
	public const int BT_ArenaNPCBattle = 11;
	public const int BT_ArenaPlayerBattle = 12;
	
	public const int BT_InfinityBattle = 21;
	
	public const int BT_DungeonBattle = 31;
	public const int BT_DungeonActivityBattle = 30;
	public const int BT_MainCharacterBattle = 32;
	
	public const int BT_PlotlineBattleFromSmithy = 41;
	
	public const int BT_TeachDemo = 51;
	public const int BT_PlotlineTeachOne = 52;
	public const int BT_PlotlineTeachTwo = 53;
	public const int BT_PlotlineTeachThree = 54;
	
	public const int BT_ChallengeArena = 60;

	public const int BT_FiendBattle = 70;
	public const int BT_TournamentNpcBattle = 71;
	public const int BT_TournamentPlayerBattle = 72;

	public const int Bt_LocalTest = 100;
	/// <summary>
	/// Start-up switches with defaults. They are static fields rather than constants, so other code
	/// can change them at run time and every reader sees the change.
	/// </summary>
	public static bool IsAssetNeedLoad = true;
	public static bool ShowDownLoadProcess = false;
	public static bool needDownloadAssetBundle = false;
	public static bool IsCopyConfigAndFormulaFilesFromResourcesDir = false;
	/// <summary>
	/// Addresses start as empty strings, so a caller that reads one before it is assigned gets an
	/// empty string, not null.
	/// </summary>
	public static String BattleServerAddress = string.Empty;
	public static String GameServerAddress = string.Empty;
	public static String GameAssetsAddress = string.Empty;
	public static String AnnouncementAddress = string.Empty;
	public static String IapAddress = string.Empty;
	public static String IapCallbackAddress = string.Empty;
	public static String GameID = "1001";
	/// <summary>
	/// Read once, when the class is first initialised, from the name of Unity's
	/// Application.platform value. It stays fixed unless reassigned.
	/// </summary>
	public static string DeviceModel = Application.platform.ToString();
	public static string VERSION = "1.02";
	public static string VERSIONMD5 =  "e5aa5bd3b21dcfea461c90e3563036bf";
	public static string UID = String.Empty;
	public static int ServerId = 1;
	/// <summary>
	/// These three properties read AppConst on every access instead of copying its values, so they
	/// always reflect AppConst's current state.
	/// </summary>
	public static String DeviceOSVer {
		get { return AppConst.OSVer; }
	}
	public static String DeviceId {
		get { return AppConst.DeviceId; }
	}
	public static String OSP {
		get { return AppConst.OSP; }
	}

	/// <summary>
	/// Each read builds the path under Unity's persistentDataPath and creates the directory if it
	/// is missing. Any exception from the check or the creation is swallowed, so the path is
	/// returned even when the directory could not be made, and later file access there can still
	/// fail.
	/// </summary>
	public static string DocummentPath {
		get {
			string value = Application.persistentDataPath + "/Documents/";
			try {
				if (!System.IO.Directory.Exists(value)) {
					System.IO.Directory.CreateDirectory(value);
				}
			} catch (Exception) {
			}
			return value;
		}
	}


	/// <summary>
	/// Unlike DocummentPath, this path is computed once at type initialisation, and its directory
	/// is not created here.
	/// </summary>
	public static string LoginConfigPath = Application.persistentDataPath + "/LoginConfig/";
	public static string LoginLocFileName = string.Empty;
	
	public static byte reportProtocolVersion = 0;
	
	public static int localRepNum = 5;
	
	/// <summary>
	/// Folder prefixes end in a slash, so a file name is appended directly, as in VfxFolder + name.
	/// </summary>
	public static string VfxFolder = "VFX_effect/";
	public static string UsedShaderFolder = "UsedShader/";
	public static string VfxFlyingFolder = "Flyings/";
	
	/// <summary>
	/// Sound paths are const concatenations resolved at compile time: SoundMiss becomes "Audio/E65"
	/// and UISFX_Button_Click becomes "Audio/UISFX/Button_Click". Changing SoundPath or a folder
	/// constant changes every path built from it, though assemblies compiled against the old
	/// constant keep the old value.
	/// </summary>
	public const string SoundPath = "Audio/";
	public const string SoundDebuffFire = SoundPath + "E8";
	public const string SoundDebuffPosion = SoundPath + "E9";
	public const string SoundMiss = SoundPath + "E65";
	public const string SoundBfail = SoundPath + "button_fail";
	public const string SoundBsucc = SoundPath + "button_success";
	
	/// <summary>
	/// STORYSFXPath and CharEDUSFXPath are subfolders of CASTSFXPath but are written out in full,
	/// so renaming CASTSFXPath does not update them.
	/// </summary>
	public const string CASTSFXPath = "Audio/CASTSFX/";
	public const string STORYSFXPath = "Audio/CASTSFX/Story/";
	public const string CharEDUSFXPath = "Audio/CASTSFX/Manual/";
	
	public const string BGMPath = "Audio/BGM/";
	public const string BGM_City = BGMPath + "City";
	public const string BGM_DrawCard = BGMPath + "DrawCard";
	public const string BGM_MainQuest = BGMPath + "MainQuest";
	public const string BGM_Dungeon = BGMPath + "Dungeon";
	
	public const string UISFXPath = "Audio/UISFX/";
	public const string UISFX_Button_Click = UISFXPath + "Button_Click";
	public const string UISFX_Menu_Close_Click = UISFXPath + "ME4";
	public const string UISFX_Building_Click = UISFXPath + "ME5";
	public const string UISFX_Menu_Open = UISFXPath + "ME6";
	public const string UISFX_WearEquipment = UISFXPath + "ME7";
	public const string UISFX_Get_Item = UISFXPath + "ME8";
	public const string UISFX_MakeEquipment = UISFXPath + "ME10";
	public const string UISFX_EnterGame = UISFXPath + "ME11";
	public const string UISFX_FinishQuest = UISFXPath + "ME13";
	public const string UISFX_GetMoney = UISFXPath + "ME18";
	public const string UISFX_Evolve = UISFXPath + "ME20";
	public const string UISFX_SignIn = UISFXPath + "ME21";
	public const string UISFX_LevelUp = UISFXPath + "ME22";
	public const string UISFX_PlusUp = UISFXPath + "ME23";
	public const string UISFX_EnchantUp = UISFXPath + "ME24";
	public const string UISFX_GetGift = UISFXPath + "ME27";
	public const string UISFX_GetNewCharacter = UISFXPath + "ME28";

	/// <summary>
	/// LoginScene must stay declared above NotUseAssetBundleSceneName and NotUnloadBundlesName.
	/// Static field initialisers run in textual order, so moving it below them would store null in
	/// those arrays. The arrays take its value at initialisation, so later reassignments of
	/// LoginScene do not reach them.
	/// </summary>
	public static string LoginScene = "Loading_donghua";
	public static String[] NotUseAssetBundleSceneName = new String[]{LoginScene};

	/// <summary>
	/// Scene names. LEVEL_DRAWCARD and LEVEL_GACHA hold the same string, so both refer to one
	/// scene.
	/// </summary>
	public const string LEVEL_CITY = "main_1_xiaoguai";
	public const string LEVEL_SELECTMAINCHARACTER = "juesexuanze";
	public const string LEVEL_MAP = "Level_map";
	public const string LEVEL_FORMATION = "Level_zhengbei";
	public const string LEVEL_DRAWCARD = "Level_zhaohuan2_new";
	public const string LEVEL_SMITHY = "Level_duanzaotai";
	public const string LEVEL_1ST_BATTLEFIELD = "Level_jiaoxueguan";
	public const string LEVEL_DEMO = "Level_caihong";
	public const string LEVEL_INFINITY = "Level_Infinity";
	public const string LEVEL_GACHA = "Level_zhaohuan2_new";
	public const string LEVEL_STORY_START = "TutorialStoryStart";
	public const string LEVEL_STORY1 = "Level_TutorialStory1";
	public const string LEVEL_STORY2 = "Level_TutorialStory2";
	public const string LEVEL_STORY3 = "Level_TutorialStory3";
	public const string LEVEL_STORY4 = "Level_TutorialStory4";
	public const string LEVEL_STORY_KuangDong = "Level_TutorialStory_KuangDong";
	/// <summary>
	/// Scene names in a fixed order. Several trailing entries repeat the same name, so different
	/// positions can map to one scene, and any lookup by position depends on this order staying as
	/// it is.
	/// </summary>
	public static string[] levelName = new string[]{"Level_jiaoxueguan", "Level_shamo", "Level_xuedi",
		"Level_senlin", "Level_yiji", "Level_jiaotang", "Level_mudi",
			"Level_huanggong_01", "Level3_01", "Level_hebian",
			"Level_xiagu", "Level_zhaoze", "Level_shendian",
			"Level_feicheng", "Level_caihong",
			"Level_pvp_new",
			"Level_tongtianta_room_01", "Level_xingkong",
			"Level_gebulin", "Level_baoshikuangdong",
			"Level_migong","digong_battle_01","digong_battle_02", "zhangyuboss","zhangyuboss","zhangyuboss","zhangyuboss"};
	
	/// <summary>
	/// Holds fifteen values, matching REGION_NUM, in five groups of three with equal values inside
	/// each group.
	/// </summary>
	public static float[] chapterX = new float[]{130f, 130f, 130f, 55f, 55f, 55f, -30f,
			-30f, -30f, -125f, -125f, -125f,
			-212f, -212f, -212f};
	
	/// <summary>
	/// The values are distinct powers of two (1, 2, 4), so they can be combined in one long with
	/// bitwise OR and tested with AND. A new flag needs the next unused power, 8, or it would
	/// overlap an existing one.
	/// </summary>
	public const long LIFETIME_FIRST_CHARACTER = 1;
	public const long LIFETIME_GUIDE_LEVEL_REWARD = 2;
	public const long LIFETIME_INFINITY_FIRST_DEFEAT = 4;
	public const int REGION_NUM = 15;
	public const int REGION_OPENNUM = 3;
	/// <summary>
	/// Color codes in eight-digit hex without a leading '#', which is the form AddColorToTxt
	/// expects.
	/// </summary>
	public const string COLOR_NUM_NORMAL = "FFFFFFFF";
	public const string COLOR_NUM_ENOUGH = "ACF68FFF";
	public const string COLOR_NUM_LACK = "FF3B31FF";
	/// <summary>
	/// Each byte channel is divided by 255 to fit Unity's 0 to 1 Color range, so 0xF7 becomes about
	/// 0.969. The three-argument constructor sets alpha to 1.
	/// </summary>
	public static Color COLOR_NUM_LACK_C = new Color(0xF7 / 255.0f,0x3A / 255.0f,0x2f / 255.0f);
	
	public const string LAYER_DEFAUILT = "Default";
	public const string LAYER_UI = "UI";
	public const string LAYER_FRONT = "Shop_Front";
	public const string LAYER_BACK = "Shop_Back";
	
	

	
	public const int BOSS_SCALE = 1;

	public static String[] NotUnloadBundlesName = new String[]{LoginScene};
	
	
	public const int KAKUSEI_STONE_ID = 16001;
	
	public const float GameTimeScale = 1.4f;
	
	/// <summary>
	/// Formation codes run contiguously from 0 to 8 with no gaps, so a new one would take 9.
	/// </summary>
	public const int Formation_Normal = 0;
	public const int Formation_Dungeon = 1;
	public const int Formation_Arena_Defence = 2;
	public const int Formation_Arena_Attack = 3;
	public const int Formation_Fiend = 4;
	public const int Formation_Tournament = 5;
	public const int Formation_Dungeon_Event = 6;
	public const int Formation_Infinity = 7;
	public const int Formation_MainCharacter = 8;

	/// <summary>
	/// Codes run from 1 to 11 with no 0, so an int left at its default value matches none of them.
	/// </summary>
	public const int Trevi_SingeleRestore = 1;
	public const int Trevi_AllRestore = 2;
	public const int Trevi_SingleRevive = 3;
	public const int Trevi_AllAttackUp = 4;
	public const int Trevi_AllDefenceUp = 5;
	public const int Trevi_AllInteUp = 6;
	public const int Trevi_AllResistanceUp = 7;
	public const int Trevi_AllSpeedUp = 8;
	public const int Trevi_SingleMpUp = 9;
	public const int Trevi_SingleDodgeUp = 10;
	public const int Trevi_SingleCriticalRateUp = 11;
	/// <summary>
	/// Declared as byte, unlike the int codes around it. Comparing it with an int widens it, and
	/// assigning it to a byte needs no cast.
	/// </summary>
	public const byte ITEMTYPE_ENCHANTUP_MATERIAL = 15;
	
	/// <summary>
	/// Keys of the kind passed to GFormula.runFormula, as EnergyManager does with Frm_Energy and
	/// Frm_EnergyRe. They are static fields rather than constants, so reassigning one redirects the
	/// lookup for every caller. Field names do not always echo the key: Frm_PriceBuyEnergy reads
	/// "price" and Frm_Friend_Pt reads "friend_gold".
	/// </summary>
	public static string Frm_TournamentMaxTimes = "tournament_max_times";
	public static string Frm_TournamentRecoverTime = "tournament_recovery_time";
	public static string Frm_TournamentMaxBuyTimes = "tournament_max_buy_times";
	public static string Frm_TournamentBuyPrice = "tournament_buy_price";
	
	public static string Frm_ArenaCooling = "arena_cooling";
	public static string Frm_ArenaMaxTimes = "arena_max_times";
	public static string Frm_ArenaMaxBuyTimes = "arena_max_buy_times";
	public static string Frm_ArenaBuyNum = "arena_buy_num";
	public static string Frm_ArenaBuyPrice = "arena_buy_price";
	public static string Frm_ArenaRecoverTime = "arena_recovery_time";
	public static string Frm_Arena_Refresh = "arena_refresh";
	public static string Frm_ArenaCoolingBoost = "arena_cooling_boost";
	public static string Frm_ArenaRankListNum = "arena_list";
	public static string Frm_ArenaMarketRefreshPrice = "arena_market_refresh_price";
	public static string Frm_ArenaMarketRefreshTime = "arena_market_refresh_time";
	public static string Frm_ArenaRewardTime = "arena_reward_time";
	
	public static string Frm_CharacterAttr = "character_attr";
	
	/// <summary>
	/// EnergyManager treats Frm_EnergyRe as the seconds needed to restore one point, and
	/// Frm_Energy, given the player level, as the energy cap.
	/// </summary>
	public static string Frm_Energy = "energy";
	public static string Frm_EnergyRe = "energy_re";
	public static string Frm_PriceBuyEnergy = "price";
	public static string Frm_Max_Buy_Energy = "max_buy_energy";
	public static string Frm_Energy_Repoint = "energy_repoint";
	
	public static string Frm_InfinityMax = "infinity_max";
	public static string Frm_InfinityDiffLoseMaxCount = "infinity_diff_lose_max_count";
	public static string Frm_InfinityDiffLoseCount = "infinity_diff_lose_count";
	public static string Frm_InfinityRecoveryTime = "infinity_recovery_time";
	public static string Frm_InfinityMaxBuyTimes = "infinity_max_buy_times";
	public static string Frm_InfinityBuyPrice = "infinity_buy_price";
	public static String Frm_InfinityBuyNum = "infinity_buy_num";
	public static String Frm_InfinityDiffDecrease = "infinity_diff_decrease";

	public static string Frm_DungeonRefreshTime = "dungeon_refresh_time";
	public static string Frm_DungeonMarketRefreshTime = "dungeonshop_refresh_time";
	public static string Frm_DungeonChestMaxCount = "chest_times";
	public static string Frm_DungeonChestPrice = "chest_price";
	public static string Frm_DungeonRefreshShopPrice = "dungeonshop_refresh_price";
	public static string Frm_DungeonShopsRefreshItemNum = "dungeonshop_refresh_item_num";
	
	public static string Frm_Hero_Base = "hero_base";
	public static string Frm_Hero_Max = "hero_max";
	public static string Frm_Hero_Price = "hero_price";
	public static string Frm_Hero_Add = "hero_add";
	public static string Frm_Item_Base = "item_base";
	public static string Frm_Item_Max = "item_max";
	public static string Frm_Item_Price = "item_price";
	public static string Frm_Item_Add = "item_add";
	
	public static string Frm_Friend_Pt = "friend_gold";
	public static string Frm_Strange_Pt = "stranger_gold";
	
	public static string Frm_Attacker_Calculated_Attack = "attacker_calculated_attack";
	public static string Frm_Defender_Calculated_Defence = "defender_calculated_defence";
	public static string Frm_Defender_Defence_Penetrated = "defender_defence_penetrated";
	public static string Frm_Base_Damage = "base_damage";
	public static string Frm_Skill_Damage = "skill_damage";
	public static string Frm_Skill_Healing = "skill_healing";
	
	public static string Frm_Init_Character_Id = "init_character_id";
	public static string Frm_Init_Character_Num = "init_character_num";
	
	public static string Frm_Crit_Chance = "crit_chance";
	public static string Frm_Crit_Damage = "crit_damage";
	public static string Frm_Hit_Chance = "hit_chance";
	public static string Frm_Def_Penetration = "def_penetration";
	public static string Frm_Res_Penetration = "res_penetration";
	public static string Frm_Earth_Boost = "earth_boost";
	public static string Frm_Water_Boost = "water_boost";
	public static string Frm_Fire_Boost = "fire_boost";
	public static string Frm_Air_Boost = "air_boost";
	public static string Frm_Light_Boost = "light_boost";
	public static string Frm_Darkness_Boost = "darkness_boost";
	public static string Frm_Debuff_Resistance = "debuff_resistance";
	public static string Frm_Skill_Healing_Effect = "skill_healing_effect";
	public static string Frm_Healing_Effect = "healing_effect";
	public static string Frm_Start_Shield = "start_shield";
	public static string Frm_Drain = "drain";
	public static string Frm_Thorns_Damage = "thorns_damage";
	public static string Frm_S_M_L_Range_Damage_Reduce = "s_m_l_range_damage_reduce";
	public static string Frm_A_Range_Damage_Reduce = "a_range_damage_reduce";
	public static string Frm_Skill_Cost_Reduce = "skill_cost_reduce";
	public static string Frm_Equip_Exp_Transfer_Scale = "equip_exp_transfer_scale";
	public static string Frm_Character_Exp_Transfer_Scale = "character_exp_transfer_scale";
	public static string Frm_AwakenType_1_Plus_Money = "awakentype_1_plus_money";
	public static string Frm_AwakenType_2_Plus_Money = "awakentype_2_plus_money";
	public static string Frm_AwakenType_3_Plus_Money = "awakentype_3_plus_money";
	public static string Frm_AwakenType_4_Plus_Money = "awakentype_4_plus_money";
	public static string Frm_AwakenType_5_Plus_Money = "awakentype_5_plus_money";
	public static string Frm_Awaken_Stone = "plus_awaken_stone";
	public static string Frm_Plus_Card = "plus_card";
	public static string Frm_Plus_Character_Max_Lv_Up = "plus_charactor_max_lv_up";
	public static string Frm_Enchant_Hp_Factor = "enchant_hp_factor";
	
	public static string Frm_Weekly_Task_Refresh_Week = "weekly_task_refresh_week";
	public static string Frm_Weekly_Task_Refresh_Time = "weekly_task_refresh_time";
	
	public static string Frm_Daily_Task_Refresh_Time = "daily_task_refresh_time";
	
	public static string Frm_Item_Market_Refresh_Price = "item_market_refresh_price";
	
	public static string Frm_Limit_Package_Refresh_Time = "limit_package_refresh_time";
	
	public static string Frm_Init_Start_Mana = "init_start_mana";
	public static string Frm_Mana_Rev_On_Hit = "mana_rev_on_hit";
	public static string Frm_Crit_Mana_Rev = "crit_mana_rev";
	public static string Frm_Mana_Rev_On_Defeat = "mana_rev_on_defeat";
	public static string Frm_Mana_Rev_On_Attack = "mana_rev_on_attack";
	public static string Frm_Battle_Max_Turn = "battle_max_turn";
	public static string Frm_Second_P_Skill_Unlock_Plus_Lv = "second_p_skill_unlock_plus_lv";
	public static string Frm_Third_P_Skill_Unlock_Plus_Lv = "third_p_skill_unlock_plus_lv";
	public static string Frm_Enemy_Skill_Level = "enemy_skill_level";
	
	public static string Frm_Dungeon_Unlock_Level = "dungeon_unlock_level";
	public static string Frm_Infinitylevel_Unlock_Level = "infinitylevel_unlock_level";
	public static string Frm_Tournament_Unlock_Level = "tournament_unlock_level";
	public static string Frm_Forge_Unlock_Level = "forge_unlock_level";
	public static string Frm_Challenge_Arena_Unlock_Level = "challenge_unlock_level";
	
	public static string Frm_Tutorial_Gold_Default = "tutorial_gold_default";
	
	public static string Frm_Challenge_Refresh_Weekday = "challenge_refresh_weekday";
	public static string Frm_Challenge_Refresh_Time = "challenge_refresh_time";
	public static string Frm_Challenge_Power_Barrier = "challenge_power_barrier";
	public static string Frm_Challenge_Chance_Per_Day = "challenge_chance_per_day";
	public static string Frm_Challenge_Chance_Refresh_Yime = "challenge_chance_refresh_time";
	public static string Frm_Challenge_Penalty = "challenge_penalty";
	
	public static string Frm_OneDrawCoinNum = "gacha_g";
	public static string Frm_OneDrawFriendNum = "gacha_f";
	public static string Frm_TenDrawCoinNum = "gacha_g_10";
	public static string Frm_TenDrawFriendNum = "gacha_f_10";
	
	public static string Frm_AI_DyingRate_Normal = "ai_dyingRate_normal";
	public static string Frm_AI_DyingRate_Arena = "ai_dyingRate_arena";
	public static string Frm_AI_FirstAid = "ai_first_aid";
	public static string Frm_AI_NoHeal = "ai_no_heal";
	
	public static string Frm_FinedPskill1192TriggeRate = "fined_pskill_192_trigger_rate";
	
	public static string Frm_MailExistTime = "mails_expire_seconds";
	
	public static string Frm_Character_Exp = "character_exp";
	
	public static string Frm_Dungeon_Activity_Free_Times = "event_dungeon_free_reset_times";
	public static string Frm_Dungeon_Activity_Energy_Reset_Price = "event_dungeon_energy_reset_price";
	public static string Frm_Dungeon_Activty_Trevi_Coin_ID = "event_dungeon_trevi_coin_id";
	public static string Frm_Dungeon_Activty_Shop_Coin_ID = "event_dungeon_shop_coin_id";
	public static string Frm_Dungeon_Activty_Shop_Start_Time = "event_dungeon_shop_start_time";
	public static string Frm_Dungeon_Activty_Shop_End_Time = "event_dungeon_shop_end_time";
	
	public static string Frm_Max_Friend_Num = "max_friend_num";
	
	
	
	
	
	/// <summary>
	/// Every member is static, so an instance carries no state of its own.
	/// </summary>
	public ConstantData()
	{
	}
	
	/// <summary>
	/// Wraps text in a Unity rich-text color tag, with colorCode given without '#'. For example,
	/// AddColorToTxt("5", COLOR_NUM_LACK) gives "&lt;color=#FF3B31FF&gt;5&lt;/color&gt;". A null
	/// txt concatenates as an empty string, and the markup only renders where rich text is enabled.
	/// </summary>
	public static string AddColorToTxt(string txt, string colorCode)
	{
		return "<color=#" + colorCode + ">" + txt + "</color>";
	}
	
	/// <summary>
	/// Sprite numbers do not follow the enum order: Mp maps to 00 and Hp to 01, and Int maps to 03
	/// before Def at 04. Any other ability returns an empty string, so the caller gets no sprite
	/// name rather than a fallback.
	/// </summary>
	public static string GetAbilityIconSpriteName(ConstantAbility abilityType)
	{
		switch(abilityType)
		{
		case ConstantAbility.Hp:
			return "secondary_attribute_01";
		case ConstantAbility.Mp:
			return "secondary_attribute_00";
		case ConstantAbility.Str:
			return "secondary_attribute_02";
		case ConstantAbility.Def:
			return "secondary_attribute_04";
		case ConstantAbility.Int:
			return "secondary_attribute_03";
		case ConstantAbility.Res:
			return "secondary_attribute_05";
		case ConstantAbility.Spd:
			return "secondary_attribute_06";
		default:
			return string.Empty;
		}
	}
	
	/// <summary>
	/// Unknown rarities fall back to Normal's sprite, unlike GetAbilityIconSpriteName, which
	/// returns an empty string.
	/// </summary>
	public static string GetQualitySpriteName(ConstantItemRare rare)
	{
		switch(rare)
		{
		case ConstantItemRare.Normal:
			return "equipicon_2";
		case ConstantItemRare.Good:
			return "equipicon_3";
		case ConstantItemRare.Excellent:
			return "equipicon_4";
		case ConstantItemRare.Epic:
			return "equipicon_5";
		case ConstantItemRare.Legend:
			return "equipicon_6";
		default:
			return "equipicon_2";
		}
	}
	
	/// <summary>
	/// The four equipment slots and two material types have their own icons. Every other item type
	/// shares one generic material icon.
	/// </summary>
	public static string GetSignFrameIconSpriteName(ConstantItemType itemType)
	{
		switch(itemType)
		{
		case ConstantItemType.Helmet:
			return "icon_equipf";
		case ConstantItemType.Weapon:
			return "icon_equipw";
		case ConstantItemType.Armor:
			return "icon_equipa";
		case ConstantItemType.Accessory:
			return "icon_equipd";
		case ConstantItemType.Transfer_Material:
			return "materialicon_chumei";
		case ConstantItemType.Equipment_Upgrade_Material:
			return "materialicon_sucai";
		default:
			return "materialicon_qita";
		}
	}

	/// <summary>
	/// Help pages that UserData.doNotShowHelp marks, the HelpWithImageData keys (LegendRoot.PopHelpWithImage).
	/// </summary>
	public enum HelpPageType
	{
		/// <summary>
		/// Members take their values from HelpWithImageData constants, so those must be
		/// compile-time constants for this enum to build.
		/// </summary>
		Daily = HelpWithImageData.DAILY,
		Dungeon = HelpWithImageData.DUNGEON,
		Infinity = HelpWithImageData.INFINITY,
		Arena = HelpWithImageData.ARENA,
		/// <summary>
		/// With no initialiser, C# gives MaxPageNum Arena's value plus one. That equals the page
		/// count only if the values start at 0, have no gaps and Arena holds the largest one.
		/// </summary>
		MaxPageNum
	}
}
