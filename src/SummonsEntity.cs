/*
 * Drives a summoned creature. After its appear animation it runs past the target, plays its attack
 * once it passes a stand point or its run time ends, then fades out and destroys itself.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Holds an effect name and a bone name, both empty by default.
/// </summary>
public class EffectData{
	public string EffectName = string.Empty;
	public string BoneName = string.Empty;
}

public class Summons3D : MonoBehaviour 
{
	public Vector3 attackStandPos ;
	public Vector3 targetPos ;
	public Vector3 initPos;
	public bool reachPos = false;
	public bool reachAttackPos = false;
	public GameObject obj;

	private float deltaTime;

	public IEnumerator Start()
	{
		Animator animator = this.gameObject.GetComponent<Animator>();
		 transform.LookAt(targetPos);

		float runTime = 3F;
		float t = 0;
        gameObject.transform.LookAt(targetPos);
        // Order matters: the stand point uses the original target before it is pushed out; with
        // init (0,0,0) and target (10,0,0) the stand point is (5,0,0) and the run ends at
        // (15,0,0).
        attackStandPos = targetPos + (targetPos - initPos) * -0.5f;
        targetPos = targetPos + (targetPos - initPos) * 0.5f;

		for(; ; )
		{
			if(animator.GetCurrentAnimatorStateInfo(0).IsName("appear"))
			{
				yield return 0;
				continue;					
			}
			
			//last attack
			if(reachAttackPos == true)
			{
				if(UpdateAlphaAnimation())
				{
					break;
				}
			}
			
			//run
			if(reachPos == false)
			{
				if(t == 0)
				{
					t = Time.time;
				}
				
				float diff = Time.time - t;
                transform.position = Vector3.Lerp(initPos, targetPos, diff/runTime);
				
				yield return 0;
				Vector3 nowDir = attackStandPos - transform.position;
				Vector3 prevDir = targetPos - attackStandPos;
				// Before the stand point the two directions agree (angle 0); once it is passed
				// they oppose, so the attack starts there or after 3 seconds.
				if(Vector3.Angle(nowDir, prevDir) > 50f || diff > runTime)
				{
					if(!reachAttackPos)
					{
						animator.Play("attack");
					}							
					reachAttackPos = true;
				}
			}
			yield return 0;
		}

	}

	private bool UpdateAlphaAnimation()
	{
		deltaTime = Time.deltaTime;
		Color newColor = Color.white;
		newColor = obj.GetComponent<Renderer>().material.color;
		newColor.a -= 1f * deltaTime;
		newColor.a = Mathf.Clamp (newColor.a, 0f, 1f);
		// Alpha falls by 1 per second from the first material's color; at zero the summon is
		// destroyed and true ends the coroutine.
		if(newColor.a == 0)
		{
			DestroyImmediate(this.gameObject);
			return true;
		}
		Material[] allMaterials = obj.GetComponent<Renderer>().materials;
		
		foreach (Material tempMat in allMaterials) {
			tempMat.SetColor ("_Color", newColor);      
			tempMat.SetColor ("_SpecColor", newColor);
		}		
		return false;
	}
}
