namespace legend.battle.logic {
	/// <summary>
	/// Character of attribute type.
	/// </summary>
	
	public enum CharAttrType
	{
		MaxHP = 1,
		Strength = 2,
		Intelligent = 3,
		Defence = 4,
		Resistence = 5,
		Speed = 6,
		AccuracyLevel = 7, 	//命中等级
		CriticalRateLevel = 8, 	//会心等级
		DodgeLevel = 9, 		//回避等级
		DefencePenetrate = 10,	//破防
		ResistencePenerate = 11,	//破抗
		/// <summary>
		/// Resistances run Earth, Water, Fire, Wind, Light, Dark. The Boost values 18 to 23 and the
		/// ReduceBuff values 115 to 120 keep that order, unlike the BuffType Resist and Body
		/// members, which put Fire first.
		/// </summary>
		EarthResistence = 12,	//土抗
		WaterResistence = 13,	//水抗
		FireResistence = 14,	//火抗
		WindResistence = 15,	//风抗
		LightResistence = 16,	//光抗
		DarkResistence = 17,	//暗抗
		EarthBoost = 18, 		//土加成
		WaterBoost = 19, 		//水加成
		FireBoost = 20, 		//火加成
		WindBoost = 21, 		//风加成
		LightBoost = 22, 		//光加成
		DarkBoost = 23,		//暗加成
		HealingBoost = 24,		//治疗加成
		HPRecovery = 25,		//HP自动恢复
		InitMP = 26,			//初始MP
		MaxMP = 27,			//最大MP
		AbnormalResistence = 28,	//异常
		BeHealedBoost = 29,	//被治疗效果
		InitShield = 30,		//初始SP
		DrainHP = 31,		//吸血
		KillRecovery = 32,	//击杀回复
		Thorn = 33,		//荆棘
		SRangeDamageReduce = 34,
		MLDamageReduce = 35,
		MPCostReduce = 36,
		CriticalDamageLevel = 37,
		AreaDamageReduce = 38,
		SMLRangeDamageReduce = 39,
		/// <summary>
		/// Values 40 to 100 are unused; from 101 the values rise in steps of one up to 122.
		/// </summary>
		MPRecovery = 101, // CostLessMp的回魔MP
		RecoveryFactor = 102, // 治疗系数
		AccuracyPlus = 103, // 命中率乘数
		DodgePlus = 104, // 回避乘数
		CriticalRatePlus = 105, // 会心率乘数
		CriticalDamagePlus = 106, // 会心伤害乘数
		AttackerPhysicalDamageAdded = 107,//物攻提升(保护后连携用)
		AttackerMagicDamageAdded = 108,//魔攻提升(保护后联系用)
		DefenderPhysicalDamageReduce = 109,//物防提升(蓄力)
		DefenderMagicDamageReduce = 110,//魔防提升(火炎)
		AttackerPhysicalDamageLess=111,
		AttackerMagicDamageLess = 112,
		DefenderPhysicalDamagedMore = 113,
		DefenderMagicDamagedMore = 114,
		EarthReduceBuff = 115,//吸土buff(御魔巡礼)
		WaterReduceBuff = 116,//吸水buff
		FireReduceBuff = 117,//吸火buff
		WindReduceBuff = 118,//吸风buff
		LightReduceBuff = 119,//吸光buff
		DarkReduceBuff = 120,//吸暗buff
		Shield = 121,//盾(神化-女神专用盾)
		StrengthPlus = 122,//力量增减(吸收力量)
		/// <summary>
		/// Other names the buffs use for the values above (B89-B96 name the 107-114 rates, the
		/// B50-B55 resist buffs the element resistances, B97 the drain), then five values of
		/// their own from 123.
		/// </summary>
		Attack = Strength,
		Simper = Intelligent,
		StrenghtFix = Strength,
		PhysicalAttack = Strength,
		PhysicalDefence = Defence,
		HitLevel = AccuracyLevel,
		Physical = AccuracyPlus,
		Criticals = CriticalRateLevel,
		Dodge = DodgeLevel,
		DodgeRatePlus = DodgePlus,
		DeadBite = DrainHP,
		DebuffResistancePlus = AbnormalResistence,
		SkillEfficient = RecoveryFactor,
		AttributePercentageGroundAdj = EarthResistence,
		AttributePercentageWaterAdj = WaterResistence,
		AttributePercentageFireAdj = FireResistence,
		AttributePercentageWindAdj = WindResistence,
		AttributePercentageLightAdj = LightResistence,
		AttributePercentageDarkAdj = DarkResistence,
		AttackerIgnoreRate = AttackerPhysicalDamageAdded,
		AttackerMagicIgnoreRate = AttackerMagicDamageAdded,
		DefenderPhysicalIgnoreRate = DefenderPhysicalDamageReduce,
		DefenderMagicIgnoreRate = DefenderMagicDamageReduce,
		AttackerPhysicalLessRate = AttackerPhysicalDamageLess,
		AttackerMagicLessRate = AttackerMagicDamageLess,
		DefenderPhysicalMoreRate = DefenderPhysicalDamagedMore,
		DefenderMagicMoreRate = DefenderMagicDamagedMore,
		PowerAddLevel = 123,
		DefVarianceLevel = 124,
		SpellByPercentageWhenDying = 125,
		FrontDefence = 126,
		BackDefence = 127,
	}
}
