/*
 * Collects the outcome of one attack that may hit several targets, with one CharacterResult per
 * receiver position. Each result is created with the attack's time and skill type, so time must be
 * set before results are created, since each new result copies it.
 */
using System.Collections.Generic;
using System.Security.AccessControl;
using UnityEngine;
namespace legend.battle.logic
{
    // 这是一次攻击。可能包括多个目标。
    public class OneTimeResult
    {
        public int characterID;
        public int time;
        public SkillID sType;
        public List<CharacterResult> chResultList;
        public OneTimeResult(int cID, SkillID sID)
        {
            characterID = cID;
            sType = sID;
            chResultList=new List<CharacterResult>();
        }

        /// <summary>
        /// Returns the first result whose receiverID equals posID, or null when that position has
        /// no result yet.
        /// </summary>
        public CharacterResult GetCharacterResult(int posID)
        {
            foreach (var chResult in chResultList)
            {
                if (chResult.receiverID == posID)
                {
                    return chResult;
                }
            }
            return null;
        }

        /// <summary>
        /// Starts the result as Beaten with zero damage and adds it to the list. It does not look
        /// for an existing entry for the same position, so calling it twice gives duplicates.
        /// </summary>
        public CharacterResult CreateNewCharacterResult(int posID)
        {   
            CharacterResult cr = new CharacterResult();
            cr.whichTime = time;
            cr.receiverID = posID;
            cr.skillType = sType;
            cr.damage = 0;
            cr.aniType = TargetAniType.Beaten;
            chResultList.Add(cr);
            return cr;
        }
    }
}

public class StatesAfterActionResult
{
    public int hp;
    public int mp;
    public int shield;
}
