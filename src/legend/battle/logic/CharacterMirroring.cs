using System.Collections.Generic;

namespace legend.battle.logic
{
    /**
     * 角色镜像
     * <p>战备系统和战斗系统的角色中间类</p>
     */

    public class CharacterMirroring
    {   
        //角色的阵营归属
        public CharacterType cType;

        //角色的五行属性
        public CharacterElement origElementType;

        //角色技能镜像列表
        public List<Skill> skillList = new List<Skill>();
    }
}
