/*
 * Instant buff that, on creation, picks one of three effects from a battle-manager random roll:
 * restore MP by buffRangeValue, grant the receiver an extra move, or heal by a percentage of
 * MaxHP.
 */
namespace legend.battle.logic
{
    public class B122RandomBuff : Buff
    {
        public B122RandomBuff()
            : base()
        {
        }

        //创建时从数据库获得BuffTrigger类型
        //在Buff对应逻辑类中设定各自变量值
        public override void SetTriggerType()
        {
            this.triggerType = BuffTriggerType.Instant;
            this.buffTip = "随机Buff";
        }

        public override void DoWhenCreated(CharacterResult cr, ActionResult ar, Turn turn)
        {
            //随机生成一个数[0,300)
            int randomInt = this.battleManager.GetRandomG().nextInt(0, 300);

            // The two thresholds split the roll into bands: below 100, 100 up to 199, and 200
            // upward.
            if (randomInt < 100)
            {
                //0至100，恢复自身MP
                this.buffReceiver.RecoverMP(this.buffRangeValue);
                this.CreateAndSendSimpleDoBuffResult(ar, turn, cr);
                // This band reports the flat buffRangeValue as the gain, not a value returned by
                // RecoverMP.
                DoBuffResult tmpDoBuffResult = CreateDoBuffResult(this.buffReceiver, this.buffReceiver, this.buffRangeValue, cr, true);
                tmpDoBuffResult.buff.buffTipApp = "+" + this.buffRangeValue;
                ar.buffResultAfterHitList.Add(tmpDoBuffResult);
            }
            else if (randomInt < 200)
            {
                //100至200，额外行动一次
                this.battleManager.SetExtraNextMove(this.buffReceiver.PosID);
                this.CreateAndSendSimpleDoBuffResult(ar, turn, cr);
            }
            else
            {
                //200至300，自己回血
                int healValue = 0; int heal = 0;
                healValue = MathHelper.Percentage(this.buffReceiver.cAttribute.value[CharAttrType.MaxHP], this.buffPercentValue);
                // Heal's return value, not the requested healValue, is what the result below
                // displays.
                heal = buffCreator.Heal(buffReceiver, healValue, ar, cr, turn);
                this.CreateAndSendSimpleDoBuffResult(ar, turn, cr);
                DoBuffResult tmpDoBuffResult = CreateDoBuffResult(this.buffCreator, this.buffReceiver, heal, cr, true);
                tmpDoBuffResult.buff.buffTipApp = "-" + heal;
                ar.buffResultAfterHitList.Add(tmpDoBuffResult);
            }
        }
    }
}
