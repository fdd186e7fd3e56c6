namespace legend.battle.logic {

	/// <summary>
	/// 攻击动作.
	/// </summary>
	public enum AttackerAniType
	{
		/// <summary>
		///	跑去砍
		/// </summary>
		RunAndMelee = 1,

		/// <summary>
		///	站立轻砍
		/// </summary>
		StandBy = 2,

		/// <summary>
		///	远程物理
		/// </summary>
		RangeShoot = 3,
		
		/// <summary>
		///	曲线发射远程
		/// </summary>
		CurveShoot = 4,
		
		/// <summary>
		///	远程魔法
		/// </summary>
		RangeSummonAttack = 5,
		
		/// <summary>
		///	中距离魔法
		/// </summary>
		RushSummonAttack = 6,
		
		/// <summary>
		///	冲锋
		/// </summary>
		ChargeAttack = 7, 

		/// <summary>
		///	冲锋(充能动作)
		/// </summary>
		ChargeAttackToMiddle = 8, 
		
		/// <summary>
		///	冲锋返回
		/// </summary>
		ChargeAttackToMiddleBack = 9,

		/// <summary>
		///	从一个瓦片到另外一个运动
		/// </summary>
		ChargeAttackBlink = 10,
				
		/// <summary>
		///	远程魔法
		/// </summary>
		RangeShootCross = 11,
		
		/// <summary>
		///	中距离魔法
		/// </summary>
		MidRangeAtk = 12,
		
		/// <summary>
		///	魔法
		/// </summary>
		SpecialAtk = 13,
		
		/// <summary>
		///	三连打
		/// </summary>
		ThreeAtk = 14,
		
		/// <summary>
		///	中距离曲线发射
		/// </summary>
		SceneMidCurveShoot = 15,
		
		/// <summary>
		///	两段动作
		/// </summary>
		TwoParagraphAttack = 16,

		/// <summary>
		///	瞬间移动（塔妃，邪骨）
		/// </summary>
		Attack18 = 18,

  
		/// <summary>
		///	呆立
		/// </summary>
		None = 99,

		/// <summary>
		/// Other names of the move ids, as Skill's range checks use them (the comments above: 1
		/// runs to chop, 3 ranged physical, 4 curved ranged, 5 and 11 ranged magic, 7 charge).
		/// </summary>
		Chop = RunAndMelee,
		Ranged_Attack = RangeShoot,
		Wind_Force = CurveShoot,
		Cast_Magic = RangeSummonAttack,
		Run_Attack = RangeShootCross,
		Charge_Attack = ChargeAttack,
		Shuriken_Throw = ChargeAttackBlink,
		Effect_2_Draws_Enemy = TwoParagraphAttack,
		Effect_2_Pull_Enemy = Attack18,
	}
}
