/*
 * Places an enemy behind its slot along +Z and sends it to the slot: 8 units back with 2 passed to
 * MoveToTargetPos for NORNMAL, 24 units with 6 for any other type.
 */
using UnityEngine;

public class Enemy3D : Actor3D
{
	public override void MoveAppear(Actor3D.AppearType appearType)
	{
		if (appearType == Actor3D.AppearType.NORNMAL)
		{
			base.GetTransform().position = M_SceneManager3D.positions[base.character.PosID].position + Vector3.forward * 8f;
			this.MoveToTargetPos(M_SceneManager3D.positions[base.character.PosID].position, 2f);
		}
		else
		{
			base.GetTransform().position = M_SceneManager3D.positions[base.character.PosID].position + Vector3.forward * 24f;
			this.MoveToTargetPos(M_SceneManager3D.positions[base.character.PosID].position, 6f);
		}
	}
}
