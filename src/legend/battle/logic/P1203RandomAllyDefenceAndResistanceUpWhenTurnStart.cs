/*
 * Every-turn passive that, before each turn, draws one random ally of the creator. It gives that
 * ally generated buffs 1 and 2, each created by this passive's receiver with AfterAction timing.
 */
namespace legend.battle.logic
{
    /// <summary>
    /// Passive:　己方每回合開始時，1人抗魔和防御提升XX% （持續一回合）
    /// </summary>
    public class P1203RandomAllyDefenceAndResistanceUpWhenTurnStart : Buff
    {
        public P1203RandomAllyDefenceAndResistanceUpWhenTurnStart()
        {
        }

        public override void SetTriggerType()
        {
            triggerType = BuffTriggerType.EveryTurn;
        }

        public override void DoBeforeTurn(CharacterResult cr, ActionResult ar, Turn turn)
        {
            // One draw serves both buffs, so whenever the ally is not null, both land on the same
            // character.
            Character target = buffCreator.GetAllyCharacterRandom();

            //掛載魔法防御buff
            Buff skd = CreatePassiveGeneratedBuff(1);
            // Creator and receiver are set before the null check, which only guards the AddBuffTo
            // call.
            skd.buffCreator = buffReceiver;
            skd.buffReceiver = target;
            if (skd.buffReceiver != null)
            {
                BuffFactory.GetInstance()
                    .AddBuffTo(skd.buffCreator, skd.buffReceiver, skd, cr, ar, turn, BuffTimeType.AfterAction);
            }

            //掛載物理防御buff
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
