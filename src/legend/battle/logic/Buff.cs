using System;
using System.Collections.Generic;
using static g.txt.TXTFactory;
using g.utils;
using UnityEngine;

namespace legend.battle.logic
{
    /**
     * 角色的BUFF的基类
     */
    public class Buff
    {
        public int buffSequenceID = 0;

        public int buffID = 0; // 表中Buff的Id

        public BuffType buffType;

        public int buffRangeValue;
        public int buffPercentValue;
        public int x_value;
        /// <summary>
        /// Names the passives give the per_value and x_value columns: a step or stack cap
        /// (per_value) and an upper limit (x_value).
        /// </summary>
        public int stepBuffPercentValue { get { return buffPercentValue; } }
        public int buffBuffNameValue { get { return buffPercentValue; } }
        public int SpeedUpLimit { get { return buffPercentValue; } }
        public int maxBuffPercentValue { get { return x_value; } }
        public int buffLimitValue { get { return x_value; } }
        public int effectType = 0;//效果类型：1——负面，2——异常，其他数值——整体正面
        public int buffEffect = 0; //使用效果 （0好 1差 2异常）剑圣的兴奋状态判断用
        public int y = 0;
        public int z;
        public int rate = 0;
        public int turns = 0;
        public int skillID;

        public bool inEffect = true;  //战斗开始的时候被动、特性的Buff就加上去了 现在是还没生效的
        public Character skillTarget; 

        public bool isAttributeBuff = false; // 是否属性Buff。

        public AttributeFieldType attributeFieldType = AttributeFieldType.ToBeDecided;
                
        public int duration; // BUFF持续时间，单位是回合。
        public int maxDuration;
        public int startTurn = 0; // 初次上buff的时候为0 直接添加的/10（如战后添加 死后转生添加）恢复ap则加时间flag 不加 独立buff是下回合加入的 flag加载robot之后非flag
        public bool isPermernent = false; // 是否属于永久Buff，如果不是永久Buff，则会立刻生效一次。
        public bool selfBuffJustAdded = false;

        public BuffGeneratorType buffGeneratorType = BuffGeneratorType.Other;

        public BuffTriggerType triggerType;
        public BuffTarget buffTarget = BuffTarget.SelectedTarget;
        public int triggerPossibility = 0;
        public BuffCondition buffCondition = BuffCondition.None;

        public string buffTip = "无";
        public string buffTipApp = string.Empty;
        public string buffTipRemove = string.Empty;
        public string buffTipGen = "{0}";

        public AttributeType buffAttackAttributeType = AttributeType.Buff;

        public Character buffCreator;  //上buff的人
        public Character buffReceiver; //被攻击者
 
        public Character whoIsAttacking;
        public Character whoIsAttacked;
        public Character buffThirdTarget;

        /// <summary>
        /// 客户端显示伤害用
        /// </summary>
        public int resultValue;
        /// <summary>
        /// 出Buff时，施放者的血量
        /// </summary>
        public int creatorMaxHP = 0;
        /// <summary>
        /// 出Buff时，施放者的血量
        /// </summary>
        public int creatorHP = 0;
        /// <summary>
        /// 出Buff时，承受者的血量
        /// </summary>
        public int receiverMaxHP = 0;
        /// <summary>
        /// 出Buff时，承受者的血量
        /// </summary>
        public int receiverHP = 0;
        /// <summary>
        /// 当Buff是从自己这传给对方的，则对方的血量记在这。（例如：荆棘荆冠）
        /// </summary>
        public int thirdTargetHP = 0;

        public int creatorShieldPoint;
        public int receiverShieldPoint;
        public int creatorMaxShieldPoint;
        public int receiverMaxShieldPoint;
        /// <summary>
        /// 出Buff时，施放者的MP
        /// </summary>
        public int creatorMP = 0;
        public int receiverMP = 0;
        public int thirdTargetMP = 0;

        public bool alreadyTriggered = false;//是否被触发过。
        public bool presentHitWhenTurnStart=false;
        public bool presentRecoveryWhenTurnStart = false;
        public bool presentRecoveryWhenTurnEnd = false;
        public bool presentAddBuffWhenTurnStart = false;
        public bool presentRebornWhenTurnStart = false;

        public bool isInDebuffAttackDefenceUpBuff = false;
        public bool isReflected = false;

        public BuffTimeType presentTimeType = BuffTimeType.AfterAction; //此Buff什么时候解释执行技能表现用
        public BattleManager battleManager;

        public int beatenTimes;
        public int beatenDamages;

        /// <summary>
        /// 复合BUFF用的记录之前的执行结果
        /// </summary>
        protected ActionResult doAR;

        public List<int> receiverEffectIdList = new List<int>();

        public bool isBattleEndsRemove;

        public Buff()
        {
        }

        public virtual void CopyBuffDataFrom(Buff buff)
        {
            this.buffSequenceID = buff.buffSequenceID;
            this.buffID = buff.buffID;
            this.skillID = buff.skillID;
            this.buffCreator = buff.buffCreator;
            this.duration = buff.duration;
            this.maxDuration = buff.maxDuration;
            this.buffTip = buff.buffTip;
            this.triggerPossibility = buff.triggerPossibility;
            this.triggerType = buff.triggerType;
            this.buffRangeValue = buff.buffRangeValue;
            this.buffPercentValue = buff.buffPercentValue;
            this.x_value = buff.x_value;
            this.buffTarget = buff.buffTarget;
            this.buffType = buff.buffType;
            this.isPermernent = buff.isPermernent;
            this.buffCondition = buff.buffCondition;
            this.startTurn = buff.startTurn;
            this.buffReceiver = buff.buffReceiver;
            this.buffThirdTarget = buff.buffThirdTarget;
            this.creatorHP = buff.creatorHP;
            this.receiverHP = buff.receiverHP;
            this.creatorMP = buff.creatorMP;
            this.receiverMP = buff.receiverMP;
            this.creatorMaxHP = buff.creatorMaxHP;
            this.receiverMaxHP = buff.receiverMaxHP;
            this.resultValue = buff.resultValue;
            this.isAttributeBuff = buff.isAttributeBuff;
            this.selfBuffJustAdded = buff.selfBuffJustAdded;
            this.alreadyTriggered = buff.alreadyTriggered;
            this.presentHitWhenTurnStart = buff.presentHitWhenTurnStart;
            this.presentRecoveryWhenTurnStart = buff.presentRecoveryWhenTurnStart;
            this.presentRecoveryWhenTurnEnd = buff.presentRecoveryWhenTurnEnd;
            this.presentAddBuffWhenTurnStart = buff.presentAddBuffWhenTurnStart;
            this.presentRebornWhenTurnStart = buff.presentRebornWhenTurnStart;

            this.receiverShieldPoint = buff.receiverShieldPoint;
            this.receiverMaxShieldPoint = buff.receiverMaxShieldPoint;
            this.creatorShieldPoint = buff.creatorShieldPoint;
            this.creatorMaxShieldPoint = buff.creatorMaxShieldPoint;

            this.isReflected = buff.isReflected;

            this.y = buff.y;
            this.z = buff.z;
            this.rate = buff.rate;
            this.turns = buff.turns;
            this.effectType = buff.effectType;
            this.buffEffect = buff.buffEffect;
            this.buffTip = buff.buffTip;
            this.buffTipApp = buff.buffTipApp;
            this.buffTipRemove = buff.buffTipRemove;
            this.buffTipGen = buff.buffTipGen;
            this.inEffect = buff.inEffect;
            this.presentTimeType = buff.presentTimeType;
            this.buffGeneratorType = buff.buffGeneratorType;
            this.beatenTimes = buff.beatenTimes;
            this.beatenDamages = buff.beatenDamages;
            this.skillTarget = buff.skillTarget;
        }

        public void LoadPassiveSkillData()
        {
        }

        public int GetBuffTableCompareValue()
        {
            TXTbuff_type buff_type = BuffTypeReader.GetInstance().GetTable(((int)buffType));
            if (buff_type == null)
                return 0;
         
            if (buff_type.compare == 1)
                return buffRangeValue;
            else if (buff_type.compare == 2)
                return buffPercentValue;

            return 0;
        } 

        public bool IsBuffTypeOverlay()
        {
            TXTbuff_type buff_type = BuffTypeReader.GetInstance().GetTable(((int)buffType));
            if (buff_type == null)
                return false;
         
            return buff_type.overlay == 1;
        } 


        public static bool IsNoActionBuff(BuffType bType)
        {
          if(BuffType.Chaos == bType || BuffType.Taunt == bType 
                || BuffType.Stone == bType || BuffType.Dizzy == bType 
                || BuffType.Sleep == bType || BuffType.SleepNightmare == bType)
             return true;
          else
            return false;
        }
        public static bool IsNoActionBuffButIsNotChaosNotTaunt(BuffType bType)
        {
             if(BuffType.Stone == bType  || BuffType.Dizzy == bType 
                || BuffType.Sleep == bType || BuffType.SleepNightmare == bType)
                return true;
            else
               return false;
        }


        public virtual void SetTriggerType()
        {
        }

        public virtual void DoAttribute()
        {
        }

        /// <summary>
        /// 这个方法用于判断生成的Buff是否符合被添加规则，例如低概率被攻击时增加血量的Buff，就必须判断几率是否足够，再添加（服务器端）.
        /// </summary>
        /// <param name="rndG"></param>
        /// <returns></returns>
        public bool MeetsBuffCreateCondition(GRandom rndG, Character attacker, Character receiver, int attribute, CharacterResult cr)
        {
            bool result = false;

            if (buffCondition == BuffCondition.None || (int)buffCondition == 0) //无条件
            {
                result = true;
            }else if( buffCondition == BuffCondition.Critical) //暴击
            {
                if(cr.isCriticalHit == true)
                    result = true;
            }else if( buffCondition == BuffCondition.Hit) //被击中
            {
                Debug.Log ("attacker:" + attacker.PosID);
                if(cr.miss == false)
                    result = true;
            }else if(buffCondition == BuffCondition.TargetDead)//目标死亡
            {
                if(receiver.IsDead == true)
                    result = true;
            }else if(buffCondition == BuffCondition.HitMiss)//Hit or Miss
            {
                if(cr.miss == true)
                    result = true;
            }
            else if(buffCondition == BuffCondition.Percent75AllTrigger)
            {
                int rndNum = rndG.nextInt(0, 100);
                if(rndNum < 75)
                    result = true;
            }
            else //看下条件是百分之几
            {
                bool isHitCondition = false;
                switch (attribute)
                {
                     case 1:
                     case 5:
                     case 2:
                     case 6:
                     case 9:
                         if (cr.miss == false)
                             isHitCondition = true;
                         break;
                     default:
                         isHitCondition = true;
                         break;
                }

                if(isHitCondition == true)
                {
                    if(buffCondition == BuffCondition.Percent5)
                    {
                        int rndNum = rndG.nextInt(0, 100);
                        if(rndNum < 5)
                            result = true;
                    }else if(buffCondition == BuffCondition.Percent10)
                    {
                        int rndNum = rndG.nextInt(0, 100);
                        if(rndNum < 10)
                            result = true;
                    }
                    else if(buffCondition == BuffCondition.Percent15)
                    {
                        int rndNum = rndG.nextInt(0, 100);
                        if(rndNum < 15)
                            result = true;
                    }
                    else if(buffCondition == BuffCondition.Percent20)
                    {
                        int rndNum = rndG.nextInt(0, 100);
                        if(rndNum < 20)
                            result = true;
                    }
                    else if(buffCondition == BuffCondition.Percent25)
                    {
                        int rndNum = rndG.nextInt(0, 100);
                        if(rndNum < 25)
                            result = true;
                    }
                    else if(buffCondition == BuffCondition.Percent30)
                    {
                        int rndNum = rndG.nextInt(0, 100);
                        if(rndNum < 30)
                            result = true;
                    }
                    else if(buffCondition == BuffCondition.Percent35)
                    {
                        int rndNum = rndG.nextInt(0, 100);
                        if(rndNum < 35)
                            result = true;
                    }
                    else if(buffCondition == BuffCondition.Percent40)
                    {
                        int rndNum = rndG.nextInt(0, 100);
                        if(rndNum < 40)
                            result = true;
                    }
                    else if(buffCondition == BuffCondition.Percent45)
                    {
                        int rndNum = rndG.nextInt(0, 100);
                        if(rndNum < 45)
                            result = true;
                    }
                    else if(buffCondition == BuffCondition.Percent50)
                    {
                        int rndNum = rndG.nextInt(0, 100);
                        if(rndNum < 50)
                            result = true;
                    }
                    else if(buffCondition == BuffCondition.Percent55)
                    {
                        int rndNum = rndG.nextInt(0, 100);
                        if(rndNum < 55)
                            result = true;
                    }
                    else if(buffCondition == BuffCondition.Percent60)
                    {
                        int rndNum = rndG.nextInt(0, 100);
                        if(rndNum < 60)
                            result = true;
                    }
                    else if(buffCondition == BuffCondition.Percent65)
                    {
                        int rndNum = rndG.nextInt(0, 100);
                        if(rndNum < 65)
                            result = true;
                    }
                    else if(buffCondition == BuffCondition.Percent70)
                    {
                        int rndNum = rndG.nextInt(0, 100);
                        if(rndNum < 70)
                            result = true;
                    }
                    else if(buffCondition == BuffCondition.Percent75)
                    {
                        int rndNum = rndG.nextInt(0, 100);
                        if(rndNum < 75)
                            result = true;
                    }
                    else if(buffCondition == BuffCondition.Percent80)
                    {
                        int rndNum = rndG.nextInt(0, 100);
                        if(rndNum < 80)
                            result = true;
                    }
                    else if(buffCondition == BuffCondition.Percent85)
                    {
                        int rndNum = rndG.nextInt(0, 100);
                        if(rndNum < 85)
                            result = true;
                    }
                    else if(buffCondition == BuffCondition.Percent90)
                    {
                        int rndNum = rndG.nextInt(0, 100);
                        if(rndNum < 90)
                            result = true;
                    }
                    else if(buffCondition == BuffCondition.Percent95)
                    {
                        int rndNum = rndG.nextInt(0, 100);
                        if(rndNum < 95)
                            result = true;
                    }
                    else if(buffCondition == BuffCondition.Percent100)
                    {
                        result = true;
                    }
                    else if(buffCondition == BuffCondition.TargetBurning)
                    {
                        Buff buff = receiver.GetBuff(BuffType.Burn);
                        if(buff != null)
                            result = true;
                    }else if(buffCondition == BuffCondition.HpLessThan50Percent)
                    {
                        if(attacker.cAttribute.HP < MathHelper.Percentage(attacker.cAttribute.value[CharAttrType.MaxHP], 50))
                            result = true;
                    }
                    else if(buffCondition == BuffCondition.HpLessThan35Percent)
                    {
                        if(attacker.cAttribute.HP < MathHelper.Percentage(attacker.cAttribute.value[CharAttrType.MaxHP], 35))
                            result = true;
                    }
                }
            }

            return result;
        }

        public bool isRecoverMp()
        {
            if(this.buffType == BuffType.RecoverMPNow || this.buffType == BuffType.ReturnMP)
                return true;

            return false;
        }

        public bool isReduceMp()
        {
            if(this.buffType == BuffType.ReduceMpNow)
                return true;

            return false;
        }

        public bool isDebuff()
        {
            return this.buffEffect == 1;
        }

        public bool isGoodBuff()
        {
            return this.buffEffect == 0;
        }

        public bool isAbnormalBuff()
        {
            return this.buffEffect == 2 || this.buffEffect == 5;
        }

        public virtual void DoAttackAttributeBuffAsAttacker(CharacterAttribute attrWhoHasBuff, CharacterAttribute attrTheOther, ActionResult ar, CharacterResult cr)
        {

        }

        public virtual void DoAttackAttributeBuffAsDefender(CharacterAttribute attrWhoHasBuff, CharacterAttribute attrTheOther)
        {

        }

        public virtual void DoDamageAttributeBuffAsAttacker(CharacterAttribute attrWhoHasBuff, CharacterAttribute attrTheOther, ActionResult ar, CharacterResult cr)
        {
        }

        public virtual void DoBuffSignDataDamageAttributeBuffAsAttacker(CharacterAttribute attackerAttr, CharacterAttribute defenderAttr, ActionResult ar, 
            BuffSignData data, CharacterResult cr)
        {
        }

        public virtual void DoBuffSignDataDamageAttributeBuffAsDefender(CharacterAttribute attackerAttr, CharacterAttribute defenderAttr, ActionResult ar, BuffSignData data, Turn turn, fix64 sumLimit)
        {
        }

        public virtual void DoBuffSignDataHealAsHealingReceiver(CharacterAttribute healer, CharacterAttribute receiver, 
            TempAttributeStruct healStruct, CharacterResult cr, ActionResult ar, Turn turn)
        {
        }

        /// <summary>
        /// 这儿的attcker 是受伤害者
        /// </summary>
        /// <param name="attackerAttr"></param>
        /// <param name="defenderAttr"></param>
        /// <param name="ar"></param>
        /// <param name="data"></param>
        /// <param name="cr"></param>
        public virtual void DoBuffSignDataDamageMultiplierAsAttacker(CharacterAttribute attackerAttr, CharacterAttribute defenderAttr, ActionResult ar,
            BuffSignData data, CharacterResult cr, ref int limit)
        {
        }

        public virtual fix64 GetStimulatedBuffSignData(Turn turn)
        {
            return 0;
        }

        public virtual void DoDamageAttributeBuffAsDefender(CharacterAttribute attrWhoHasBuff, CharacterAttribute attrTheOther, ActionResult ar, CharacterResult cr
            ,Turn turn)
        {

        }

        public virtual void DoBeforeHealAsHealer(CharacterAttribute healer, CharacterAttribute receiver, 
            TempAttributeStruct healStruct, CharacterResult cr, ActionResult ar, Turn turn)
        {

        }

        public virtual void DoBeforeHealAsReceiver(CharacterAttribute healer, CharacterAttribute receiver, 
            TempAttributeStruct healStruct, CharacterResult cr, ActionResult ar, Turn turn)
        {

        }

        public virtual void DoAfterHealAsHealer(CharacterAttribute healer, CharacterAttribute receiver, 
            TempAttributeStruct healStruct, CharacterResult cr, ActionResult ar, Turn turn)
        {

        }

        public virtual void DoRebornBeforeTurn(CharacterResult cr, ActionResult ar,Turn turn)
        {

        }

        public virtual void DoBeforeTurn(CharacterResult cr, ActionResult ar, Turn turn)
        {

        }

        public virtual void DoBeforeAction(CharacterResult cr, ActionResult ar, Turn turn)
        {

        }

        public virtual void DoAfterAction(CharacterResult cr, ActionResult ar, Turn turn)
        {

        }

        public virtual void DoWhenHitSomeone(CharacterResult cr, ActionResult ar, Turn turn)
        {
        }

        public virtual void DoWhenKillSomeone(CharacterResult cr, ActionResult ar, Turn turn)
        {
        }

        public virtual void DoWhenBeHit(CharacterResult cr, ActionResult ar, Turn turn)
        {
        }

        public virtual void DoWhenBeHitNoMatterMissOrNot(CharacterResult cr, ActionResult ar, Turn turn)
        {
        }
        public virtual void DoWhenDodge(CharacterResult cr, ActionResult ar, Turn turn)
        {
        }

        public virtual void DoWhenBeKilled(CharacterResult cr, ActionResult ar, Turn turn)
        {
        }

        public virtual void DoWhenAlliesBeKilled(CharacterResult cr, ActionResult ar, Turn turn)
        {         
        }

        public virtual void DoMagicOnAllies(CharacterResult cr, ActionResult ar, Turn turn)
        {
        }

        public virtual void DoWhenCreated(CharacterResult cr, ActionResult ar, Turn turn)
        {
            if (isAbnormalBuff() && !isPermernent)
            {
                ProcessEnterSpecialStatusAddAttackDefenceBuff(cr, ar, turn);
            }
        }

        public virtual void DoWhenRemoved(CharacterResult cr, ActionResult ar, Turn turn)
        {
        }

        /// <summary>
        /// 当进入异常状态时执行的 比如昏迷等等
        /// </summary>
        public virtual void DoWhenEnterSpecialStatus()
        {
        }

        public virtual void DoWhenLeaveSpecialStatus()
        {
        }

        public virtual void DoWhenAbnormalsGone(CharacterResult cr, ActionResult ar, Turn turn)
        {
        }

        protected void ProcessEnterSpecialStatusAddAttackDefenceBuff(CharacterResult cr, ActionResult ar, Turn turn)
        {
            Buff buff = buffReceiver.GetBuff(BuffType.AttackDefenceUpWhenInDebuff);
            if (buff != null)
            {
                buff.CreateAndSendSimpleDoBuffResult(ar, turn, cr);
            }
        }

        /// <summary>
        /// 分担伤害
        /// </summary>
        /// <param name="whoIsAttacking">谁打的</param>
        /// <param name="ar"></param>
        /// <param name="cr"></param>
        /// <param name="damage">伤了多少</param>
        /// <param name="turn"></param>
        public virtual void ShareDamage(Character whoIsAttacking, ActionResult ar, CharacterResult cr, int damage, Turn turn)
        {             
        }

        public virtual void DoBuffSignDataAttributeForAlly(Character ally, BuffSignData buffSignData)
        {
        }

        /// <summary>
        /// Creates the buff sign data on character. 
        /// </summary>
        /// <returns>The buff sign data on character.</returns>
        /// <param name="c">character that get the buff</param>
        public BuffSignData CreateBuffSignDataOn(Character c)
        {
            BuffSignData buffSignData = null;

            if (!c.cAttribute.buffSignDataHash.ContainsKey(this.buffType))
            {
                c.cAttribute.buffSignDataHash[this.buffType] = new Dictionary<int, BuffSignData>();
            }

            if (!c.cAttribute.buffSignDataHash[this.buffType].ContainsKey(this.buffCreator.PosID))
            {
                buffSignData = new BuffSignData();
                buffSignData.posID = this.buffCreator.PosID;
                buffSignData.sourceBuff = this;
                buffSignData.data = buffRangeValue;

                c.cAttribute.buffSignDataHash[this.buffType][this.buffCreator.PosID] = buffSignData;
            }
            buffSignData = c.cAttribute.buffSignDataHash[this.buffType][this.buffCreator.PosID];

            return buffSignData;
        }

        /// <summary>
        /// Creates the buff sign data on character. 
        /// </summary>
        /// <returns>The buff sign data on character.</returns>
        /// <param name="c">character that get the buff</param>
        public BuffSignData CreateBuffSignDataOn(Character c, int posID)
        {
            BuffSignData buffSignData = null;

            if (!c.cAttribute.buffSignDataHash.ContainsKey(this.buffType))
            {
                c.cAttribute.buffSignDataHash[this.buffType] = new Dictionary<int, BuffSignData>();
            }

            if (!c.cAttribute.buffSignDataHash[this.buffType].ContainsKey(posID))
            {
                buffSignData = new BuffSignData();
                buffSignData.posID = posID;
                buffSignData.sourceBuff = this;
                buffSignData.data = buffRangeValue;

                c.cAttribute.buffSignDataHash[this.buffType][posID] = buffSignData;
            }
            buffSignData = c.cAttribute.buffSignDataHash[this.buffType][posID];

            return buffSignData;
        }

        /// <summary>
        /// Gets the buff sign data on. 
        /// </summary>
        /// <returns>The buff sign data on.</returns>
        /// <param name="c">character that get the buff</param>
        public BuffSignData GetBuffSignDataOn(Character c)
        {
            BuffSignData buffSignData = null;

            if (!c.cAttribute.buffSignDataHash.ContainsKey(this.buffType))
            {
                return null;
            }

            if (!c.cAttribute.buffSignDataHash[this.buffType].ContainsKey(this.buffCreator.PosID))
            {
                return null;
            }

            buffSignData = c.cAttribute.buffSignDataHash[this.buffType][this.buffCreator.PosID];

            return buffSignData;
        }

        public DoBuffResult CreateAndSendSimpleDoBuffResult(ActionResult ar, Turn turn, CharacterResult cr)
        {
            DoBuffResult doBuffResult = CreateDoBuffResult(buffCreator, buffReceiver, 0, cr, false);
            TXTpassivity TXT = PassivityReader.GetInstance().GetTable(buffID);
            BuffTimeType time_type = (BuffTimeType)TXT.timing;
            if (time_type == BuffTimeType.WhenHit)
            {
                if (ar != null)
                    ar.buffResultAfterHitList.Add(doBuffResult);
            }
            else if (time_type == BuffTimeType.AfterHit)
            {
                if (ar != null)
                    ar.buffResultAfterHitList.Add(doBuffResult);
            }
            else if (time_type == BuffTimeType.BeforeAction)
            {
                if (ar != null)
                    ar.buffResultListBeforeAction.Add(doBuffResult);
            }
            else if (time_type == BuffTimeType.WhenTurnStart)
            {
                doBuffResult.buff.presentRecoveryWhenTurnStart = true;
                if (turn != null)
                    turn.buffResultListAtStart.Add(doBuffResult);
            }
            else if (time_type == BuffTimeType.WhenFirstTurnStart)
            {
                doBuffResult.buff.presentRecoveryWhenTurnStart = true;
                if (turn != null)
                    turn.buffResultListAtStart.Add(doBuffResult);
            }
            else if (time_type == BuffTimeType.WhenTurnEnds)
            {
                //在战斗流程BattleProcess->BattleProcessEnd完后
            }
            else if (time_type == BuffTimeType.AfterAction)
            {
                if (ar != null)
                    ar.buffResultAfterAction.Add(doBuffResult);
                else if (turn != null)
                    turn.buffResultListAtStart.Add(doBuffResult);
            }
            return doBuffResult;
        }

        public Buff CreatePassiveGeneratedBuff(int buffOneOrTwo = 1)
        {
            TXTbuff_type TXT = BuffTypeReader.GetInstance().GetTable(((int)buffType));
            TXTbuff buffTXT = null;
            int buffID = 0;
            if (buffOneOrTwo == 1)
            {
                buffTXT = BuffReader.GetInstance().GetTable(TXT.buff_id_1);
                buffID = TXT.buff_id_1;
            }
            else
            {
                buffTXT = BuffReader.GetInstance().GetTable(TXT.buff_id_2);
                buffID = TXT.buff_id_2;
            }
            Buff newBuff = BuffFactory.GetInstance().CreateBuff((BuffType)buffTXT.buff_type);
            newBuff.buffRangeValue = buffTXT.range_value;
            newBuff.buffPercentValue = buffTXT.per_value;
            newBuff.x_value = buffTXT.x_value;
            newBuff.buffID = buffID;
            newBuff.skillID = skillID;
            newBuff.buffGeneratorType = BuffGeneratorType.PassiveSkillGenerate;
            newBuff.duration = turns;
            newBuff.buffTarget = BuffTarget.SelectedTarget;
            newBuff.SetTriggerType();
            return newBuff;
        }

        /// <summary>
        /// 通过当前的Buff创建一个Buff的结果
        /// </summary>
        /// <param name="receiver"></param>
        /// <param name="resultValue"></param>
        public DoBuffResult CreateDoBuffResult(Character creator, Character receiver,
            int resultValue, CharacterResult cr, bool setHPMPShield)
        {
            DoBuffResult DoBuffResult = new DoBuffResult();
            if (cr != null)
            {
                DoBuffResult.cr = cr;
                DoBuffResult.time = cr.whichTime;
            }
            DoBuffResult.resultValue = resultValue;
            DoBuffResult.buff = BuffFactory.GetInstance().CreateBuff(this.buffType);
            DoBuffResult.buff.CopyBuffDataFrom(this);
            DoBuffResult.buff.SetTriggerType();
            DoBuffResult.buff.buffCreator = creator;
            DoBuffResult.buff.buffReceiver = receiver;

            if (setHPMPShield)
            {
                DoBuffResult.buff.creatorMaxHP = DoBuffResult.buff.buffCreator.cAttribute.value[CharAttrType.MaxHP];
                DoBuffResult.buff.creatorHP = DoBuffResult.buff.buffCreator.cAttribute.HP;
                DoBuffResult.buff.creatorMP = DoBuffResult.buff.buffCreator.cAttribute.MP;
                DoBuffResult.buff.receiverMaxHP = DoBuffResult.buff.buffReceiver.cAttribute.value[CharAttrType.MaxHP];
                DoBuffResult.buff.receiverHP = DoBuffResult.buff.buffReceiver.cAttribute.HP;
                DoBuffResult.buff.receiverMP = DoBuffResult.buff.buffReceiver.cAttribute.MP;

                B79ProtectShield applierShieldBuff = DoBuffResult.buff.buffCreator.
                    GetBuff(BuffType.ProtectShield) as B79ProtectShield;
                if (applierShieldBuff != null)
                {
                    DoBuffResult.buff.creatorShieldPoint = applierShieldBuff.shieldHP;
                    DoBuffResult.buff.creatorMaxShieldPoint = applierShieldBuff.receiverMaxShieldPoint;
                }

                B79ProtectShield targetShieldBuff = DoBuffResult.buff.buffReceiver.
                    GetBuff(BuffType.ProtectShield) as B79ProtectShield;
                if (targetShieldBuff != null)
                {
                    DoBuffResult.buff.receiverShieldPoint = targetShieldBuff.shieldHP;
                    DoBuffResult.buff.receiverMaxShieldPoint = targetShieldBuff.receiverMaxShieldPoint;
                }
            }
            else
            {
                DoBuffResult.buff.creatorMaxHP = -1;
                DoBuffResult.buff.creatorHP = -1;
                DoBuffResult.buff.creatorMP = -1;
                DoBuffResult.buff.receiverMaxHP = -1;
                DoBuffResult.buff.receiverHP = -1;
                DoBuffResult.buff.receiverMP = -1;
                DoBuffResult.buff.creatorShieldPoint = -1;
                DoBuffResult.buff.receiverShieldPoint = -1;
                DoBuffResult.buff.creatorMaxShieldPoint = -1;
                DoBuffResult.buff.receiverMaxShieldPoint = -1;
            }
            DoBuffResult.buff.resultValue = resultValue;

            if (!DoBuffResult.buff.isPermernent) //非永久Buff
            {
                TXTbuff_type buffTxt = BuffTypeReader.GetInstance().GetTable(((int)DoBuffResult.buff.buffType));
                if (buffTxt != null && buffTxt.work != System.String.Empty)
                {
                    DoBuffResult.buff.buffTipApp = buffTxt.work;
                    DoBuffResult.buff.buffTipApp = buffTxt.work.Replace("{0}", resultValue.ToString());
                    DoBuffResult.buff.buffTipApp = DoBuffResult.buff.buffTipApp.Replace("{1}", DoBuffResult.buff.buffRangeValue.ToString());
                    DoBuffResult.buff.buffTipApp = DoBuffResult.buff.buffTipApp.Replace("{2}", DoBuffResult.buff.buffPercentValue.ToString());
                }
            }
            else //永久Buff
            {
                DoBuffResult.buff.buffGeneratorType = BuffGeneratorType.PassiveSkillGenerate;
            }
            return DoBuffResult;
        }

        public bool IsPassiveSkill()
        {
            bool isPermernent = true;
            return this.isPermernent == isPermernent;
        }

        public bool IsPassiveSkillGenerate()
        {
            return buffGeneratorType == BuffGeneratorType.PassiveSkillGenerate;
        }

        public bool IsWeaponSkillGenerate()
        {
            return buffGeneratorType == BuffGeneratorType.WeaponSkill;
        }

        public bool IsShieldBuff()
        {
            return BuffType.ProtectShield == buffType;
        }

    }

    /**
     * 角色的BUFF 物理攻击力[%]
     */ 
    public class B01AttUpPercent : Buff
    {
        public B01AttUpPercent()
        {
        }

        public override void SetTriggerType()
        {
            triggerType = BuffTriggerType.NoTrigger;
            this.isAttributeBuff = true;
            buffTip = "+攻";
            attributeFieldType = AttributeFieldType.PhysicalAttack;
        }
        public override void DoAttribute()
        {
           this.buffReceiver.cAttribute.value[CharAttrType.Strength] += MathHelper.Percentage(this.buffReceiver.cAttribute.baseValue[CharAttrType.Strength], buffPercentValue);
        }
    }	

	
    /**
     * 角色的BUFF 物理攻击力[数值]
     */ 
    public class B02AttUpAbs : Buff
    {
        public B02AttUpAbs()
        {
        }
        public override void SetTriggerType()
        {
            triggerType = BuffTriggerType.NoTrigger;
            this.isAttributeBuff = true;
            buffTip = "+攻";
            attributeFieldType = AttributeFieldType.PhysicalAttack;
        }
        public override void DoAttribute()
        {         
            this.buffReceiver.cAttribute.value[CharAttrType.Strength] += buffRangeValue;
        }
     }	

	
    /**
     * 防御力[%]
     */ 
    public class B03DefUpPercent : Buff
    {
        public B03DefUpPercent()
        {
        }
        public override void SetTriggerType()
        {
            triggerType = BuffTriggerType.NoTrigger;
            this.isAttributeBuff = true;
            buffTip = "+防";
            attributeFieldType = AttributeFieldType.PhysicalDefence;
        }
        public override void DoAttribute()
        {  
        	this.buffReceiver.cAttribute.value[CharAttrType.Defence] += MathHelper.Percentage(this.buffReceiver.cAttribute.baseValue[CharAttrType.Defence], buffPercentValue);
        }
	
    }	

	
    /**
     * 防御力[数值]
     */ 
    public class B04DefUpAbs : Buff
    {
        public B04DefUpAbs()
        {
        }
        public override void SetTriggerType()
        {
            triggerType = BuffTriggerType.NoTrigger;
            this.isAttributeBuff = true;
            buffTip = "+防";
            attributeFieldType = AttributeFieldType.PhysicalDefence;
        }
        public override void DoAttribute()
        {         
            this.buffReceiver.cAttribute.value[CharAttrType.Defence] += buffRangeValue;
        }
     }	
	
    /**
     * 魔力[%]
     */ 
    public class B05MagAttUpPercent : Buff
    {
        public B05MagAttUpPercent()
        {
        }
        public override void SetTriggerType()
        {
            triggerType = BuffTriggerType.NoTrigger;
            this.isAttributeBuff = true;
            buffTip = "+魔攻";
            attributeFieldType = AttributeFieldType.MagicAttack;
        }
        public override void DoAttribute()
        {
        	this.buffReceiver.cAttribute.value[CharAttrType.Intelligent] += MathHelper.Percentage(this.buffReceiver.cAttribute.baseValue[CharAttrType.Intelligent], buffPercentValue);
        }
	
    }	

	
    /**
    * 魔力[数值]
    */ 
    public class B06MagAttUpAbs : Buff
    {
        public B06MagAttUpAbs()
        {
        }
        public override void SetTriggerType()
        {
            triggerType = BuffTriggerType.NoTrigger;
            this.isAttributeBuff = true;
            buffTip = "+魔攻";
            attributeFieldType = AttributeFieldType.MagicAttack;
        }
        public override void DoAttribute()
        {  
        	this.buffReceiver.cAttribute.value[CharAttrType.Intelligent] += buffRangeValue;
        }

     }	

	
    /**
     * 魔防[%]
     */ 
    public class B07MagDefUpPercent : Buff
    {
        public B07MagDefUpPercent()
        {
        }
        public override void SetTriggerType()
        {
            triggerType = BuffTriggerType.NoTrigger;
            this.isAttributeBuff = true;
            buffTip = "+魔防";
            attributeFieldType = AttributeFieldType.MagicDefence;
        }
        public override void DoAttribute()
        {
        	this.buffReceiver.cAttribute.value[CharAttrType.Resistence] += MathHelper.Percentage(this.buffReceiver.cAttribute.baseValue[CharAttrType.Resistence], buffPercentValue);
        }
    }	

	
    /**
     * 魔防[数值]
     */ 
    public class B08MagDefUpAbs : Buff
    {
        public B08MagDefUpAbs()
        {
        }
        public override void SetTriggerType()
        {
            triggerType = BuffTriggerType.NoTrigger;
            this.isAttributeBuff = true;
            buffTip = "+魔防";
            attributeFieldType = AttributeFieldType.MagicDefence;
        }
        public override void DoAttribute()
        {         
            this.buffReceiver.cAttribute.value[CharAttrType.Resistence] += buffRangeValue;
        }
     }


    /**
     * 角色的BUFF 速度[%]
     */ 
    public class B09SpeedUpPercent : Buff
    {
        public B09SpeedUpPercent()
        {
        }
        public override void SetTriggerType()
        {
            triggerType = BuffTriggerType.NoTrigger;
            this.isAttributeBuff = true;
            buffTip = "+速";
            attributeFieldType = AttributeFieldType.Speed;
        }
        public override void DoAttribute()
        { 
            this.buffReceiver.cAttribute.value[CharAttrType.Speed] += MathHelper.Percentage(this.buffReceiver.cAttribute.baseValue[CharAttrType.Speed], buffPercentValue);
        }
    }	

	
    /**
     * 角色的BUFF 速度[数值]
     */ 
    public class B107SpeedUp : Buff
    {
        public B107SpeedUp()
        {
        }
        public override void SetTriggerType()
        {
            triggerType = BuffTriggerType.NoTrigger;
            this.isAttributeBuff = true;
            buffTip = "+速";
            attributeFieldType = AttributeFieldType.Speed;
        }
        public override void DoAttribute()
        {  
        	this.buffReceiver.cAttribute.value[CharAttrType.Speed] += buffRangeValue;
        }
     }	
	
	
	/**
	 * 角色的BUFF 圣盾
	 */
	public class B108HolyShield:Buff
	{
		public B108HolyShield()
		{
		}
		public override void SetTriggerType()
		{
			triggerType = BuffTriggerType.NoTrigger;
			buffTip = "圣盾";
		}
	}
}
