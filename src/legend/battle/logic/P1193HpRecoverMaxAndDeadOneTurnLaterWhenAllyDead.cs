/*
 * Passive that, on creation, flags which other characters on the creator's six-slot side are
 * alive; no other hook is overridden here.
 */
namespace legend.battle.logic
{
    /// <summary>
    /// Passive: 队伍中每存在一个其他伙伴都会提升HP回复量，其他伙伴死亡后一回合该伙伴的HP会HP会立即回复为Max，而该某伙伴的HP会变成1。
    /// </summary>
    public class P1193HpRecoverMaxAndDeadOneTurnLaterWhenAllyDead : Buff
    {
        /// <summary>
        /// One flag per slot of the side, indexed by offset within the side; the creator's own slot
        /// stays 0.
        /// </summary>
        public int[] alliesRecoverRecord = new int[6];

        public P1193HpRecoverMaxAndDeadOneTurnLaterWhenAllyDead()
        {
        }

        public override void SetTriggerType()
        {
            triggerType = BuffTriggerType.NoTrigger;
        }

        public override void DoWhenCreated(CharacterResult cr, ActionResult ar, Turn turn)
        {
            //记录每个伙伴是否存在
            int index = 0;
            // Side bounds come from integer division: PosID 8 scans slots 6 through 11 and writes
            // indexes 0 through 5.
            for (int i = buffCreator.PosID / 6 * 6; i < (buffCreator.PosID / 6 + 1) * 6; i++)
            {
                if (!battleManager.GetCharacter(i).IsDead && i != buffCreator.PosID)
                {
                    alliesRecoverRecord[index] = 1;
                }
                index++;
            }
        }
    }
}
