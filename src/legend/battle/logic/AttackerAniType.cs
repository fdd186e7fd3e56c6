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
	}
}
