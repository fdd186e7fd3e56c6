/*
 * Chooses the skill and targets for a character's action. Enemy characters draw a releasable skill
 * by table weight and retry once if that skill finds no targets. Other characters go through
 * stages in order. First they try to finish or badly hurt an opponent below a dying-HP ratio. Next
 * they heal if an ally is below a first-aid ratio. Last they prune the weights and draw a skill at
 * random. Both weight arrays are instance fields reused across calls and reset at the start of
 * each CreateOrder.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static g.txt.TXTFactory;
using g.formula;
using g.utils;

namespace legend.battle.logic
{ 
    /**
     * 按照权重计算order
     * */
    public class OrderAIByWeight : IOrderAI
    {
        /// <summary>
        /// Per-slot weights read from the AI table on each call, indexed by skill slot 0..3.
        /// </summary>
        protected int[] SkillWeightTable ={0,0,0,0};
        /// <summary>
        /// Working weights for this call. A slot keeps its table weight only if its skill can be
        /// released now, and later stages may set it to zero. CreateOrderEnemy receives this same
        /// array and changes it.
        /// </summary>
        protected int[] skillWeight = { 0, 0, 0, 0 };

        public OrderAIByWeight()
        { 
        }

        /// <summary>
        /// Does nothing, because this strategy reads its tables from the character on every
        /// CreateOrder call.
        /// </summary>
        public void Init(int aiID)
        {

        }

        #region 创建指令

        /**
         * 创建指令，该方法处理指令。
         * */
        public Order CreateOrder(int charID, BattleManager battleManager)
        {
            Order order = new Order();
            order.characterID = charID;

            List<int> skillList = new List<int>();
            Character chara = battleManager.GetCharacter(charID);
            // The mirroring flag is passed on every skill lookup, so the count and the slots come
            // from the same skill set.
            int skillCount = chara.GetSkillCount(chara.isMirroring);

            //清空权重
            for (int i = 0; i < 4; i++)
            {

                // The reset is needed because the arrays are fields; without it, weights from the
                // previous call would remain.
                skillWeight[i] = 0;

            }


            //根据角色提供的信息，选择技能权重以及权重表

            TXTcharacter tchara = CharacterReader.GetInstance().GetTable((int)chara.cType);
            int aiTableID = tchara.ai_id;
            ConstantCharacterAbilityType charType = (ConstantCharacterAbilityType)tchara.type;
            TXTai taiTable = AIReader.GetInstance().GetTable(aiTableID);

            SkillWeightTable[0] = taiTable.skill1_weight;

            SkillWeightTable[1] = taiTable.skill2_weight;

            // Slot 2 gets a fixed weight instead of a table value. When releasable, it outweighs
            // the table weights unless those are of similar size.
            SkillWeightTable[2] = 9999999;


            SkillWeightTable[3] = taiTable.skill4_weight;


            // skillList ends up holding the releasable slot numbers in ascending order, and every
            // later stage chooses only from it.
            for (int i = 0; i < skillCount; i++)
            {
                
                Skill skill=  chara.GetSkillBySlot(i,chara.isMirroring);
                if (skill.CanBeReleasedByCharacter(chara))
                {
                    skillWeight[i] = SkillWeightTable[i];

                    skillList.Add(i);
                }
               
            }
            
            int cnt = skillList.Count;

           //检查敌我
            if (chara.IsEnemy())
            {
                // Enemies skip all of the kill and heal logic below.
                return CreateOrderEnemy(order, chara, skillWeight, skillList, battleManager);
            }

            List<Character> characterList = battleManager.GetCharacterList();
            bool isAttack = false;
            // These three arrays are indexed by position ID, so positions are expected to lie in
            // 0..11.
            bool[] isTargetIsDeadCanBeKilledByThroughAttack = new bool[12];
            for (int i = 0; i < 12; i++)
            {
                isTargetIsDeadCanBeKilledByThroughAttack[i] = false;
            }

            int[] tmpHP =new int[12];
            int[] maxAttackList = new int[12];
            fix64[] maxAttackListPercent = new fix64[12];


           // The formula result is read as per mille. A result of 300 gives a threshold of 0.3, so
           // only opponents below 30% of max HP count as dying.
           fix64 attackDyingRate = GFormula.runIntFormula(ConstantData.Frm_AI_DyingRate_Normal)/(fix64)1000;
     
            //预计只有竞技场、世界赛的对战不是打最大的怪胖子
            if (battleManager.battleManagerData.BattleType == 12 || battleManager.battleManagerData.BattleType == 11 || battleManager.battleManagerData.BattleType == 71 || battleManager.battleManagerData.BattleType == 72)
            {
                // These battle types use the arena formula instead.
                attackDyingRate = GFormula.runIntFormula(ConstantData.Frm_AI_DyingRate_Arena)/(fix64)1000;
            }

            // Stays true when every living opponent is a fat guy, and also when no opponent is
            // alive.
            bool hasOnlyFatGuy = true;
            foreach (Character chara1 in characterList)
            {
                if (chara1.IsDead)
                {
                    continue;
                }

                if (chara1.IsSameTeam(chara))
                {
                    continue;
                }

                if (chara1.IsFatGuy() == false)
                {
                    hasOnlyFatGuy = false;
                    break;
                }
            }

            if (hasOnlyFatGuy)
            {
                // A threshold of 2 lets any opponent whose HP is below twice its max HP count as
                // dying, so the kill search covers all of them.
                attackDyingRate = 2;
            }


            
            foreach (Character chara1 in characterList)
            {

                if (chara1.IsDead)
                {
                    continue;
                }

                if (chara1.IsSameTeam(chara))
                {
                    continue;
                }

                // Only dying opponents are scored. For each one, the loop below finds the
                // releasable enemy-targeting skill with the highest estimated damage.
                if ( ((fix64)chara1.cAttribute.HP / (fix64)chara1.cAttribute.value[CharAttrType.MaxHP]) < attackDyingRate)
                {
                    int maxDmg = 0;
                    foreach (int skillt in skillList)
                    {
                        Skill sk1 = chara.GetSkillBySlot(skillt,chara.isMirroring);
                        
                        // Skills that do not target enemies cannot help kill, so they are skipped.
                        if (sk1.GetTargetChooseType() != TargetChooseType.EnemySingle &&
                           sk1.GetTargetChooseType() != TargetChooseType.EnemyAll &&
                           sk1.GetTargetChooseType() != TargetChooseType.EnemyAnyColumn &&
                           sk1.GetTargetChooseType() != TargetChooseType.EnemyAnyRow &&
                           sk1.GetTargetChooseType() != TargetChooseType.EnemyFrontRow &&
                           sk1.GetTargetChooseType() != TargetChooseType.EnemyBackRow &&
                           sk1.GetTargetChooseType() != TargetChooseType.EnemyAnyOneInFrontRow &&
                           sk1.GetTargetChooseType() != TargetChooseType.EnemyAnyOneInBackRow &&
                           sk1.GetTargetChooseType() != TargetChooseType.EnemyRandomSingle &&
                           sk1.GetTargetChooseType() != TargetChooseType.EnemyRandomSingleInBackRow &&
                           sk1.GetTargetChooseType() != TargetChooseType.EnemyRandomThree &&
                           sk1.GetTargetChooseType() != TargetChooseType.EnemyRandomTwo &&
                           sk1.GetTargetChooseType() != TargetChooseType.EnemySelectOneRandomOne &&
                            sk1.GetTargetChooseType()!=TargetChooseType.EnemySingleAnotherAttackLowestHPAfterKill

                            ) continue;

                        // The divisor turns the damage of random-target skills into an expected
                        // share. Example: EnemyRandomThree with 6 selectable targets gives 6/3 =
                        // 2, halving the estimate. With 2 targets, 2/3 is below 1 and is raised to
                        // 1.
                        List<int> sktargets = sk1.GetAllTargetsThatCouldBeSelected(chara.PosID);
                        fix64 sk1DmgDivID = (fix64)1;

                        if (sk1.GetTargetChooseType() == TargetChooseType.EnemyRandomSingle ||
                           sk1.GetTargetChooseType() == TargetChooseType.EnemyRandomSingleInBackRow)
                        {

                            sk1DmgDivID = (fix64)sktargets.Count;

                        }

                        else if (sk1.GetTargetChooseType() == TargetChooseType.EnemyRandomThree)
                        {

                            sk1DmgDivID = ((fix64)(sktargets.Count)) / (fix64)(3);

                        }

                        else if (sk1.GetTargetChooseType() == TargetChooseType.EnemyRandomTwo)
                        {

                            sk1DmgDivID = ((fix64)sktargets.Count) / (fix64)(2);

                        }

                        if (sk1DmgDivID < (fix64)1)
                        {
                            sk1DmgDivID = 1;
                        }



                        // Skipped when this skill cannot reach the current opponent.
                        if (sktargets.Contains(chara1.PosID))
                        {
                            // The estimate is simulated damage times the skill's times_1 value,
                            // divided by the divisor and truncated to int.
                            int skillDmg = (int)(((fix64)chara.GetSimulateDamage(chara1, sk1) * (fix64)sk1.skillTable.times_1) / sk1DmgDivID);
                            if (skillDmg > maxDmg)
                            {
                                maxDmg = skillDmg;
                                // The flag is set for any positive estimate that beats the
                                // previous best, not only for lethal ones. Whether the hit kills
                                // is judged later from tmpHP.
                                isTargetIsDeadCanBeKilledByThroughAttack[chara1.PosID] = true;//能打死
                                maxAttackList[chara1.PosID] = skillt;
                                tmpHP[chara1.PosID] = chara1.cAttribute.HP - skillDmg;
                                maxAttackListPercent[chara1.PosID] = (fix64)skillDmg / (fix64)chara1.cAttribute.value[CharAttrType.MaxHP];
                                isAttack = true;
                            }
                        }
                    }
                }
            }



            //检查能否秒杀
            int killAll = int.MaxValue;
            // killAll and targetID track the scored opponent with the lowest HP left after its
            // best hit. maxPercent and targetID2 track the opponent losing the largest share of
            // max HP.
            fix64 maxPercent = 0;
            int targetID = -1;
            int targetID2 = -1;

            if (isAttack)
            {
                // Example: A ends at -50 HP after losing 40%, and B ends at 200 HP after losing
                // 60%. targetID becomes A and targetID2 becomes B.
                for (int i = 0; i < 12; i++)
                {
                    if (isTargetIsDeadCanBeKilledByThroughAttack[i])
                    {
                        if (tmpHP[i] < killAll)
                        {
                            killAll = tmpHP[i];
                            targetID = i;
                        }
                        if (maxAttackListPercent[i] > maxPercent)
                        {
                            maxPercent = maxAttackListPercent[i];
                            targetID2 = i;
                        }
                    }
                }

                // Support characters skip this stage. Their damaging skills may still aim at
                // targetID after the random draw.
                if (charType != ConstantCharacterAbilityType.Sup)
                {
                    // Remaining HP of zero or less means the best hit is expected to kill, so that
                    // opponent is targeted.
                    if (killAll <= 0)
                    {
                        order.skillSlotID = maxAttackList[targetID];

                        Character chara1 = battleManager.GetCharacter(targetID);
                        // Against an opponent holding HolyShield, the basic slot 0 is used instead
                        // when it can reach the target.
                        if (chara1.HasBuff(BuffType.HolyShield))
                        {
                            if (order.skillSlotID != 0)
                            {
                                Skill gongji = chara.GetSkillBySlot(0,chara.isMirroring);
                                List<int> posIDs = gongji.GetAllTargetsThatCouldBeSelected(chara.PosID);
                                if (posIDs.Contains(chara1.PosID))
                                {
                                    order.skillSlotID = 0;
                                }
                            }
                        }
                        Skill currSkillt = chara.GetSkillBySlot(order.skillSlotID,chara.isMirroring);
                        // GetTargetsManually builds the skill's target set around the chosen
                        // position.
                        order.targets = currSkillt.GetTargetsManually(targetID, chara.PosID);
                        return order;
                    }
                    else
                    {//非能够秒杀的删除技能权重 ，外加是否节省法力

                        // No kill is expected, so the character attacks the opponent that loses
                        // the largest share of max HP.
                        order.skillSlotID = maxAttackList[targetID2];
                        if (order.skillSlotID != 0)
                        {
                            Character chara1 = battleManager.GetCharacter(targetID2);
                            // meiyou stays 100 unless MP is below 50; then a random draw below 20
                            // also sends the character to the basic slot 0, as HolyShield on the
                            // target does.
                            int meiyou = 100;
                            if (chara.cAttribute.MP < 50)
                            {
                                meiyou = battleManager.GetRandomG().nextInt(0, 100);

                            }
                            if (chara1.HasBuff(BuffType.HolyShield) || meiyou < 20)
                            {
                             
                                    Skill gongji = chara.GetSkillBySlot(0,chara.isMirroring);
                                    List<int> posIDs = gongji.GetAllTargetsThatCouldBeSelected(chara.PosID);
                                    if (posIDs.Contains(chara1.PosID))
                                    {
                                        order.skillSlotID = 0;
                                        UnityEngine.Debug.LogError("圣盾或节省法力");
                                    }
                        
                            }
                        }
                       
                            Skill currSkillt = chara.GetSkillBySlot(order.skillSlotID,chara.isMirroring);
                            order.targets = currSkillt.GetTargetsManually(targetID2, chara.PosID);
                            return order;
                        

                    }

                }
   
            }
            
            // Heal stage, reached only when no attack order was returned above.
            int healedTargetID = -1;
            int maxshuliang = -1;
            bool shuliqiudaede = false;
            bool heal1SkillSlotID = false;
            // Starts above any possible HP ratio, so the first ally found under the first-aid
            // threshold always becomes the lowest.
            fix64 dylllx=100;
            int shuliqiudaedetargetid1=-1;

            int[] hpout = new int[12];
            for (int i = 0; i < 12; i++)
            {
                hpout[i] = 0;
            }

            // Scans living allies that are not under Stone. hpout marks those below the first-aid
            // ratio, and shuliqiudaedetargetid1 keeps the lowest of them. heal1SkillSlotID records
            // whether any ally is below the no-heal ratio.
            for (int i = 0; i < characterList.Count; i++)
            {

                if (characterList[i].IsDead || !(characterList[i].IsSameTeam(chara)) || (characterList[i].HasBuff(BuffType.Stone)))
                {
                    continue;
                }

                fix64 cur_sHP = (fix64)characterList[i].cAttribute.HP / (fix64)characterList[i].cAttribute.value[CharAttrType.MaxHP];


                if (cur_sHP < ((fix64)GFormula.runIntFormula(ConstantData.Frm_AI_FirstAid)/(fix64)1000))
                {
                    hpout[characterList[i].PosID] = 1;
                    if (cur_sHP < dylllx)
                    {

                        shuliqiudaedetargetid1 = characterList[i].PosID;
                        dylllx = cur_sHP;
                        shuliqiudaede = true;
                    }
                }

                if ((fix64)characterList[i].cAttribute.HP / (fix64)characterList[i].cAttribute.value[CharAttrType.MaxHP] < ((fix64)GFormula.runIntFormula(ConstantData.Frm_AI_NoHeal)/(fix64)1000))
                {
                    heal1SkillSlotID = true;
                }

                
            }

            if (shuliqiudaede)
            {

                // Scores each releasable healing skill as health_factor times the number of marked
                // allies its targets would cover around the lowest ally; the highest score wins.
                // Example: factor 2 covering 3 marked allies scores 6 and beats factor 5 covering
                // 1.
                foreach (int kk in skillList)
                {
                    Skill kssl = chara.GetSkillBySlot(kk,chara.isMirroring);
                    int skillshul = 0;
                    List<int> targs = null;

                    // tag_health picks the handling: 0 skips the skill, 2 requires the lowest ally
                    // to be selectable, 3 is skipped, and other values always build targets around
                    // the lowest ally.
                    if (kssl.skillTable.tag_health == 0) //不是治疗技能
                    {
                        continue;
                    }

                    if (kssl.skillTable.tag_health == 2) //单独优先复活
                    {
                        if (kssl.GetAllTargetsThatCouldBeSelected(chara.PosID).Contains(shuliqiudaedetargetid1) == false)
                        {

                            continue;
                        }

                        Character tc11 = battleManager.GetCharacter(shuliqiudaedetargetid1);
                        fix64 c_sHP = (fix64)tc11.cAttribute.HP / (fix64)tc11.cAttribute.value[CharAttrType.MaxHP];
                        if (c_sHP < ((fix64)GFormula.runIntFormula(ConstantData.Frm_AI_FirstAid)/(fix64)1000))
                        {

                            targs = kssl.GetTargetsManually(shuliqiudaedetargetid1, chara.PosID);
                        }
                    }
                    else if (kssl.skillTable.tag_health == 3)//单独优先治疗前排
                    {
                        continue;
                    }
                    else
                    {
                        targs = kssl.GetTargetsManually(shuliqiudaedetargetid1, chara.PosID);
                    }
                    foreach (int kkxx in targs)//搜索满足tag的技能内包括的技能加成数量 可能复活前 治疗血量高的友军  选择治疗多人技能 

                    {
                        if (hpout[kkxx] == 1)
                        {
                            skillshul++;

                        }
                    }

                    // maxshuliang starts at -1, so a healing skill that scores 0 can still be
                    // chosen when none scores higher.
                    if (kssl.skillTable.health_factor * skillshul > maxshuliang)
                    {
                        healedTargetID = kk;
                        maxshuliang = kssl.skillTable.health_factor * skillshul;

                    }

                }

            }

            // Heals only when some ally is below the first-aid ratio and a healing skill was
            // scored.
            if (shuliqiudaede && healedTargetID != -1)
            {
                Skill av = chara.GetSkillBySlot(healedTargetID,chara.isMirroring);
                order.skillSlotID = healedTargetID;
                order.targets = av.GetTargetsManually(shuliqiudaedetargetid1, chara.PosID);
                return order;
            }


            //从权重表随机选择技能
            for (int i = skillList.Count - 1; i >= 0; i--)
            {
                Skill skill= chara.GetSkillBySlot(skillList[i],chara.isMirroring);
                if (skill.skillTable.tag_health == 1 || skill.skillTable.tag_health == 2) //复活优先
                {
                    if (heal1SkillSlotID == false)
                    {
                        skillWeight[skillList[i]] = 0;
                    }
                }
                else if (skill.skillTable.ai_tag == 3 || skill.skillTable.ai_tag == 50) //控制Buff ai_tag 优先
                {
                    List<int> targets = skill.GetAllTargetsThatCouldBeSelected(charID);
                    if (targets.Count > 0)
                    {
                        if (skill.CheckBuffTarget(targets) == false)
                        {
                            skillWeight[skillList[i]] = 0;
                        }
                    }
                    else
                    {
                        skillWeight[skillList[i]] = 0;
                    }
                }




                if (skill.skillTable.type == 29) //狂化技能
                {
                    int currAlive = battleManager.GetAliveMembers(charID);
                    if (currAlive == 1)
                    {
                        skillWeight[skillList[i]] = 0;
                        
                    }

                    //如果，只有自己，并且是由狂化技能，权重 = 0
                }

            }
            
            // Weighted draw. Example with slot 0 = 30, slot 3 = 70 and the others 0: the total is
            // 100, and a draw of 45 passes slot 0 (sum 30) and stops at slot 3 (sum 100).
            // Zero-weight slots are skipped; if nothing matches, skillSlotID keeps its default of
            // 0.
            cnt = skillList.Count;
            if (cnt > 0)
            {
                GRandom res = battleManager.GetRandomG();

                int totalWeight = 0;//总权重
                // Summing all four entries counts only releasable slots, because the reset left
                // the others at 0.
                for (int i = 0; i < 4; i++)
                {
                    totalWeight += skillWeight[i];
                }
                int rand1 = res.nextInt(0, totalWeight);
                int currSum = 0;

                fix64 skillDivPercent = (fix64)(100) /  (fix64)(cnt);
                
                for (int i = 0; i < cnt; i++)
                {
                    if (skillWeight[skillList[i]] != 0)
                    {
                        
                        currSum += skillWeight[skillList[i]];
                        if (rand1 <= currSum)
                        {
                            order.skillSlotID = skillList[i];
                            break;
                        }
                    }
                }

                Skill skill = chara.GetSkillBySlot(order.skillSlotID,chara.isMirroring);

                // isAttack can only be true here for support characters, since the others returned
                // above. A damaging skill is then aimed at the opponent with the lowest HP after
                // the hit, if the skill can reach that opponent.
                if (charType == ConstantCharacterAbilityType.Sup && skill.skillTable.damage > 0)//，如果是辅助角色，且会造成血量伤害。那么把技能范围内最胖的怪干死 那对攻击的目标要做筛选了
                {
                    if (isAttack)//制定能打死最胖敌人的技能
                    {
                        List<int> posIDs = skill.GetAllTargetsThatCouldBeSelected(order.characterID);
                        if (posIDs.Contains(targetID))
                        {
                            order.targets = skill.GetTargetsManually(targetID, order.characterID);
                            return order;
                        }

                    }

                }

                // Otherwise the skill chooses its own targets.
                order.targets = skill.GetTargets(order.characterID);

                return order;


            }


            // Reached only when no skill is releasable, and callers then receive null.
            return null;

        }

        //根据权重表，从能够施放的技能里选择一个技能
        //编号
        protected int GetSkillIDByWeight(int[] skillWeight, List<int> canReleaseSkillList, BattleManager battleManager)
        {
            // Uses the same draw as CreateOrder, walking the releasable slots and adding weights
            // until the running sum reaches the random value. Returns 0 when the list is empty or
            // no slot is reached.
            int cnt = canReleaseSkillList.Count;
            if (cnt > 0)
            {
                GRandom res = battleManager.GetRandomG();

                int totalWeight = 0;//总权重
                for (int i = 0; i < 4; i++)
                {
                    totalWeight += skillWeight[i];
                }
                int rand1 = res.nextInt(0, totalWeight);
                int currSum = 0;

                fix64 skillDivPercent = (fix64)(100) / (fix64)(cnt);

                for (int i = 0; i < cnt; i++)
                {
                    if (skillWeight[canReleaseSkillList[i]] != 0)
                    {

                        currSum += skillWeight[canReleaseSkillList[i]];
                        if (rand1 <= currSum)
                        {
                            return canReleaseSkillList[i];
                        }
                    }
                }
            }
            return 0;
        }


        /*
         * 敌方的ai，
         * */
        public Order CreateOrderEnemy(Order order, Character c, int[] skillWeight, List<int> canReleaseSkillList, BattleManager battleManager)
        {
            int cnt = canReleaseSkillList.Count;
            
            // Draws a slot. If that skill finds no targets, its weight is zeroed in the shared
            // array and one more draw is made. The second result is returned even if its targets
            // are also null.
            order.skillSlotID = GetSkillIDByWeight(skillWeight, canReleaseSkillList, battleManager);

            Skill skill = c.GetSkillBySlot(order.skillSlotID,c.isMirroring);

            order.targets = skill.GetTargets(order.characterID);

            //删除权重
            if (order.targets == null)
            {
                int seed = order.skillSlotID;
                skillWeight[seed] = 0;
                order.skillSlotID = GetSkillIDByWeight(skillWeight, canReleaseSkillList, battleManager);
                skill = c.GetSkillBySlot(order.skillSlotID,c.isMirroring);
                order.targets = skill.GetTargets(order.characterID);
            }



            return order;
        }

        #endregion

    }
}
