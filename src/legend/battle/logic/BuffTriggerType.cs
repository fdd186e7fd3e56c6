namespace legend.battle.logic {
	
	/// <summary>
	/// buff触发类型
	/// </summary>
	public enum BuffTriggerType
	{
		/// <summary>
		/// 立即生效
		/// </summary>
		Instant = 0,
		
		/// <summary>
		/// 永久生效
		/// </summary>
		NoTrigger = 1,
		
		/// <summary>
		/// 每回合生效
		/// </summary>
		EveryTurn = 2,

		/// <summary>
		///	每回合开始前生效
		/// </summary>
		EveryTurnBeforeAction = 3,
		
		/// <summary>
		///	每回合命令输入前生效
		/// </summary>
		EveryTurnChangeOrder = 4,
		
		/// <summary>
		/// 每回合结束时生效
		/// </summary>
		EveryTurnAfterAction = 5,
		
		/// <summary>
		/// 每3回合生效
		/// </summary>
		Every3Turns = 6,
		
		/// <summary>
		/// 被击时生效
		/// </summary>
		WhenBeHit = 7,
		
		/// <summary>
		///	击杀敌人时生效
		/// </summary>
		WhenKillSomeOne = 8,
		
		/// <summary>
		///	被近战攻击时触发
		/// </summary>
		WhenBeHitByMeleeAttacker = 9,
		
		/// <summary>
		///	行动开始时触发
		/// </summary>
		WhenDoAction = 10,
		
		/// <summary>
		///	盟友HP低于25%时触发
		/// </summary>
		WhenAlliesBeHitAndWillDie = 11,
		
		/// <summary>
		///	自己HP低于25%时触发
		/// </summary>		
		WhenHPBelow25 = 12,
		
		/// <summary>
		/// 攻击敌人时触发
		/// </summary>
		WhenHitSomeOne = 13,
		
		/// <summary>
		///	行动开始时触发
		/// </summary>
		WhenDoActionFirst = 14,
		
		/// <summary>
		///	行动结束时触发
		/// </summary>
		WhenDoActionLast = 15,

		/// <summary>
		/// Values run from 0 to 22 without gaps, so the next new trigger would take 23. Instant is
		/// 0, so a zero-initialized BuffTriggerType field reads as Instant, not as the permanent
		/// NoTrigger at 1. WhenHitSomeOne is 13; this member at 16 is a separate value.
		/// </summary>
		WhenHitSomeOneAndSpeed150Faster = 16,

		/// <summary>
		///	被击并且杀死自身时触发
		/// </summary>
		WhenBeHitAndWillDie = 17,

		/// <summary>
		///	所有盟友同时攻击时触发
		/// </summary>
		WhenAttackTogetherWithAllies = 18,

		/// <summary>
		///	盟友全灭时触发
		/// </summary>
		WhenAlliesBeKilled = 19,
		
		/// <summary>
		///	被远程攻击时触发
		/// </summary>
		WhenBeHitByRangeAttacker = 20,
		
		/// <summary>
		///	被火属性攻击时触发
		/// </summary>
		WhenBeHitByFireAttacker = 21,
		
		/// <summary>
		///	被杀死时触发
		/// </summary>
		WhenBeKilled = 22,

		Direct = Instant
	}
}
