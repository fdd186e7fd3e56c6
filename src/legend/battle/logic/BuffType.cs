namespace legend.battle.logic {
	/// <summary>
	/// Buff type.
	/// </summary>
	public enum BuffType
	{
		/// <summary>
		/// None is -1, not 0, so a zero-initialized BuffType field holds 0, which matches no
		/// member, rather than None. In 1 to 20 each Down member is its Up member plus 10, e.g.
		/// AttUpPercent 1 and AttDownPercent 11, with Percent values odd and Abs values even.
		/// </summary>
		None = -1,
		/// <summary>
		///	物理攻击倍率
		/// </summary>
		AttUpPercent = 1,
		
		/// <summary>
		/// 物理攻击数值
		/// </summary>
		AttUpAbs = 2,
		
		/// <summary>
		/// 物理防御倍率
		/// </summary>
		DefUpPercent = 3,
		
		/// <summary>
		/// 物理防御数值
		/// </summary>
		DefUpAbs = 4,
		
		/// <summary>
		///	魔法攻击倍率
		/// </summary>
		MagAttUpPercent = 5,
		
		/// <summary>
		/// 魔法攻击数值
		/// </summary>
		MagAttUpAbs = 6,
		
		/// <summary>
		/// 魔法防御倍率
		/// </summary>
		MagDefUpPercent = 7,
		
		/// <summary>
		/// 魔法防御数值
		/// </summary>
		MagDefUpAbs = 8,
		
		/// <summary>
		///	速度倍率
		/// </summary>
		SpeedUpPercent = 9,
		
		/// <summary>
		/// 速度数值
		/// </summary>
		SpeedUpAbs = 10,
		
		/// <summary>
		///	物理攻击倍率
		/// </summary>
		AttDownPercent = 11,
		
		/// <summary>
		/// 物理攻击数值
		/// </summary>
		AttDownAbs = 12,
		
		/// <summary>
		/// 物理防御倍率
		/// </summary>
		DefDownPercent = 13,
		
		/// <summary>
		/// 物理防御数值
		/// </summary>
		DefDownAbs = 14,
		
		/// <summary>
		///	魔法攻击倍率
		/// </summary>
		MagAttDownPercent = 15,
		
		/// <summary>
		/// 魔法攻击数值
		/// </summary>
		MagAttDownAbs = 16,
		
		/// <summary>
		/// 魔法防御倍率
		/// </summary>
		MagDefDownPercent = 17,
		
		/// <summary>
		/// 魔法防御数值
		/// </summary>
		MagDefDownAbs = 18,
		
		/// <summary>
		///	速度倍率
		/// </summary>
		SpeedDownPercent = 19,
		
		/// <summary>
		/// 速度数值
		/// </summary>
		SpeedDownAbs = 20,
		
		/// <summary>
		/// 会心
		/// </summary>
		CriticalUp = 21,
		
		/// <summary>
		/// 回避
		/// </summary>
		DodgeUp = 22,
		
		/// <summary>
		///	防御
		/// </summary>
		BlockUp = 23,
		
		/// <summary>
		/// 治疗
		/// </summary>
		RecoveryUp = 24,
		
		/// <summary>
		/// 每回合掉血
		/// </summary>
		DrainHPByTurn = 25,
		
		/// <summary>
		/// 每回合掉血到最小血量
		/// </summary>
		DrainHPToMinHpByTurn = 26,
		
		/// <summary>
		///	清除状态Buff
		/// </summary>
		ClearAbnormalBuff = 27,
		
		/// <summary>
		/// 限时防御
		/// </summary>
		ShieldInTime = 28,
		
		/// <summary>
		/// 限值防御
		/// </summary>
		ShieldInDamage = 29,

		/// <summary>
		///	免疫状态Buff
		/// </summary>
		ResistAbnormalBuff = 30,
		
		/// <summary>
		/// 巨大化
		/// </summary>
		Giantilaztion = 31,
		
		/// <summary>
		/// 龙血
		/// </summary>
		DragonBlood = 32,
		
		/// <summary>
		/// 冰盾
		/// </summary>
		IceShield = 33,
		
		/// <summary>
		///	中毒
		/// </summary>
		Posion = 34,
		
		/// <summary>
		///	烧伤
		/// </summary>
		Burn = 35,
		
		/// <summary>
		///	石化
		/// </summary>
		Stone = 36,
		
		/// <summary>
		/// 冰冻
		/// </summary>
		Freeze = 37,
		
		/// <summary>
		///	睡眠
		/// </summary>
		Sleep = 38,
		
		/// <summary>
		/// 眩晕
		/// </summary>
		Dizzy = 39,
		
		/// <summary>
		/// 失明
		/// </summary>
		Blind = 40,
		
		/// <summary>
		/// 毒雾
		/// </summary>
		Chaos = 41,

		/// <summary>
		///	根据伤害比例吸血
		/// </summary>
		DrainHPByDamagePercent = 42,
		
		/// <summary>
		/// 回合结束时恢复HP
		/// </summary>
		RecoverHPAfterAction = 43,
		
		/// <summary>
		///	回合结束时恢复MP
		/// </summary>
		RecoverMPAfterAction = 44,
		
		/// <summary>
		///	吸魔
		/// </summary>
		DrainMP = 45,
		
		/// <summary>
		/// 睡梦
		/// </summary>
		SleepNightmare = 46,
		
		/// <summary>
		/// 连续攻击
		/// </summary>
		AttackNow = 47,

		/// <summary>
		/// 敌对属性进行变换
		/// </summary>
		Transformer = 48,

		/// <summary>
		/// 魔法苦闷
		/// </summary>
		BurnMP = 49,

		/// <summary>
		/// 火属性免疫
		/// </summary>
		FireResist = 50,

		/// <summary>
		/// 水属性免疫
		/// </summary>
		WaterResist = 51,

		/// <summary>
		/// 土属性免疫
		/// </summary>
		EarthResist = 52,

		/// <summary>
		/// 风属性免疫
		/// </summary>
		WindResist = 53,

		/// <summary>
		/// 光属性免疫
		/// </summary>
		LightResist = 54,

		/// <summary>
		/// 暗属性免疫
		/// </summary>
		DarkResist = 55,

		/// <summary>
		///	复制给后排的debuff
		/// </summary>
		CopyDebuffToTheOneBehind = 56,

		/// <summary>
		///	失去回避
		/// </summary>
		NoDodge = 57,
		
		/// <summary>
		///	诅咒
		/// </summary>
		Curse = 58,
		
		/// <summary>
		///	只能普通攻击
		/// </summary>
		NormalAttackOnly = 59,
		
		/// <summary>
		///	HP自爆
		/// </summary>
		HPBomb = 60,
		
		/// <summary>
		/// 全部MP伤害
		/// </summary>
		DamageUseAllMp = 61,

		/// <summary>
		///	额外攻击一次
		/// </summary>
		DamageSecondShot = 62,

		/// <summary>
		///	根据目标MP计算伤害
		/// </summary>
		DamageMoreBaseOnTargetMP = 63,

		/// <summary>
		///	根据速度在战斗结束后受到伤害
		/// </summary>
		BeDamagedAfterActionBaseOnSpeed = 64,

		/// <summary>
		/// HP伤害
		/// </summary>
		DamageHP = 65,

		/// <summary>
		///	命中率和回避率完全相反(装备的不参与)
		/// </summary>
		AccuracyDown = 66,

		/// <summary>
		///	清除队伍的N个增益状态
		/// </summary>
		ClearNBuff = 67,

		/// <summary>
		///	清除队伍的N个减益状态
		/// </summary>
		ClearNDebuff = 68,

		/// <summary>
		///	无敌
		/// </summary>
		Invincible = 69,

		/// <summary>
		///	解除烧伤
		/// </summary>
		ClearBurn = 70,
		
		/// <summary>
		///	速度变零
		/// </summary>
		SpeedToZero = 71,

		/// <summary>
		///	随机2号攻击
		/// </summary>
		RandomAllySecondAttack = 72,

		/// <summary>
		///	立刻恢复HP
		/// </summary>
		RecoverHPNow = 73,

		/// <summary>
		///	对于笨重的人可以造成更多伤害
		/// </summary>
		DamageMoreIfTargetHpNotSoMuch = 74,

		/// <summary>
		///	额外消耗MP(公式为ActionAttribute.MpCost*正值)
		/// </summary>
		CostExtraMP = 75,

		RandomSpecialStatus = 76,

		BeHealedForbiden = 77,
		
		/// <summary>
		///	立刻恢复MP
		/// </summary>
		RecoverMPNow = 78,
				
		ProtectShield = 79,

		/// <summary>
		///	减半治疗
		/// </summary>
		WeakenHeal = 80,

		/// <summary>
		///	回魔
		/// </summary>
		ReturnMP = 81,

		BiteSelf = 82,

		/// <summary>
		///	减少MP恢复
		/// </summary>
		LessMpRecover = 83,

		/// <summary>
		///	受到自身普通攻击的伤害
		/// </summary>
		BeDamagedBySelfNormalattack = 84,

		/// <summary>
		///	再次行动
		/// </summary>
		MoveAgain = 87,

		/// <summary>
		/// Values 85 and 86 are unused, so this block is not continuous from 84 to 88.
		/// </summary>
		ReduceMpNow = 88,

		/// <summary>
		/// 89 to 96 have the same names in the same order as CharAttrType 107 to 114, so each is
		/// its CharAttrType counterpart minus 18, e.g. AttackerPhysicalDamageAdded 89 against 107.
		/// Attacker pairs come before Defender pairs, Physical before Magic in each.
		/// </summary>
		AttackerPhysicalDamageAdded = 89,
		AttackerMagicDamageAdded = 90,

		DefenderPhysicalDamageReduce = 91,
		DefenderMagicDamageReduce = 92,

		AttackerPhysicalDamageLess = 93,
		AttackerMagicDamageLess = 94,

		DefenderPhysicalDamagedMore = 95,
		DefenderMagicDamagedMore = 96,

		DrainHpAbility = 97,

		SetHpToFixedRatio = 98,

		/// <summary>
		/// SpeedDown, at 99, is a separate member from SpeedDownPercent 19, SpeedDownAbs 20 and
		/// SpeedToZero 71.
		/// </summary>
		SpeedDown = 99,

		/// <summary>
		/// 100 to 105 list the six races in the same order as the Killer members 1012 to 1017, so
		/// each Killer value is its ToXAttackUp value plus 912, e.g. ToHumanAttackUp 102 and
		/// HumanKiller 1014. Value 106 is unused.
		/// </summary>
		ToDemonsAttackUp = 100,
		ToDeityAttackUp = 101,
		ToHumanAttackUp = 102,
		ToElfAttackUp = 103,
		ToDragonAttakUp = 104,
		ToMythicalAnimalsAttackUp = 105,

		SpeedUpOverlay = 107, 	//高速过载
		
		/// <summary>
		///	庇佑
		/// </summary>
		HolyShield = 108,

		/// <summary>
		/// Giant, at 111, is distinct from Giantilaztion at 31; 109, 110 and 112 are unused.
		/// </summary>
		Giant = 111,

        MisLead = 113,                          //迷惑
        /// <summary>
        /// GuardAlly and BeGuarded are consecutive and carry the same note, but they are two
        /// separate values.
        /// </summary>
        GuardAlly = 114,						//同伴守护
        BeGuarded = 115,						//同伴守护
		DarkShield = 116,
		DropStoneToWell = 117,
		/// <summary>
		/// Above 117 the block is sparse: 118 to 123, 127, 128, 130 and 132 to 142 are unused.
		/// </summary>
		SaveDamage = 124,	//护嘉、重障
		SummonServant = 125,	//操控、玄羊
		BoomSelf = 126,	//玉砕、邪焰
		/// <summary>
		/// DrainMp129 carries its value in its name and is a separate member from DrainMP at 45 and
		/// DrainMpWhenAttack at 1169.
		/// </summary>
		DrainMp129 = 129,	//渗余
		DamageByDefOrResistence = 131,	//击石
		SecondDamageByCondition = 143,

		/// <summary>
		/// 500 to 502 form their own block, apart from 1 to 143 and from 1001 upward; this Taunt is
		/// separate from TauntWhenTurnStart 1009 and TauntWhenMadeAnAttack 1103.
		/// </summary>
		MagicPhysicalShiled = 500,
		Taunt = 501,
		CurseDead = 502,

		/// <summary>
		/// From 1001 the values rise in steps of one up to 1082, and gaps appear after that, 1083
		/// being the first unused value. Past that point a member's value cannot be found by
		/// counting from 1001.
		/// </summary>
		HitBack = 1001,
		ChaseAttack = 1002,
		AttackUpByTurnUp = 1003,
		AttackDefenceUpByHpDown = 1004,
		CriticalUpBySpeedHigherThanTarget = 1005,
		DamageAcceptDownBySpeedLowerThanAttacker = 1006,
		SpeedUpWhenBeHit = 1007,
		ThornHurtTarget = 1008,
		TauntWhenTurnStart = 1009,
		Charm = 1010,
		LeaderShip = 1011,
		DemonsKiller = 1012,
		DeityKiller = 1013,
		HumanKiller = 1014,
		ElfKiller = 1015,
		DragonKiller = 1016,
		MythicalAnimalsKiller = 1017,
		FirstHand = 1018,
		GoodLuck = 1019,
		Guard = 1020,
		Cure = 1021,
		Steal = 1022,
		Fury = 1023,
		SeeThrough = 1024,
		SlowTheAttacker = 1025,
		/// <summary>
		/// This MPRecovery is 1026; CharAttrType has its own MPRecovery at 101, and no fixed offset
		/// links the two.
		/// </summary>
		MPRecovery = 1026,
		ResistAbnormalBuffPermernent = 1027,
		AccuracyUp = 1028,
		MpCostLess = 1029,
		SnakeHair = 1030,
		Horrible = 1031,
		Purify = 1032,
		WipoffBuff = 1033,
		PosionTheAttacker = 1034,
		AttackUpWhenMoveFirst = 1035,
		AttackUpWhenMoveLast = 1036,
		BurnTheAttacker = 1037,
		Mutations = 1038,
		NoElementalRestriction = 1039,
		TheSniper = 1040,
		AnotherAttack = 1041,

        // protect the below front row ally : 单排护卫阵型
        StrongShieldProtectBehind = 1042,

        // 生存锦囊, 仅保留一点HP于死后
        LuckyOnePointHpLeftWhenDying = 1043,

        // 比翼连理(生死与共)
        DieTogether = 1044,

        // 共鸣技(连续攻击)
        JointAttack = 1045,

        // 浮游
        Flying = 1046,

        // buff 击杀时异常攻击防御
        AttackDefenceUpWhenKillsSomeone = 1047,

        // 激烈念(被杀后异常攻击防御)
        AttackDefenceUpWhenAliesDie = 1048,

        // 反弹远程伤害
        ReboundTheLongRangeDamage = 1049,

        // 伤害分担
        ShareDamageToAlies = 1050,
        
        // 负面状态下增加两围
        AttackDefenceUpWhenInDebuff = 1051,

        // 无miss
        WithoutAMiss = 1052,

		//火体
		FireBody = 1053,
		//水体
		WaterBody = 1054,
		//土体
		EarthBody = 1055,
		//风体
		AirBody = 1056,
		//光体
		LightBody = 1057,
		//暗体
		DarkBody = 1058,
		//神体
		HolyBody = 1059,
		//暴击
		Criticals = 1060,
		//被动回避
		PassiveDodgeUp = 1061,
		//旁回避	
		DodgeUpWhenAtSides = 1062,
		/// <summary>
		/// The Body members just above, 1053 to 1058, follow the element order of the Resist
		/// members 50 to 55, Fire first, so each is its Resist value plus 1003, e.g. FireResist 50
		/// and FireBody 1053, WindResist 53 and AirBody 1056. HolyBody 1059 has no Resist partner.
		/// </summary>
		DefenceUpWhenInTheMiddle = 1063,
				
        //神恩，复活
        Reborn = 1064,
        
        //天才儿童
        Genius = 1065,
        
        DeEnemiesByTurnUp = 1066,
		
		//魔法盾
        MagicShield = 1067,
        
        //异常无效化
        ReflectAbNormalStatus = 1068,

        DefenceUpWhenBeAttacked = 1069,
        AttackUpWhenBeAttacked = 1070,
        
        //击破回复
        RecoverHPMPWhenMakeAnKilling = 1071,
       
        BetterRecover = 1072,

        EnhanceTheOneInFrontOfMe = 1073,
        
        RecoverHPAfterOneBattleSection = 1074,
        
        //自己单列
        EnhanceSelfIfOnlyOneInARow = 1075,
        
        //开始时魔量增加
        MoreMPInitials = 1076,
        
        //对弱敌额外伤害
        DamageUpWhenTargetIsWeaker = 1077,
        
        //对强敌额外伤害
        DamageUpWhenTargetIsStronger = 1078,
               
        //被杀中毒,怨念
        PosionThemAllWhenBeKilled = 1079,
        
        //被动攻击上升
        PassiveAttackUp = 1080,
        
        //被动防御上升
        PassiveDefenceUp = 1081,
        
        //被动速度上升
        PassiveSpeedUp = 1082,
        
        //无效化对方全部被动技能
        DisableHisPassiveSkillsWhenHitHim = 1084,
        
        //通常攻击时吸血
        DrainHPWhenDoNormalAttack = 1085,
       
        //左右HP上升
        EnhanceMaxHPOnLeftAndRight = 1086,
        
        AttackUpWhenAllieDies = 1087,
        
        //最初3回合，全体攻击上升
        AllAllisAttackUpForFirst3Turns = 1088,

        //最初3回合，攻击上升
        AttackUpForFirst3Turns = 1089,

		//贯穿
		Pierce = 1090,
        
        EnhanceMaxHPWhenInFirstRow = 1091,
        
        //士气高扬
        AttackUpWhenEnemiesMoreThanUs = 1092,
        
		//魔法断绝
        ImmuneMagicAttack = 1093,

        //物理断绝
        ImmunePhysicalAttack = 1094,
        
        /// <summary>
        /// HitBackNormalAttack 1095 and HitbackWhenAlliesInTheRowBeHit 1099 are separate from
        /// HitBack 1001, and the casing of Hitback differs between them.
        /// </summary>
        HitBackNormalAttack = 1095,

        ExplodeWhenDies = 1096,
        
        //魔力制御
        MPRecoverUpWhenEnemiesFewer = 1097,
        
        /// <summary>
        /// Value 1098 is unused between 1097 and 1099.
        /// </summary>
        HitbackWhenAlliesInTheRowBeHit = 1099,
        
        //痛击
        DamageMoreWhenTargetHPIsFull = 1100,
        
        DamageLessWhenBeHitIfAllyInFrontOfMe = 1101,
        
        //示威打
        TauntWhenMadeAnAttack = 1103,
        
        //盾护
        DoubleShields = 1104,
        
        //魔法传递，普通攻击同时回自己小量的魔法
        RecoverMPWhenMadeNormalAttack = 1105,
        
        //医陷
        WeakenHealAfterAttack = 1107,
        
        ClearOneDebuffBeforeAction = 1108,
        
        CostLessMpTheSameRowAlly = 1109,
        
        //异常特攻
        DamageMoreOnAbnormals = 1110,
        
        //同列分担
        ShareDamageWithSameRowAlly = 1113,
        
        RecoverMPWhenAllyBeKilled = 1116,

        MagicDamageLessOnSameRowAlly = 1121,
        
        //勇气
        DamageUpByTurnFromSameRowAlly = 1122,
        
        //共鸣
        HumanDefencUpAllAllies = 1125,
        
        MakeTargetDamageLessThisTurnAfterAttackIt = 1132,
        
        //守护盾
        ShieldOneMoreTurnAfterNormalAttack = 1136,
        
        //活力增强
        RecoverAllyHPAfterSkillOnHim = 1137,
        
        //魔力增强
        RecoverAllyMPAfterSkillOnHim = 1138,
        
        //诱导
        AlliesAttackUpWhoMoveAfterSelf = 1140,
        
        //坚强，最大HP上升
        MoreHP = 1143,
        
        //信任心
        GetHPShieldAfterBeSingleAttacked = 1144,
        
        DamageMoreOnWhoMpIsLow = 1146,
        
        //炎上特攻
        DamageMoreOnWhoIsBurning = 1148,
        
        //回复焦急
        HealMoreWhenAllyHPIsLow = 1150,
        
        //MP储存
        CostLessMpWhenHPIsLow = 1153,

        //药效增加
        GetHealedMore = 1155,
        
        //突然打
        DamageMoreOnEnemyNotMovedYet = 1156,
        
        PysicalDamagedLessOnNeibours = 1158,
        
        //人の絆
        RandomAllyAttackUpWhenBeSingleAttacked = 1159,
        
        //睡眠速袭
        DamageMoreOnSleepings = 1160,
        
        //结界
        AllyGetShieldWhenBeHealed = 1161,
        
        AttackUpWhenAbnormalsGone = 1162,
        
        //炎盾
        FireDefence = 1164,
        
        /// <summary>
        /// SpeedUpAll, 1165, is separate from SpeedUpPercent 9, SpeedUpAbs 10, SpeedUpOverlay 107
        /// and SpeedUpWhenBeHit 1007.
        /// </summary>
        SpeedUpAll = 1165,
        
        DamageAllWhenBattleStart = 1166,
        
        DamageMoreOnInteLowThanSelf = 1167, 
        
        //男性特攻
        DamageMoreOnMale = 1168,
        
        //吸魔
        DrainMpWhenAttack = 1169, 
        
        //专攻
        CriticalDamageMoreAndBeDamagedMore = 1170,
               
        //火人援护
        FireAlliesDamageMore = 1171, 
        
        //水人援护
        WaterAlliesDamagedLess = 1172, 
        
        //土人
        EarthAlliesCriticalUp = 1173, 
        
        //风人
        WindAlliesDodgeUp = 1174, 
        
        //蜃気楼
        DamageUpWhenDodge = 1175, 
        
        DamageMoreOnEnemyWhoHpHigh = 1176, 

        DoubleDamageForWaterBoss = 1177,

        ColdTheEnemyWhenBeHit = 1178, 
        
        RaiseFellowsEverySixTurn = 1179,
        
        ImmuneDebuffAndEnhanceAttack = 1180,

        EnhanceWaterAllies = 1181,

        AllDownResistenceWhenDies = 1182,

        DrainDefenceAndAttackUp = 1183,

        // 命运之绳
        LifeLink = 1184,

        AttackUpAndCriticalHitMoreEnemy = 1185,
        
        AttributeUpByTeamTalent = 1186,
        
        //物理伤害减轻
        BePhysicalDamagedLess = 1187,
        
        //减速
        SpeedSlowDownAllEnemies = 1188,
        
        BeMagicalDamagedLess = 1189,
        
        //追击
        OneMoreActionWhenMadeAKill = 1190,
        
        DodgeUpAndMakeDamageWhenDodge = 1191,
        
        NoMissAndMakeExtraDamage = 1192,
        
        HpRecoverMaxAndDeadOneTurnLaterWhenAllyDead = 1193,
        
        //柔拳
        NormalAttackDamageLess = 1194,

        SummonSkeletonWhenAlliesDead = 1196,

        MpRecoverWhenSkeletonAllieDies = 1197, 

        AttackUpWhenExistSkeletonAllies = 1198, 

        AttackUpInBackRow = 1199, 
        
        AttackUpWhenHealthyAndDamageDownWhenUnhealthy = 1200, 
        
        HpRateHighestAllyBeHitWhenAoe = 1201,
        
        //回合开始时随机一名盟友攻击力上升
        RandomAllyAttackUpWhenTurnStart = 1202,
        
        //回合开始时随机一名盟友抗性、防御力上升
        RandomAllyDefenceAndResistanceUpWhenTurnStart = 1203,
        
        //回合开始时随机一名盟友MP回复
        RandomAllyRecoverMpWhenTurnStart = 1204,
        
        SameRowAlliesAttackRecoverHp = 1205,            

		/// <summary>
		/// 1206 is the highest value in the 1001 block; a new member needs a value above it or in
		/// an unused gap.
		/// </summary>
		MoveAgainWhenElementRestrain = 1206,


		/// <summary>
		/// 19000 and 19001 stand far above every other value and are consecutive, Start before End.
		/// </summary>
		AttributeRecoveryEveryTurnStart = 19000,

		AttributeRecoveryEveryTurnEnd = 19001
	}
}
