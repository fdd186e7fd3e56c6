/*
 * Plain data holders: an integer pair for attribute signature values, and an id, type, name and
 * value record for showing buff effects.
 */
namespace legend.battle.logic
{
    /**
     * 临时属性签名数据该类用于数值属性变化所用，几种值为当前值*1000。
     */

    public class TempAttributeStruct
    {
        public int dataBase;
        public int data;
    }

    /**
     * 用于Buff数值显示的类
     */
    public class BuffEffectValue
    {
        public int id;
        public int buffType;
        public string buffName;
        public int data;
    }
}
