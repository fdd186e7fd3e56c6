namespace legend.battle.logic {

	/// <summary>
	/// Ai类型.
	/// </summary>
	public enum AITag
	{
		/// <summary>
		///	没有
		/// </summary>
		NothingToDo = 0,
		
		/// <summary>
		///	攻击[造成伤害]
		/// </summary>
		Damage = 1,
		
		/// <summary>
		///	治疗[治疗量计算正确，负面没有任何处理]
		/// </summary>
		Heal = 2,
		
		/// <summary>
		/// 恢复/保护buff[只包含恢复类buff和保护类buff，不包含复活buff，]
		/// </summary>
		AttributeBuff = 3,
		
		/// <summary>
		///	吸取Mp
		/// </summary>
		DrainMp = 4,
		
		/// <summary>
		///	恢复Mp
		/// </summary>
		RecoverMp = 5,
		
		/// <summary>
		/// 其他,需要判断是否有debuff
		/// </summary>
		Other = 50,	

		/// <summary>
		///	优先级待定，需要动态计算
		/// </summary>
		ToBeDecided = 999,
	}
}
