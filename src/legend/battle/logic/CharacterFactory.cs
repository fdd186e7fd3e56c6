/*
 * Gives out one lazily created CharacterFactory and builds bare Character objects. One overload
 * sets only the side type, for simulated characters. The other also stores the network PCharacter
 * record. No attributes or skills are built here. That work happens elsewhere from the stored
 * pCharacter.
 */
namespace legend.battle.logic
{
    public class CharacterFactory
    {
        protected static CharacterFactory instance;

        public CharacterFactory()
        {
        }

        public static CharacterFactory GetInstance()
        {
            // The instance is created on the first call and reused after that; the public
            // constructor still allows separate instances.
            if (instance == null)
            {
                instance = new CharacterFactory();
            }
            return instance;
        }

        /// <summary>
        /// 角色生成方式1
        /// 该角色用于生成模拟角色，没有角色数据(PCharacter)。
        /// </summary>
        /// <param name="charType"></param>
        /// <returns></returns>
        public Character CreateCharacter(CharacterType charType)
        {
            Character character = new Character();
            character.cType = charType;

            return character;
        }

        /// <summary>
        /// 角色生成方式2
        /// enemy为配置型(PlayerCharacter)，friend为存储型(EnemyCharacter)
        /// 将PlayerCharacter和EnemyCharacter合并了。
        /// </summary>
        /// <param name="charType"></param>
        /// <param name="pCharacter"></param>
        /// <returns></returns>
        public Character CreateCharacter(CharacterType charType, com.tellaren.legend.net.protocol.PCharacter pCharacter)
        {
            // The pCharacter reference is stored as given, and null is not checked here.
            Character character = new Character();
            character.cType = charType;
            character.pCharacter = pCharacter;

            return character;
        }
    }
}
