/*
 * Runs the turn logic of a battle between two teams, team 0 in slots 0–5 and team 1 in slots 6–11,
 * all reached through the shared BattleManager. CreateNewEmptyTurn opens each turn and sets
 * currentTurn, which the order, action and buff methods then write into. CalculateOrderLogic turns
 * one order into an ActionResult and resolves chaos, taunt, no-action states, skill fallback,
 * retargeting and guard child orders. The turn-start and turn-end buff methods handle
 * regeneration, revival, timed buff effects and expiry. CheckBattleEnds and CheckBattleIsOverLimit
 * set isEnd and winTeam, and once isEnd is set new turns are no longer created.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using g;
using g.formula;
using legend;
using static g.txt.TXTFactory;
using legend.battle.logic;

using UnityEngine;

namespace legend.battle.logic{
    public class GamePlayer{
        /// <summary>
        /// Holds turns only briefly: CreateNewEmptyTurn enqueues a turn and dequeues one straight
        /// away, so if nothing else fills the queue it is empty between turns.
        /// </summary>
        public Queue<Turn> turnQueue;
        /// <summary>
        /// Receives every order, action result and start or end buff result this class records; it
        /// stays null until CreateNewEmptyTurn has run once.
        /// </summary>
        protected Turn currentTurn;


        protected bool isReplay = false;

        /// <summary>
        /// Overwritten at the start of every CalculateOrderLogic call, including the nested calls
        /// made for child orders.
        /// </summary>
        public Order CurrentOrder;
        public bool isNewTurn = false;
        /// <summary>
        /// Set by CheckBattleEnds or CheckBattleIsOverLimit; nothing in this class sets it back to
        /// false.
        /// </summary>
        public bool isEnd = false;
        /// <summary>
        /// Number of turns created so far: 0 before the first turn and 1 during it, which is what
        /// the first-turn checks in CalculateBuffWhenTurnStart test for.
        /// </summary>
        protected int turnIndex = 0;
        /// <summary>
        /// Winning team, 0 or 1; it only has meaning once isEnd is true.
        /// </summary>
        public int winTeam;
        protected BattleManager battleManager;
  
        protected int orderIndex = 0;
        /// <summary>
        /// Slot of the actor of the last resolved Skill order, or -1 when the last resolved order
        /// was of another type.
        /// </summary>
        protected int lastOrderCharID = -1;

        public GamePlayer(){
        }
        public Turn GetCurrentTurn(){
            return currentTurn;
        }
        
        //===============================Public==================
        public void Init(BattleManager bm ){
            battleManager = bm;
            turnQueue = new Queue<Turn>();
        }

        /// <summary>
        /// A team counts as wiped out only if all six of its slots hold dead characters. Any team
        /// number other than 0 or 1 returns false, so such a team is never reported as defeated.
        /// </summary>
        protected bool CheckAllDead(int team){
            if(team==0){
                for(int i=0; i<6; i++){
                    if(battleManager.GetCharacter(i).IsDead==false)return false;
                }
                return true;
            }else if(team==1){
                for(int i=6; i<12; i++){
                    if(battleManager.GetCharacter(i).IsDead==false)return false;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Ends the battle as a loss for team 0 once the turn count reaches the cap for this battle
        /// type. For example, with a cap of 30, turnIndex 29 keeps going and turnIndex 30 sets
        /// winTeam to 1.
        /// </summary>
        public void CheckBattleIsOverLimit(){
            // Battle types not listed in the switch keep this default formula.
            string formulaID = "main_task_max_turn";
            switch(battleManager.battleManagerData.BattleType){
                case 1:{
                    formulaID = "main_task_max_turn";
                    break;
                }
                case 2:
                {
                    formulaID = "daily_level_max_turn";
                    break;
                }
                case 11:
                case 12:
                case 71:
                case 72:{
                    formulaID = "arena_max_turn";
                    break;
                }
                case 21:{
                    formulaID = "infinity_level_max_turn";
                    break;
                }
                case 30:
                case 31:
                {
                    formulaID = "dungeon_max_turn";
                    break;
                }
            }
            // The formula gets an empty argument array, so the cap depends only on which formula
            // ID was chosen.
            int maxTurn = g.formula.GFormula.runIntFormula(formulaID, new int[0]);
            if(turnIndex>=maxTurn){
                battleManager.battleLog += "回合数到达上限，战败！"+System.Environment.NewLine;
                winTeam = 1;
                isEnd = true;
            }
        }
        
        /// <summary>
        /// Team 0 is checked first, so if both sides are wiped out at the same moment, team 1 wins.
        /// Only the team 0 defeat writes a line to the battle log.
        /// </summary>
        public void CheckBattleEnds(){
            if(CheckAllDead(0)){
                winTeam = 1;
                battleManager.battleLog += "我方全体阵亡，战败！"+System.Environment.NewLine;
                isEnd = true;
            }else if(CheckAllDead(1)){
                winTeam = 0;
                isEnd = true;
            }
        }

        public void CreateNewEmptyTurn(){
            // After the battle ends no new turn is created, and turnIndex stops growing.
            if(isEnd) return;
            Turn nextTurn = new Turn();
            nextTurn.SetBattleManager(battleManager);
            // Incremented before it is assigned, so the first turn gets ID 1.
            turnIndex++;
            nextTurn.turnID = turnIndex;
            battleManager.battleLog += System.Environment.NewLine;
            battleManager.battleLog +="回合:"+nextTurn.turnID+System.Environment.NewLine;
            turnQueue.Enqueue(nextTurn);
            // Dequeue returns the oldest queued turn; if the queue was empty beforehand, that is
            // the turn just created.
            currentTurn = turnQueue.Dequeue();
            // Clears the acted state for every character so that acted flags from the previous
            // turn do not carry over.
            battleManager.SetAllNotActWhenTurnStarts();
        }

        /// <summary>
        /// Fills in orders for every slot that has no order yet in the current turn, so orders
        /// already placed, such as player picks, are kept. Dead characters get no order. A
        /// character that cannot act gets a placeholder order that only carries the blocking buff
        /// type. Every other character asks its AI once, and a null AI result leaves that slot
        /// without an order.
        /// </summary>
        public void CreateAutoOrdersLeft(){
            for(int posID=0; posID<12; posID++){
                if(currentTurn.ContainsCharacterOrder(posID)==false){
                    Character charAtPosition = battleManager.GetCharacter(posID);
                    Order order;
                    if(charAtPosition.IsDead)continue;
                    IOrderAI orderai = charAtPosition.orderAI;
                    // The buff type returned here is stored on the order, and CalculateOrderLogic
                    // later compares it with the state recomputed when the order runs.
                    BuffType orderBuff = charAtPosition.ReCalcuateIsOrderable();
                    if(orderBuff!=BuffType.None){
                        order = new Order();
                        order.characterID = posID;
                        order.orderBuffType = orderBuff;
                        currentTurn.AddOrder(order);
                    }else{
                        // The count is fixed at 1, so the AI is asked exactly once per slot.
                        int count = 1;
                        for(int j=0; j<count; j++){
                            order = orderai.CreateOrder(posID,battleManager);
                            if(order!=null)currentTurn.AddOrder(order);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Makes an automatic order for a single slot in the same way as CreateAutoOrdersLeft, but
        /// it does not skip dead characters or slots that already have an order. It returns the
        /// order added, or null when the AI produced none.
        /// </summary>
        public Order CreateAutoCharacterOrder(int charID){
            Character charAtPosition = battleManager.GetCharacter(charID);
            IOrderAI orderai = charAtPosition.orderAI;
            BuffType orderBuff = charAtPosition.ReCalcuateIsOrderable();
            if(orderBuff!=BuffType.None){
                Order order = new Order();
                order.characterID = charID;
                order.orderBuffType = orderBuff;
                currentTurn.AddOrder(order);
                return order;
            }else{
                Order order =  orderai.CreateOrder(charID, battleManager);
                if(order!=null)currentTurn.AddOrder(order);
                return order;
            }
        }
        
        /// <summary>
        /// Builds an order from an explicit skill slot. Passing null targets, or a list whose first
        /// entry is -1, uses the skill's own target selection. Any other list is used as given, and
        /// a non-null list is read at index 0, so it must have at least one element.
        /// </summary>
        public Order CreateCharacterOrder(int charID,int skillSlot, List<int> targetsID){
            Order order = new Order();
            order.characterID = charID;
            order.skillSlotID = skillSlot;
            Character character = battleManager.GetCharacter(charID);
            Skill skill = character.GetSkillBySlot(order.skillSlotID,character.isMirroring);
            if(targetsID ==null){
                order.targets = skill.GetTargets(charID);
            }else{
                if(targetsID[0] != -1){
                    order.targets = targetsID;
                }else{
                    order.targets = skill.GetTargets(charID);
                }
            }
            currentTurn.AddOrder(order);
            return order;
        }
        
        /// <summary>
        /// Resets and then recomputes c1's mislead redirect, and removes c1's expired no-action
        /// buffs before its order is made. It also replaces ar.buffChangeList, so any changes
        /// already listed there are dropped.
        /// </summary>
        public void  CalculateBuffBeforeMakeOrder(Character c1,ActionResult ar){
            c1.misLeadPos = -1;
            List<Character> clist = battleManager.GetCharacterList();
            List<Character> clistOrder = new List<Character>();
            int minBuffSeq = 99999999;
            Character minSeqMisLeadCharacter = null;
            // Only living front-row enemies of c1 that carry a MisLead buff are considered, and
            // each of them uses up one random draw in list order.
            foreach(Character c in clist){
                if(c.IsDead)continue;
                if(c.IsInFrontRow()==false)continue;
                if(!c.IsSameTeam(c1) && c.HasBuff(BuffType.MisLead)){
                    Buff mislead = c.GetBuff(BuffType.MisLead);
                    int rnd = battleManager.GetRandomG().nextInt(0,100);
                    battleManager.battleLog+="MisLead: rnd "+rnd+System.Environment.NewLine;
                    // A draw in 0–99 succeeds if it is below buffPercentValue, so at 30 a roll of
                    // 29 succeeds and 30 fails. Among the successes, the buff with the lowest
                    // buffSequenceID wins, and on a tie the character reached first is kept
                    // because the comparison is strict.
                    if(rnd<mislead.buffPercentValue){
                        if(mislead.buffSequenceID<minBuffSeq){
                            minSeqMisLeadCharacter = c;
                            minBuffSeq = mislead.buffSequenceID;
                        }
                    }
                }
            }
            if(minSeqMisLeadCharacter != null){
                c1.misLeadPos = minSeqMisLeadCharacter.PosID;
                battleManager.battleLog+="误导目标:  "+c1.misLeadPos+System.Environment.NewLine;
            }
            ar.buffChangeList = new List<BuffChangeAfterAction>();

            if(c1.buffDicList.Count >0){
                // The keys are copied into a list first, so that removing buffs cannot invalidate
                // the enumeration.
                List<BuffType> buffOnC1 = c1.buffDicList.Keys.ToList<BuffType>();
                foreach(BuffType bType in buffOnC1){
                    List<Buff> bufflist = c1.buffDicList[bType];
                    // The list is walked backwards so that removing an entry does not shift the
                    // ones still to be visited.
                    for(int i=bufflist.Count-1; i>=0; i--){
                        Buff bf = bufflist[i];
                        if(Buff.IsNoActionBuffButIsNotChaosNotTaunt(bf.buffType)){
                            // Only no-action buffs, other than chaos and taunt, whose duration has
                            // already reached 0 or below are removed here. Their duration is
                            // counted down in CalculateOrderLogic, which does not remove them.
                            if(bf.duration<=0){
                                Debug.Log("行动异常Buff本回合结束:"+bf.buffID+":"+bf.buffTip+" removed from bufflist");
                                c1.RemoveBuff(bf,ar,null,currentTurn);
                            }
                            Debug.Log(c1.Name+"触发了行动异常Buff"+bf.buffID+":"+bf.buffTip+" 添加 Buff触发效果（DoBuffResult） 回合数:"+bf.duration);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Removes every non-permanent buff from living characters when the battle ends, and drops
        /// buff-type entries whose lists are already empty. isBattleEndsRemove is set before
        /// RemoveBuff, so the removal can tell that the battle is ending.
        /// </summary>
        protected void ClearAllBuff(){
            List<Character> clist = battleManager.GetCharacterList();
            foreach(Character c in clist){
                if(c.IsDead==false){
                    if(c.buffDicList.Count>0){
                        List<BuffType> buffOnC = c.buffDicList.Keys.ToList<BuffType>();
                        foreach(BuffType bType in buffOnC){    
                            if(c.buffDicList[bType].Count == 0){
                                c.buffDicList.Remove(bType);
                            }else if(c.buffDicList[bType].Count>0){
                                for(int i=c.buffDicList[bType].Count-1; i>=0; i--){
                                    Buff b = c.buffDicList[bType][i];
                                    //消除 非永久buff
                                    bool remove = !b.isPermernent;
                                    if(remove){
                                        c.buffDicList[bType][i].isBattleEndsRemove = true;
                                        c.RemoveBuff(c.buffDicList[bType][i],null,null,currentTurn);
                                        //clear shield.
                                        c.cAttribute.value[CharAttrType.Shield] =0;
                                        c.cAttribute.baseValue[CharAttrType.Shield] =0;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Applies turn-start effects in three passes. On the first turn, permanent buffs get their
        /// creation effect. Then empty buff-type entries are pruned. Finally each character is
        /// revived or regenerates, and its in-effect buffs fire and lose duration.
        /// </summary>
        public void CalculateBuffWhenTurnStart(){
            List<Character> clist = battleManager.GetCharacterList();

            //if game first round
            if(turnIndex==1){
                foreach(Character c in clist){
                    if(c.IsDead==false){
                        if(c.buffDicList.Count>0){
                            List<BuffType> buffOnC = c.buffDicList.Keys.ToList<BuffType>();
                            foreach(BuffType bType in buffOnC){    
                                if(c.buffDicList[bType].Count == 0){
                                    c.buffDicList.Remove(bType);
                                }else if(c.buffDicList[bType].Count>0){
                                    for(int i=c.buffDicList[bType].Count-1; i>=0; i--){
                                        Buff b = c.buffDicList[bType][i];
                                        bool removeAtSatrt = b.isPermernent;

                                        if(removeAtSatrt){
                                            // The flag is only set after all of a character's buff
                                            // types have been walked, so every permanent buff on
                                            // that character runs DoWhenCreated within the same
                                            // pass.
                                            if(c.passiveSkillInited==false){
                                                b.DoWhenCreated(null,null,currentTurn);
                                            }
                                            
                                        }

                                    }
                                }
                            }
                            c.passiveSkillInited = true;
                            // Attributes are recomputed after the creation effects have run, so
                            // they include changes made by the permanent buffs.
                            c.DoAttributeChangeByBuff();
                        }
                    }
                }
            }
            

            //每回合开始时更新buff列表
            foreach(Character c in clist){
                if(c.IsDead==false){
                    if(c.buffDicList.Count>0){
                        List<BuffType> buffOnC = c.buffDicList.Keys.ToList<BuffType>();
                        foreach(BuffType bType in buffOnC){    
                            if(c.buffDicList[bType].Count == 0){
                                c.buffDicList.Remove(bType);
                            }
                        }
                    }
                }
            }


            foreach(Character c in clist){
                DoBuffResult dbr = new DoBuffResult();
                
                // A dead character comes back only if it has a reborn skill and a Reborn buff that
                // has not fired yet. alreadyTriggered is set afterwards, which limits each Reborn
                // buff to one revival.
                if(c.IsDead==true){
                    //复活
                    if (c.cAttribute != null && c.cAttribute.HasRebornSkill == true) {
                        Buff rebornBuff = c.GetBuff(BuffType.Reborn);
                        if (rebornBuff != null && rebornBuff.alreadyTriggered == false) {
                            rebornBuff.DoRebornBeforeTurn(null, null, currentTurn);
                            dbr = rebornBuff.CreateDoBuffResult(c,c,0,null,true);
                            dbr.buff.presentRebornWhenTurnStart = rebornBuff.presentRebornWhenTurnStart ;
                            // isDead is read after DoRebornBeforeTurn, so it records the
                            // character's state after the revival attempt.
                            dbr.isDead = c.IsDead;
                            currentTurn.AddBuffResultAtStart(dbr);
                            rebornBuff.alreadyTriggered = true;
                        }
                    }
                }else{
                    // Regeneration is only reported when it healed something. The created buff is
                    // used only to build the displayed result, labelled with "+" and the amount,
                    // and is not added to the character.
                    int hp = c.DoRecoveryHP(currentTurn);
                    if(hp>0){
                        
                        
                        Buff b = BuffFactory.GetInstance().CreateBuff(BuffType.AttributeRecoveryEveryTurnStart);
                        dbr = b.CreateDoBuffResult(c,c,hp,null,true);
                        dbr.isDead = c.IsDead;
                        dbr.buff.buffTipApp = "+" + hp;
                        currentTurn.AddBuffResultAtStart(dbr);
                    }
                    //战场状态影响BUFF.
                    if(turnIndex==1 && battleManager.Section==1 && c.cAttribute.value[CharAttrType.InitShield]>0){
                        Buff buff = BuffFactory.GetInstance().CreateBuff(BuffType.ProtectShield);
                        buff.buffCreator = c;
                        buff.buffReceiver = c;
                        buff.buffID = 30;
                        
                        buff.skillID = 0;
                        buff.buffGeneratorType = BuffGeneratorType.PassiveSkillGenerate;
                        buff.duration = 2;
                        buff.buffTarget = BuffTarget.SelectedTarget;
                        // This second assignment overwrites the one made a few lines above, so the
                        // buff ends up marked WeaponSkill.
                        buff.buffGeneratorType = BuffGeneratorType.WeaponSkill;

                        // The InitShield value goes through the start-shield formula, and the
                        // result is applied to MaxHP with ThousandPercentage to give the shield
                        // amount.
                        int percent = g.formula.GFormula.runIntFormula(ConstantData.Frm_Start_Shield, new int[] { c.cAttribute.value[CharAttrType.InitShield] });
                        buff.buffRangeValue =  MathHelper.ThousandPercentage(c.cAttribute.value[CharAttrType.MaxHP],percent);
                        
                        buff.SetTriggerType();
                        BuffFactory.GetInstance().AddBuffTo(buff.buffCreator,buff.buffReceiver, buff,null,null,GetCurrentTurn(),BuffTimeType.WhenTurnStart);
                        DoBuffResult newDbr = buff.CreateDoBuffResult(buff.buffCreator,buff.buffReceiver,buff.buffRangeValue,null,true);
                        currentTurn.AddBuffResultAtStart(newDbr);
                    }
                    //如果角色身上有持续多回合的buff，在回合开始时执行buff效果，并且判定该buff是否过期
                    if(c.buffDicList.Count>0){
                        List<BuffType> buffOnC = c.buffDicList.Keys.ToList<BuffType>();
                        foreach(BuffType bType in buffOnC){    
                            // Only the first buff of each type that is in effect acts, and the
                            // others in the same list are not triggered this turn.
                            List<Buff> buffOnCInEffect = c.GetBuffListInEffect(c.buffDicList[bType]);
                            Buff topBf = null;
                            if(buffOnCInEffect.Count>0){
                                topBf = buffOnCInEffect[0];
                            }
                            if(topBf!=null){
                                // Every3Turns buffs count on turns where turnID % 3 == 1, that is
                                // turns 1, 4, 7 and so on. One draw is made in 0–99 and the buff
                                // fires if the draw is below rate; a rate of 0 means it always
                                // fires. With rate 40, a roll of 39 fires and a roll of 40 does
                                // not.
                                if(topBf.triggerType == BuffTriggerType.EveryTurn || (topBf.triggerType == BuffTriggerType.Every3Turns && currentTurn.turnID%3==1)){
                                    int rnd = battleManager.GetRandomG().nextInt(0,100);
                                    if(rnd<topBf.rate || topBf.rate==0){
                                        topBf.DoBeforeTurn(null,null,currentTurn);
                                    }
                                    
                                }
                            }

                            // Only topBf loses a turn of duration, once on each round its trigger
                            // counts. Nothing happens when no buff of this type is in effect.
                            if(topBf!=null){
                                if(!topBf.isPermernent){
                                    if(topBf.triggerType == BuffTriggerType.EveryTurn || (topBf.triggerType == BuffTriggerType.Every3Turns && currentTurn.turnID%3==1)){
                                        // Duration is counted down even when the random roll kept
                                        // the effect from firing.
                                        topBf.duration--;
                                        if(topBf.duration<=0){
                                            c.RemoveBuff(topBf,null,null,currentTurn);
                                        }
                                    }
                                }
                                
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Restores MP for every living character and records, for display, the MPRecovery
        /// attribute value at the end of the turn. Then it checks for a wipe-out and clears buffs
        /// if the battle is over, including when isEnd was already set by the turn cap.
        /// </summary>
        public void CalculateBuffWhenTurnEnds(){
            List<Character> clist = battleManager.GetCharacterList();
            foreach(Character c in clist){
                if(c.IsDead)continue;
                c.DoRecoveryMP();
                // This buff only carries the display result and is never attached to the
                // character.
                Buff bMPToShow = BuffFactory.GetInstance().CreateBuff(BuffType.AttributeRecoveryEveryTurnEnd);
                bMPToShow.SetTriggerType();
                bMPToShow.buffCreator = c;
                bMPToShow.buffReceiver = c;
                bMPToShow.resultValue = c.cAttribute.value[CharAttrType.MPRecovery];
                
                DoBuffResult dbrMP = bMPToShow.CreateDoBuffResult(bMPToShow.buffCreator,bMPToShow.buffReceiver,bMPToShow.resultValue,null,true);
                currentTurn.AddBuffResultAtEnd(dbrMP );

                Buff buffMPRecovery = c.GetBuff(BuffType.MPRecovery);
                if(buffMPRecovery!=null){
                    DoBuffResult buffResultMPRecovery = buffMPRecovery.CreateDoBuffResult(buffMPRecovery.buffCreator,buffMPRecovery.buffReceiver,0,null,false);
                    // This result is added to the end list directly rather than through
                    // AddBuffResultAtEnd. It is built with a value of 0 and false as its last
                    // argument, unlike the display result above.
                    currentTurn.buffResultListAtEnd.Add(buffResultMPRecovery);
                }
            }
            CheckBattleEnds();
            if(isEnd){
                ClearAllBuff();
            }
        }

        /// <summary>
        /// Resolves one order and returns its ActionResult, or null if the battle is over, the
        /// actor is dead, there is no usable skill, or there are no targets. Orders already
        /// calculated are not run again: they only apply their damage the first time they come back
        /// and return the result stored on them. Athena child orders rely on this, because they are
        /// calculated here recursively and then also queued at the front of the turn.
        /// </summary>
        public ActionResult CalculateOrderLogic(Order order){

            
            CurrentOrder = order;
            // The damage step runs at most once per order, guarded by didRealDamage, and then the
            // stored result is returned.
            if(order.calculated){
                if(order.didRealDamage==false){
                    Character character = battleManager.GetCharacter(order.characterID);
                    
                    Skill skill = character.GetSkillBySlot(order.skillSlotID,character.isMirroring);
                    skill.ReleaseSkillDoDamage(character,order,GetCurrentTurn());
                    order.didRealDamage =true;
                }
                    return order.ar;
            }
            // The order is marked as calculated before the early returns, so an order rejected
            // here returns its stored result, null in these cases, if it is given again.
            order.calculated = true;
            CheckBattleEnds();
            if(isEnd)return null;
            
            Order ord = CurrentOrder;
            Character c = battleManager.GetCharacter(ord.characterID);
            if(c.IsDead) {
                return null ;
            }

            Debug.Log("逻辑运行 第"+currentTurn.turnID+"回合  第"+orderIndex+"条指令:, 角色位置 "+CurrentOrder.characterID+" "+c.Name +"的行动");


            c.cAttribute.alreadyActThisTurn = true;
            ActionResult ar = new ActionResult();
            ar.turnID = currentTurn.turnID;
            ar.orderType = ord.orderType;
            ar.cType = c.cType;

            ar.order= ord;

            // The result is linked to the order early, so that later re-entry through the
            // calculated branch returns it.
            ord.ar = ar;
            if(c.isMirroring){
                // A mirroring character reports the mirrored character type in its result.
                ar.cType = c.cMirror.cType;
            }
            
            ar.buffChangeList = new List<BuffChangeAfterAction>();
            ar.buffChangeListBeforeAction = new List<BuffChangeAfterAction>();
            // The current ability to act is recomputed here, while ord.orderBuffType keeps the
            // state from when the order was made. The branches below compare the two.
            BuffType confusionUnActcualOrderType = c.ReCalcuateIsOrderable();

            if(c.IsDead){
                String reason = ( c.Name+" 已经死亡 无法攻击对手");
            }else if(Buff.IsNoActionBuffButIsNotChaosNotTaunt(confusionUnActcualOrderType) || Buff.IsNoActionBuffButIsNotChaosNotTaunt(ord.orderBuffType)){
                ar.noActionBuff = confusionUnActcualOrderType;
                if(ar.noActionBuff == BuffType.None){
                    ar.noActionBuff = ord.orderBuffType;
                }
                currentTurn.AddActionResult(ar); 
                if(order.orderType==OrderType.Skill){
                    if(c.buffDicList.Count>0){
                        List<BuffType> buffOnC = c.buffDicList.Keys.ToList<BuffType>();
                        foreach(BuffType bType in buffOnC){    
                            List<Buff> bufflist = c.buffDicList[bType];
                            for(int i=bufflist.Count-1; i>=0; i--){
                                Buff bf = bufflist[i];
                                // Before-action buffs still run for a skipped Skill order.
                                // No-action buffs add a display entry and lose one duration
                                // without being removed here; CalculateBuffBeforeMakeOrder removes
                                // them once they reach 0. Other buffs are removed when their
                                // duration hits exactly 0.
                                if(bf.triggerType == BuffTriggerType.EveryTurnBeforeAction){
                                    int tempDmg = bf.buffRangeValue;
                                    bf.DoBeforeAction(null,ar,currentTurn);
                                    
                                    if(Buff.IsNoActionBuffButIsNotChaosNotTaunt(bf.buffType)){
                                        DoBuffResult dbrNoAction = bf.CreateDoBuffResult(bf.buffCreator,bf.buffReceiver,bf.resultValue,null,true);
                                        dbrNoAction.isDead = c.IsDead;
                                        ar.buffResultListBeforeAction.Add(dbrNoAction);
                                        bf.duration--;
                                    }else{
                                        bf.duration--;
                                        if(bf.duration==0){
                                            c.RemoveBuff(bf,ar,null,currentTurn);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }else if(confusionUnActcualOrderType == BuffType.None && 
                (ord.orderBuffType == BuffType.Chaos || ord.orderBuffType == BuffType.Taunt)){
                // The order was made under chaos or taunt but the character is free now: no skill
                // runs, only buff durations are counted, and this result is returned without being
                // added to the turn.
                CountBuffDurationAfterAction(c,ar);
            }else{
                // Chaos or taunt that is active now overrides the order with the basic skill in
                // slot 0. Chaos picks its targets through the skill's chaos targeting. Taunt
                // targets whoever created the top in-effect taunt buff, and the target list is
                // empty if there is no such buff.
                if(confusionUnActcualOrderType == BuffType.Chaos){
                    ord.skillSlotID = 0;
                    ord.characterID = c.PosID;
                    ord.targets = c.GetSkillBySlot(ord.skillSlotID,c.isMirroring).GetTargetsWhenInChaos(ord.characterID);
                }else if(confusionUnActcualOrderType == BuffType.Taunt){
                    ord.skillSlotID = 0;
                    ord.characterID = c.PosID;
                    ord.targets = new List<int>();
                    if(c.buffDicList.ContainsKey(BuffType.Taunt)){
                        List<Buff> buffOnCInEffect = c.GetBuffListInEffect(c.buffDicList[BuffType.Taunt]);
                        Buff topBf = null;
                        if(buffOnCInEffect.Count>0){
                            topBf = buffOnCInEffect[0];
                        }
                        if(topBf!= null){
                            ord.targets.Add(topBf.buffCreator.PosID);
                        }
                    }
                }
                Skill sk = null ;
                sk = c.GetSkillBySlot(ord.skillSlotID,c.isMirroring );
                bool ableToOrder = sk.CanBeReleasedByCharacter(c);

                // A higher skill that cannot be released falls back to slot 0 with fresh default
                // targets. If slot 0 cannot be released either, the action is dropped and the
                // result becomes null.
                if(!ableToOrder && ord.skillSlotID>0){
                    ord.skillSlotID=0;

                    Skill sk2 = c.GetSkillBySlot(ord.skillSlotID,c.isMirroring );
                    ableToOrder = sk2.CanBeReleasedByCharacter(c);
                    if(ableToOrder){
                        sk = sk2;
                        ord.targets = c.GetSkillBySlot(ord.skillSlotID,c.isMirroring).GetTargets(ord.characterID);
                    }

                }



                if(ableToOrder){
                    if(order.orderType==OrderType.Skill){
                        List<DoBuffResult> orderDependentDBR = new List<DoBuffResult>();
                        if(c.buffDicList.Count>0){
                            List<BuffType> buffOnC = c.buffDicList.Keys.ToList<BuffType>();
                            foreach(BuffType bType in buffOnC){    
                                List<Buff> bufflist = c.buffDicList[bType];
                                for(int i=bufflist.Count-1; i>=0; i--){
                                    Buff bf = bufflist[i];
                                    
                                    if(bf.triggerType == BuffTriggerType.EveryTurnBeforeAction){
                                        bf.DoBeforeAction(null,ar,battleManager.GPlayer.GetCurrentTurn());
                                        if(!bf.isPermernent){
                                            bf.duration--;
                                            if(bf.duration<=0){
                                                Debug.Log("行动前触发Buff本回合结束:"+bf.buffID+":"+bf.buffTip+" removed from bufflist");
                                                // RemoveBuff gets a null turn here, unlike the call
                                                // in the skipped-action branch, which passes
                                                // currentTurn.
                                                c.RemoveBuff(bf,ar,null,null);
                                            }
                                        }
                                    }
                                    
                                }
                            }
                        }
                    }
                    List<Character> selTargets = new List<Character>();
                    if(ord.targets == null){
                        Debug.Log("skill:"+sk.skillTable.name);
                        Debug.Log("target == null:"+ord.orderBuffType);
                        // Nothing is recorded in the turn in this case, and the order keeps the
                        // result object already linked to it.
                        return null;
                    }
                    foreach(int pos in ord.targets){
                        Character target = battleManager.GetCharacter(pos);
                        selTargets.Add(target); 
                    }
                    // isDead stays true when all targets are dead, and also when the list is
                    // empty. In that case Skill and Hitback orders pick new targets; for example,
                    // if targets [7] and slot 7 is dead, the skill chooses again.
                    bool isDead  = true;
                    foreach(Character ch in selTargets){
                        if(!ch.IsDead){isDead = false;break;}
                    }
                    
                    if(isDead){
                        if(order.orderType == OrderType.Skill ||order.orderType == OrderType.Hitback){
                            ord.targets = sk.GetTargets(c.PosID);
                            if(ord.targets==null)return null;
                            selTargets = new List<Character>();
                            foreach(int pos in ord.targets){
                                Character target = battleManager.GetCharacter(pos);
                                selTargets.Add(target); 
                            }
                        }
                    }

                    // The hit count comes from the skill table entry for this skill ID and level.
                    sk.ReleaseSkill(currentTurn,ord,ar,c,selTargets, SkillReader.GetInstance().GetTable((int)sk.sID,sk.lv).times_1);
                    int tempDmg = 0;
                    Buff tempGuardBuff = null;
                    //检测神话的全体攻击可以造成直死，如果可以 则优先创建守护

                    foreach(Order guardOrder in ord.childOrders){
                        //在保护系的时候 不会显示神话主动技的作用结果
                        if(guardOrder.orderType == OrderType.Athena){
                            CalculateOrderLogic(guardOrder);
                            if(guardOrder.ar== null)continue;
                            if(guardOrder.ar.oneTimeResultList == null)continue;
                            foreach(OneTimeResult otr in guardOrder.ar.oneTimeResultList){
                                foreach(CharacterResult cr in otr.chResultList){
                                    if(cr.aniType == AnimationType.ATK){
                                        tempDmg+=cr.damage;
                                    }
                                }
                            }
                            // Only the first selected target's HP is compared, so this assumes
                            // selTargets has at least one entry.
                            if(tempDmg >= selTargets[0].cAttribute.HP){
                                tempGuardBuff = selTargets[0].GetGuardBuffWhoIsQualified(ar);
                            if(tempGuardBuff != null)break;
                            }
                        
                        }
                    }

                    //神话 与被守护的角色生成技能
                    if(tempGuardBuff!=null){
                        // When a guard steps in, the MP cost of the first release is refunded
                        // before the skill is released again at the guard's creator. The original
                        // child orders are discarded, and the new ones are calculated with the
                        // position of the protected target.
                        c.cAttribute.MP = c.cAttribute.MP + ar.costMP;
                        tempGuardBuff.alreadyTriggered = true;
                        ord.childOrders.Clear();
                        int pos = selTargets[0].PosID;
                        ord.athenaAttackGuardPos = pos;
                        selTargets.Clear();
                        selTargets.Add(tempGuardBuff.buffCreator);
                        sk.ReleaseSkill(currentTurn,ord,ar,c,selTargets, SkillReader.GetInstance().GetTable((int)sk.sID,sk.lv).times_1);
                        foreach(Order childh in ord.childOrders){
                            childh.athenaAttackGuardPos = pos;
                            CalculateOrderLogic(childh);
                        }
                    }
                    //当有子指令时 将子指令添加到队列中。
                    foreach(Order childOrder in ord. childOrders){
                        currentTurn.AddOrderAtFront(childOrder);
                    }
                    
                    
                    if(ar.oneTimeResultList.Count==0){
                        Debug.LogError("oneTimeResultList count is 0:"+sk.sID+"."+c.Name+"/"+c.PosID+"/turn:"+turnIndex);
                    }
                    if(confusionUnActcualOrderType == BuffType.Chaos ||ord.orderBuffType == BuffType.Chaos){
                        ar.noActionBuff = BuffType.Chaos;
                    }
                
                    if(ord.passiveBuffCreatedFrom!=null){
                        DoBuffResult dbr1 = ord.passiveBuffCreatedFrom.CreateDoBuffResult(ord.passiveBuffCreatedFrom.buffCreator,ord.passiveBuffCreatedFrom.buffReceiver,0,null,true);
                        dbr1.showTime = ShowBuffResultTime.BeforeAction;
                        ar.passiveBuffShowList.Add(dbr1);
                    }
                    

                    //当前角色的行动是主动释放技能时，触发行动后扣血
                    if(order.orderType==OrderType.Skill){
                        if(c.buffDicList.Count>0){
                            List<BuffType> buffOnC = c.buffDicList.Keys.ToList<BuffType>();
                            foreach(BuffType bType in buffOnC){    
                                List<Buff> bufflist = c.buffDicList[bType];
                                for(int i=bufflist.Count-1; i>=0; i--){
                                    Buff bf = bufflist[i];
                                    
                                    if(bf.triggerType == BuffTriggerType.EveryTurnAfterAction){
                                        // An after-action buff applied during this same action
                                        // skips one tick: its flag is cleared instead of firing.
                                        if(bf.selfBuffJustAdded){
                                            bf.selfBuffJustAdded=false;
                                        }else{
                                            bf.DoAfterAction(null,ar,battleManager.GPlayer.GetCurrentTurn())  ;
                                            if(!bf.isPermernent){
                                                bf.duration--;
                                                if(bf.duration<=0){
                                                    Debug.Log("行动前触发Buff本回合结束:"+bf.buffID+":"+bf.buffTip+" removed from bufflist");
                                                    c.RemoveBuff(bf,ar,null,null);
                                                }
                                            }
                                        }
                                    }
                                    
                                }
                            }
                        }
                    }
                    Debug.Log("ar.sType:"+ ar.skill.sID);
                    // The result is recorded in the turn before durations are counted, so duration
                    // changes are added to a result that is already in the turn.
                    currentTurn.AddActionResult(ar);
                    
                }else{
                    ar = null;
                }
                if(ar!=null){
                    CountBuffDurationAfterAction(c,ar);
                }
            }
            // CurrentOrder is read here after any nested calls for child orders, which also assign
            // it.
            lastOrderCharID = -1;
            if(CurrentOrder.orderType==OrderType.Skill){
                lastOrderCharID = CurrentOrder.characterID;
            }

            if(ar!=null){
                // State snapshots are filled last, after every buff change from this action has
                // been applied.
                ar.FillStatesResult(battleManager);
            }
            return ar;
        }

        //===============================Protected==================
        protected void CountBuffDurationAfterAction(Character c1,ActionResult ar){
            BuffChangeAfterAction bc = null;
            if(c1.buffDicList.Count>0){
                List<BuffType> buffOnC1 = (c1.buffDicList.Keys.ToList<BuffType>());
                foreach(BuffType bType in buffOnC1){    
                    List<Buff> bufflist = c1.buffDicList[bType];
                    for(int i=bufflist.Count-1; i>=0; i--){
                        Buff bf = bufflist[i];
                        //获得buff表
                        g.txt.TXTFactory.TXTbuff bftb = BuffReader.GetInstance().GetTable(bf.buffID);
                        // A buff whose table row has turns_dec == 0 only counts down on the
                        // character's own Skill orders. If the buff has no table row, it counts
                        // down on any order.
                        if(bftb!=null && bftb.turns_dec ==0){//回合数不减少 则继续
                            if(ar.orderType != OrderType.Skill){
                                continue;
                            }
                        }
                        if(bf.triggerType != BuffTriggerType.EveryTurn
                        && bf.triggerType != BuffTriggerType.EveryTurnBeforeAction
                        && bf.triggerType != BuffTriggerType.EveryTurnAfterAction
                        && !bf.isPermernent){
                            // A buff added this action has its flag cleared. It skips this count
                            // only when turns_dec is 0; otherwise it still loses one turn, so
                            // duration 2 drops to 1 straight away.
                            if(bf.selfBuffJustAdded){
                                bf.selfBuffJustAdded = false;
                                if(bftb!=null && bftb.turns_dec ==0){
                                    continue;
                                }
                            }
                            bf.duration --;
                            if(bf.duration <=0 ){
                                c1.RemoveBuff(bf,ar,null,null);
                            }else{
                                bc = new BuffChangeAfterAction();
                                bc.changeType  = BuffChangeType.ChangeDuration;
                                // A separate Buff filled by CopyBuffDataFrom is recorded, not the
                                // live buff itself. It goes into the before-action or after-action
                                // list depending on presentTimeType.
                                bc.buff = BuffFactory.GetInstance().CreateBuff(bf.buffType);
                                bc.buff.CopyBuffDataFrom(bf);
                                if(bf.presentTimeType == BuffTimeType.BeforeAction){
                                    ar.buffChangeListBeforeAction.Add(bc);
                                }else{
                                    ar.buffChangeList.Add(bc);
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
