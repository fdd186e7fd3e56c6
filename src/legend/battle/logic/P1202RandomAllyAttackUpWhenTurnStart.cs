/*
 * Every-turn passive that, before each turn, picks a random ally of the creator. It attaches
 * generated buffs 1 and 2 to that ally, each created by this passive's receiver and timed
 * AfterAction.
 */
namespace legend.battle.logic
{
    /// <summary>
    /// Passive:　己方每回合開始時，1人攻擊力提升XX%（持續一回合）
    /// </summary>
    public class P1202RandomAllyAttackUpWhenTurnStart : Buff
    {
        public P1202RandomAllyAttackUpWhenTurnStart()
        {
        }

        public override void SetTriggerType()
        {
            triggerType = BuffTriggerType.EveryTurn;
        }

        public override void DoBeforeTurn(CharacterResult cr, ActionResult ar, Turn turn)
        {
            // The pick is checked for null before each add, and both buffs go to this same ally.
            Character target = buffCreator.GetAllyCharacterRandom();

            //掛載技能攻击力buff
            Buff skd = CreatePassiveGeneratedBuff(1);
            // The generated buff's creator is buffReceiver, while the random ally came from
            // buffCreator's side.
            skd.buffCreator = buffReceiver;
            skd.buffReceiver = target;
            if (skd.buffReceiver != null)
            {
                BuffFactory.GetInstance()
                    .AddBuffTo(skd.buffCreator, skd.buffReceiver, skd, cr, ar, turn, BuffTimeType.AfterAction);
            }

            //掛載物理攻击力buff
            skd = CreatePassiveGeneratedBuff(2);
            skd.buffCreator = buffReceiver;
            skd.buffReceiver = target;
            if (skd.buffReceiver != null)
            {
                BuffFactory.GetInstance()
                    .AddBuffTo(skd.buffCreator, skd.buffReceiver, skd, cr, ar, turn, BuffTimeType.AfterAction);
            }
        }
    }
}
