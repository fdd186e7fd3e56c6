using static g.txt.TXTFactory;
using legend.battle.logic;
using com.tellaren.legend.net.protocol;

/// <summary>
/// 关卡功能查询工具类.
/// 
/// 从数值表,配置数据各种信息中, 结合玩家状态. 包装成查询功能提供服务
/// </summary>
public class LevelQueryUtil
{
	/// <summary>
	/// 是否是"新关卡". 即前置关卡通过了, 但自己还没有通过
	/// </summary>
	public static bool IsNewLevel(int level)
	{
		TXTlevel levelData = LevelReader.GetInstance().GetTable(level);
		
		// Index 3 of isLevelPass is the pass flag; a missing level is never new.
		return (levelData != null
			&& GameData.GetInstance().isLevelPass(levelData.pre_id)[3]
			&& !GameData.GetInstance().isLevelPass(level)[3]);
	}
}
