/*
 * Computes battle staging positions, effect anchors and attack animation names from skill data and
 * the slot layout held by SceneManager3D. Slots form rows of three (0-2, 3-5, 6-8, 9 upward) whose
 * middle slots are 1, 4, 7 and 10. Indices above 5 count as the enemy side. Attack positions are
 * points ahead of a slot transform, or averages of actors' attack points.
 */
using UnityEngine;
using legend;
using legend.util;
using legend.battle.logic;
using System.Collections.Generic;
using g;
using g.txt;

public class ScenePerformancePlugin 
{
	/// <summary>
	/// Both properties read through the singleton on each access, so the plugin keeps no state of
	/// its own.
	/// </summary>
	private List<Actor3D> actorList { get { return SceneManager3D.GetInstance().actorList; } }

    private Transform[] positions{ get{ return SceneManager3D.GetInstance().positions; } }

    /// <summary>
    /// Picks the spot the attacker runs to, by skill area type; every branch except RANDOM uses
    /// only the first result's receiver.
    /// </summary>
    public Vector3 CalculatorRunAttackPos(List<CharacterResult> chResultList,int characterID,TXTFactory.TXTskill skillTable)
	{
		Vector3 atkPos =  Vector3.zero;
		if(skillTable.type == (int)SkillFas.RANDOM)
		{
			int validCount = 0 ;
			foreach(CharacterResult result in chResultList)
			{
	            // Each receiver's attack point, given the attacker's slot position, is summed and
	            // then divided by the count, e.g. (2,0,0) and (4,0,0) average to (3,0,0).
	            atkPos += actorList[result.receiverID].TakeAttackPos(positions[characterID].position, true);
				validCount++;
			}
			Debug.Log("pos:"+atkPos+"/"+validCount);
			atkPos /= validCount;
		}
		else if(skillTable.type == (int)SkillFas.ROW || skillTable.type == (int)SkillFas.COLUMN || skillTable.type == (int)SkillFas.TRACE)
		{
			atkPos = GetMidPos(GetRowMidAtkPosIndex(chResultList[0].receiverID));
		}
		else if(skillTable.type == (int)SkillFas.LITTLE)
		{
			// LITTLE uses the column middle, e.g. receiver 9 maps to slot 6.
			atkPos = GetMidPos(GetColumnMidAtkPosIndex(chResultList[0].receiverID));
		}
		else if(skillTable.type == (int)SkillFas.ALL)
		{
			atkPos = GetMidPos(GetAllMidAtkPosIndex(chResultList[0].receiverID));
		}
		else
		{
			atkPos = actorList[chResultList[0].receiverID].TakeAttackPos(positions[characterID].position, false);
		}
		return atkPos;
	}

	public Vector3 CalculatorRunAttackPosLRange(ActionResult ar, TXTFactory.TXTskill skillTable)
	{
		Vector3 atkPos =  Vector3.zero;
		
		if(skillTable.type == (int)SkillFas.ALL)
		{
			return GetMidPos(GetAllMidAtkPosIndex(ar.oneTimeResultList[0].chResultList[0].receiverID),true);
		}
		else if(skillTable.type == (int)SkillFas.ROW || skillTable.type == (int)SkillFas.COLUMN)
		{
			return GetMidPos(GetRowMidAtkPosIndex(ar.oneTimeResultList[0].chResultList[0].receiverID),true);
        }
        else
        {
            // The default long-range spot lies 6.25 local units ahead of the target's slot.
            return positions[ar.oneTimeResultList[0].chResultList[0].receiverID].TransformPoint(Vector3.forward * 2.5f * 2.5f * 1.0f);
        }

	}

	//hard code get list
	public int GetAllMidAtkPosIndex(int index)
	{
		if(index < 6)
		{
			index = 1;
		}
		else
		{
			index = 7;
		}
		return index;
	}

	//hard code get list
	public int GetColumnMidAtkPosIndex(int index)
	{
		// Pairs slots three apart, such as 1 and 4 mapping to 1; any index outside 0-11 falls
		// through to 0.
		int resultIndex = 0;
		if(index == 3 || index == 0)
		{
			resultIndex = 0;
		}
		else if(index == 4 || index == 1)
		{
			resultIndex = 1;
		}
		else if(index == 5 || index == 2)
		{
			resultIndex = 2;
		}
		else if(index == 6 || index == 9)
		{
			resultIndex = 6;
		}
		else if(index == 7 || index == 10)
		{
			resultIndex = 7;
		}
		else if(index == 8 || index == 11)
		{
			resultIndex = 8;
		}
		return resultIndex;
	}
	
	//te get row mid atk position index
	public int GetRowMidAtkPosIndex(int index)
	{
		int resultIndex = 0;
		if(index < 3 )
		{
			resultIndex = 1;
		}
		else if(index < 6)
		{
			resultIndex = 4;
		}
		else if(index < 9)
		{
			resultIndex = 7;
		}
		else 
        {
            resultIndex = 10;
        }
		return resultIndex;
	}

	private Vector3 GetMidPos(int posIndex, bool isLRange = false)
	{
        if (isLRange == false)
        {
            // 1.414 × 2.5 puts the melee point about 3.54 local units along the slot's forward
            // axis; the long-range variant uses 2.214 × 2.5, about 5.54.
            return positions[posIndex].TransformPoint(Vector3.forward * 1.414f * 2.5f * 1.0f);
        }
        else
        {
            return positions[posIndex].TransformPoint(Vector3.forward * 2.214f * 2.5f * 1.0f);
        }
	}

	//effect position
	public Vector3 GetEffectRowAndAllPos(TargetChooseType type, int posIndex)
	{
		Vector3 effectTempPos = Vector3.zero;
		// For whole-side targets the anchor is the midpoint of that side's two middle slots, e.g.
		// slots 1 and 4 for indices below 6.
		if(type == TargetChooseType.AlliesAll || type == TargetChooseType.EnemyAll)
		{
			if(posIndex < 6)
			{
				effectTempPos = (positions[1].position + positions[4].position) / 2;
			}
			else
			{
				effectTempPos = (positions[7].position + positions[10].position) / 2;
			}
		}
		else
		{
			effectTempPos = positions[GetRowMidAtkPosIndex(posIndex)].position;
		}
		return effectTempPos;
	}
	
	//get animation name
	public string GetAnimationName(int characterID, SkillID sID)
	{
		TXTFactory.TXTskilleffect skillEffect =  SceneManager3D.GetInstance().GetSkillEffectTable(actorList[characterID],(int)sID);
		// The clip name is "attack0" followed by the table's animation ID, e.g. ID 2 gives
		// "attack02".
		string animationName = "attack0" + skillEffect.animation_id;
		return animationName;
	}

	public string GetAnimationName(ActionResult ar)
	{
		TXTFactory.TXTskilleffect skillEffect =  SceneManager3D.GetInstance().GetSkillEffectTable(actorList[ar.characterID],(int)ar.skill.sID);
		string animationName = "attack0" + skillEffect.animation_id;
        if (ar.skill.IsChargeAttack())
        {
            // Charge attacks use the variant clip, e.g. "attack02_3".
            animationName += "_3";
        }
		return animationName;
	}

	//is enemy
	public bool IsEnemy(int id)
	{
		if(id >5)
			return true;
		return false;
	}

}
