/*
 * Passive that fires when an ally is killed whose character-table group differs from y. It raises
 * a new character of type buffRangeValue in the dead ally's slot, sets that character's base MaxHP
 * and HP to 1, and queues a result at the start of the turn that names the new character as
 * receiver.
 */
namespace legend.battle.logic
{
    /// <summary>
    /// 非骷髏伙伴阵亡时，在其位置召喚 1 個骷髏
    /// </summary>
    public class P1196SummonSkeletonWhenAlliesDead : Buff
    {
        public P1196SummonSkeletonWhenAlliesDead()
        {
        }

        public override void SetTriggerType()
        {
            triggerType = BuffTriggerType.NoTrigger;
        }

        public override void DoWhenAlliesBeKilled(CharacterResult cr, ActionResult ar, Turn turn)
        {

            if (CharacterReader.GetInstance().GetTable((int)whoIsAttacked.cType).group != y)
            {
                // Here buffRangeValue is the character type to raise, not a percent.
                Character chara = battleManager.RaiseNewCharacter(buffRangeValue, whoIsAttacked.PosID);
                chara.cAttribute.baseValue[CharAttrType.MaxHP] = 1;
                chara.cAttribute.HP = chara.cAttribute.baseValue[CharAttrType.MaxHP];
                //创建复活Buff
                DoBuffResult dbr = CreateDoBuffResult(buffCreator, buffReceiver, 0, cr, true);
                dbr.buff.buffReceiver = chara;
                dbr.buff.buffReceiver.PosID = whoIsAttacked.PosID;
                turn.AddBuffResultAtStart(dbr);
            }
        }

    }
}
