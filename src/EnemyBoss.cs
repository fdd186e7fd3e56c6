/*
 * Boss actor with a 360x720 role rect that appears at its slot without moving in.
 */
using UnityEngine;

public class EnemyBoss : Actor3D
{
	public EnemyBoss()
	{
		this.mRoleRectX = 360;
		this.mRoleRectY = 720;
	}

	public override void MoveAppear(Actor3D.AppearType appearType)
	{
		base.GetTransform().position = M_SceneManager3D.positions[base.character.PosID].position;
	}
}
