namespace legend.battle.logic {
	
	/// <summary>
	/// BuffGenerator Type.
	/// </summary>
	
	public enum BuffGeneratorType
	{
		/// <summary>
		/// 被动技能产生的BuffGenerator
		/// </summary>
		PassiveSkillGenerate = 0,
		
		/// <summary>
		///	武器技能产生的BuffGenerator
		/// </summary>
		WeaponSkill = 1,
		
		/// <summary>
		///	其他
		/// </summary>
		Other = 2,
	}
}
