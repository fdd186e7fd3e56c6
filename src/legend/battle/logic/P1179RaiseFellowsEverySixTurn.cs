/*
 * Periodic summon. Before every turn whose ID is a multiple of buffRangeValue, each empty or dead
 * slot among the first three positions of the creator's block of six is filled with
 * RaiseNewCharacter(5011, slot). The new character's stats are scaled from the creator's base
 * stats. Each summon is reported through a result added at the start of the turn.
 */
using legend.battle.logic;
using static g.txt.TXTFactory;
using System.Collections.Generic;

namespace legend.battle.logic {
    public class P1179RaiseFellowsEverySixTurn : Buff {
        public P1179RaiseFellowsEverySixTurn() : base() {

        } 

        public override void SetTriggerType() {
            this.triggerType = BuffTriggerType.EveryTurn;
            this.presentRebornWhenTurnStart = true;
        }

        public override void DoBeforeTurn(CharacterResult cr, ActionResult ar, Turn turn) {
            // buffRangeValue is the period and must not be zero: with 6, turns 6, 12 and 18
            // trigger.
            if(turn.turnID%this.buffRangeValue==0) {
                List<Character> list = battleManager.GetCharacterList();
                // PosID is rounded down to a multiple of 6: PosID 8 gives 6, so slots 6, 7 and 8
                // are checked; PosID 3 gives 0, so slots 0 to 2 are checked.
                int startnumber = buffCreator.PosID/6*6;
                for(int i=startnumber;i<startnumber+3;i++) {
                    // The character list is indexed by position and may hold null for an empty
                    // slot.
                    if (list[i] == null || list[i].IsDead) {
                        Character raisefellow = battleManager.RaiseNewCharacter(5011, i);
                        // MaxHP is scaled by y, and the four main stats below by z, through
                        // MathHelper.ThousandPercentage; the three level stats are copied
                        // unchanged.
                        raisefellow.cAttribute.baseValue[CharAttrType.MaxHP] = MathHelper.ThousandPercentage(buffCreator.cAttribute.baseValue[CharAttrType.MaxHP], this.y);
                       
                        raisefellow.cAttribute.baseValue[CharAttrType.Strength] = MathHelper.ThousandPercentage(buffCreator.cAttribute.baseValue[CharAttrType.Strength], this.z);
                        raisefellow.cAttribute.baseValue[CharAttrType.Defence] = MathHelper.ThousandPercentage(buffCreator.cAttribute.baseValue[CharAttrType.Defence], this.z);
                        raisefellow.cAttribute.baseValue[CharAttrType.Intelligent] = MathHelper.ThousandPercentage(buffCreator.cAttribute.baseValue[CharAttrType.Intelligent], this.z);
                        raisefellow.cAttribute.baseValue[CharAttrType.Resistence] = MathHelper.ThousandPercentage(buffCreator.cAttribute.baseValue[CharAttrType.Resistence], this.z);

                        raisefellow.cAttribute.baseValue[CharAttrType.CriticalRateLevel] = buffCreator.cAttribute.baseValue[CharAttrType.CriticalRateLevel];
                        raisefellow.cAttribute.baseValue[CharAttrType.AccuracyLevel] = buffCreator.cAttribute.baseValue[CharAttrType.AccuracyLevel];
                        raisefellow.cAttribute.baseValue[CharAttrType.DodgeLevel] = buffCreator.cAttribute.baseValue[CharAttrType.DodgeLevel];

                        // HP is set after MaxHP is written, so the summon starts at its new
                        // maximum.
                        raisefellow.cAttribute.HP = raisefellow.cAttribute.baseValue[CharAttrType.MaxHP];

                        DoBuffResult dbr = this.CreateDoBuffResult(buffCreator, buffReceiver, i, null, false);
                        // The result is built for the creator; its buff's receiver is then swapped
                        // to the summon and given slot i, so the result refers to the new
                        // character.
                        dbr.buff.buffReceiver = raisefellow;
                        dbr.buff.buffReceiver.PosID = i;
                        turn.AddBuffResultAtStart(dbr);
                    }
                }
            }
        }
    }
}
