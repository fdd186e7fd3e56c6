/*
 * Provides one shared instance that receives loaded text rows but stores none of them, because
 * TxtComplete ignores its input.
 */
namespace legend.battle.logic
{
    using System.Collections.Generic;
    using g.txt;

    public class EnchantReader : GTXTStorage
    {
        public EnchantReader()
        {
            
        }

        protected static EnchantReader instance = new EnchantReader();
        public static EnchantReader GetInstance()
        {
            return instance;
        }

        public override void TxtComplete(List<GTXT> dataList)
        {
        }
    }
}
