/*
 * Flies a projectile toward a fixed target point along a bending path, one step per frame in a
 * coroutine started from Start. On arrival it reports the hit through the IHitProcess given to
 * SetHitInterface and destroys its own GameObject. Without SetHitInterface the object is destroyed
 * with no report, and the coroutine stops silently whenever ar is null.
 */
using System;
using UnityEngine;

public class CurveShoot : MonoBehaviour
{
	[HideInInspector]
	public Vector3 target;

	private float distanceToTarget;

	[HideInInspector]
	public bool reachPos;

	public legend.battle.logic.OneTimeResult otr;

	public Vector3 bornPos;

	public int index;

	public int times;

	public legend.battle.logic.ActionResult ar;

	private legend.battle.logic.IHitProcess hitProcess;

	public float speed = 10f;

	private bool move = true;

	public float angelmodu = 30f;

	public void SetHitInterface(legend.battle.logic.IHitProcess iHP)
	{
		this.hitProcess = iHP;
	}

	private void Start()
	{
		this.distanceToTarget = Vector3.Distance(base.transform.position, this.target);
		if (this.bornPos.x != 0f)
		{
			base.transform.position += this.bornPos;
		}
		base.StartCoroutine(this.Shoot());
	}

	private System.Collections.IEnumerator Shoot()
	{
		while (this.move)
		{
			if (this.ar == null)
			{
				break;
			}
			if (this.reachPos)
			{
				if (this.hitProcess != null)
				{
					this.hitProcess.OnHitProcessRange(this.otr, this.times, this.index, this.ar);
				}
				UnityEngine.Object.Destroy(base.gameObject);
				break;
			}
			if (!this.reachPos)
			{
				Vector3 targetPos = this.target;
				base.transform.LookAt(targetPos);
				// Pitch shrinks with the share of distance left: with angelmodu 30 and half the
				// starting distance remaining, the nose is raised 15 degrees, flattening to 0 at
				// the target.
				float angle = Mathf.Min(1f, Vector3.Distance(base.transform.position, targetPos) / this.distanceToTarget) * this.angelmodu;
				base.transform.rotation *= Quaternion.Euler(Mathf.Clamp(-angle, -42f, 42f), 0f, 0f);
				float currentDist = Vector3.Distance(base.transform.position, this.target);
				if (currentDist < 0.5f)
				{
					this.reachPos = true;
				}
				base.transform.Translate(Vector3.forward * Mathf.Min(this.speed * Time.deltaTime, currentDist));
			}
			yield return 0;
		}
		yield break;
	}
}
