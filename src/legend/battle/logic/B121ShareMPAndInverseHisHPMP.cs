/*
 * Instant buff that, on creation, moves all of the creator's MP to the receiver and then swaps the
 * receiver's HP and MP fill ratios.
 */
namespace legend.battle.logic
{
    public class B121ShareMPAndInverseHisHPMP : Buff
    {
        public B121ShareMPAndInverseHisHPMP()
            : base()
        {
        }

        //创建时从数据库获得BuffTrigger类型
        //在Buff对应逻辑类中设定各自变量值
        public override void SetTriggerType()
        {
            this.triggerType = BuffTriggerType.Instant;
            this.buffTip = "法增换血";
        }

        public override void DoWhenCreated(CharacterResult cr, ActionResult ar, Turn turn)
        {
            //1.logic1 吸自己的SP给敌人
            int abortMP = this.buffCreator.cAttribute.MP;
            // abortMP was read before this call empties the creator's MP, so the receiver gains
            // exactly what the creator had.
            this.buffCreator.ConsumeMP(this.buffCreator.cAttribute.MP);
            this.buffReceiver.RecoverMP(abortMP);

            //2.logic2 HP:SP 互换
            fix64 h = (fix64)this.buffReceiver.cAttribute.HP / (fix64)this.buffReceiver.cAttribute.value[CharAttrType.MaxHP];
            fix64 m = (fix64)this.buffReceiver.cAttribute.MP / (fix64)this.buffReceiver.cAttribute.value[CharAttrType.MaxMP];
            // The ratios are taken after the MP transfer. Example: HP 300 of 1000 and MP 80 of 100
            // give h 0.3 and m 0.8, so HP becomes 800 and MP becomes 30.
            this.buffReceiver.cAttribute.HP = (int)(long)((fix64)this.buffReceiver.cAttribute.value[CharAttrType.MaxHP] * m);
            this.buffReceiver.cAttribute.MP = (int)(long)((fix64)this.buffReceiver.cAttribute.value[CharAttrType.MaxMP] * h);

            DoBuffResult tmpDoBuffResult = CreateDoBuffResult(this.buffReceiver, this.buffReceiver, 0, cr, true);
            ar.buffResultAfterAction.Add(tmpDoBuffResult);
        }
    }
}
