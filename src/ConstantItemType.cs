using UnityEngine;

public enum ConstantItemType
{
	/// <summary>
	/// Codes skip 5–9 and 19, so looping from 1 to 20 hits unnamed values.
	/// </summary>
	Helmet = 1,
	// 头盔     
	Weapon = 2,
	// 武器        
	Armor = 3,
	// 防具         
	Accessory = 4,
	// 饰品       
	Treasure = 10,
	// 宝物 
	Resource = 11,
	//资源
	Scroll = 12,
	//卷轴
	Transfer_Material = 13,
	//转职材料
	Equipment_Upgrade_Material = 14,
	//装备强化材料
	Character_Ability_Material = 15,
	//角色提升材料
	AwakenStone = 16,
	//觉醒石
	Skill_Material = 17,
	//角色技能与绝技强化材料
	Character_Pieces = 18,
	//角色碎片
	GachaTicket = 20,
	//召唤卷
}
