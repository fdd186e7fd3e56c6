/*
 * Passive that, on creation, marks with sign data each living character whose PosID falls in the
 * creator's group of three, excluding the creator. When a marked character attacks, it heals that
 * attacker by buffRangeValue percent of the attack's damage, as long as the creator is alive.
 * Marks are placed only at creation, so the group is taken as it stood then.
 */
using System.Collections.Generic;

namespace legend.battle.logic
{
    /// <summary>
    /// Passive: 同一排的其他角色（不含自己）攻擊時，會回復該攻擊角色的Hp，回復量為該攻擊傷害的buffRangeValue%
    /// </summary>
    public class P1205SameRowAlliesAttackRecoverHp : Buff
    {
        public P1205SameRowAlliesAttackRecoverHp()
        {
        }

        public override void SetTriggerType()
        {
            triggerType = BuffTriggerType.NoTrigger;
        }

        public override void DoWhenCreated(CharacterResult cr, ActionResult ar, Turn turn)
        {
            base.DoWhenCreated(cr, ar, turn);

            List<Character> chList = battleManager.GetCharacterList();
            foreach (var ch in chList)
            {
                // PosID / 3 groups slots in threes: a creator at 4 marks living characters at 3
                // and 5.
                if (!ch.IsDead && ch.PosID / 3 == buffCreator.PosID / 3 && ch.PosID != buffCreator.PosID)
                {
                    CreateBuffSignDataOn(ch);
                }
            }
        }

        public override void DoBuffSignDataDamageAttributeBuffAsAttacker(CharacterAttribute attackerAttr,
            CharacterAttribute defenderAttr, ActionResult ar, BuffSignData data, CharacterResult cr)
        {
            if (!buffCreator.IsDead)
            {
                Character chara = battleManager.GetCharacter(attackerAttr.posID);
                // Example: damage 250 with buffRangeValue 20 heals 50, and the cast drops
                // fractions. The attacker heals itself, and the current turn comes from the battle
                // manager because this hook gets no Turn.
                int realHp = chara.Heal(chara, (int)(attackerAttr.aaData.damage * buffRangeValue / 100f), ar, cr,
                battleManager.GPlayer.GetCurrentTurn());
                DoBuffResult dbr = CreateDoBuffResult(buffCreator, chara, 0, cr, true);
                dbr.buff.buffTipApp = "+" + realHp;
                ar.buffResultAfterHitList.Add(dbr);
                if (doAR != ar)
                {
                    doAR = ar;
                    CreateAndSendSimpleDoBuffResult(ar, battleManager.GPlayer.GetCurrentTurn(), cr);
                }
            }
        }
    }
}
