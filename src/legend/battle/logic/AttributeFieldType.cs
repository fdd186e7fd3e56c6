namespace legend.battle.logic {
	
	/// <summary>
	/// Attribute Field type.
	/// </summary>
	public enum AttributeFieldType{
		
		/// <summary>
		///	物理攻击
		/// </summary>
		PhysicalAttack,
		
		/// <summary>
		/// 物理防御
		/// </summary>
		PhysicalDefence,
		
		/// <summary>
		/// 魔法攻击
		/// </summary>
		MagicAttack,
		
		/// <summary>
		/// 魔法防御
		/// </summary>
		MagicDefence,
		
		/// <summary>
		///	速度
		/// </summary>
		Speed,
		
		/// <summary>
		///	待定类型
		/// </summary>
		ToBeDecided,

		Attack = PhysicalAttack,
	}
}
