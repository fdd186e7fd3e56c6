//buff标记的解释
namespace legend.battle.logic
{
    /// <summary>
    /// Marker on a battlefield position, holding a value, layer count and the buff it came from.
    /// </summary>
    public class BuffSignData
    {
        //所在的位置
        public int posID;

        //占位数据
        public int data;

        //原来是那个Buff带过来的。。。。
        public Buff sourceBuff;

        //buff层数
        public int limit;
    }
}
