/*
 * Flies a buff arrow in a straight line from initPos toward the target actor, optionally looping a
 * sound while it moves. The caller must set targetActor, initPos and lookPos before Start runs. On
 * arrival, it spawns a green shield effect at the target, stops the sound and optionally runs the
 * delayed buff effect from the injected IBuffArrowProcess. The arrow object is destroyed only
 * after that effect finishes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using g.txt;
using DG.Tweening;
using legend.battle.logic;

/// <summary>
///  Buff箭矢
/// </summary>
public class BuffArrow3D : MonoBehaviour
{
    [HideInInspector]
    public Actor3D targetActor;
    [HideInInspector]
    public Vector3 initPos;
    [HideInInspector]
    public Vector3 lookPos;
 	[HideInInspector]
    public bool reachPos = false;
 	[HideInInspector]
	public Buff buff;
    [HideInInspector]
    public TXTFactory.TXTskill_list seTable;
    public float speed = 60;
	public string soundname = string.Empty;
	/// <summary>
	/// Optional. When it is null, the arrow is destroyed as soon as it arrives.
	/// </summary>
	private IBuffArrowProcess buffArrowProcess;
	
	public void SetHitInterface(IBuffArrowProcess iBAP)
	{
		buffArrowProcess = iBAP;
	}	
    public IEnumerator Start()
    {
        if(soundname != string.Empty)
        {
            AudioManager.GetInstance().PlaySoundLoop("Audio/" + soundname);
        }

        transform.LookAt(lookPos);
        // The target position is read once, so the arrow flies to where the target stood at launch
        // and does not follow it.
        Vector3 targetPos = targetActor.GetPosition();
        Vector3 dir = targetPos - initPos;
        float distance = dir.magnitude;
        dir = dir.normalized;
        while(true)
        {
            if (reachPos)
            {
                GameObject effect = SpecialSkillEffectScript.GetInstance().CreatVfxEffect("gnl_shield_once_green", targetPos, targetActor.GetTransform().rotation);
                // Destroy is deferred until the delayed buff effect, if any, has completed.
				Coroutine delayBuff = null;
				if(buffArrowProcess != null)
				{
					// The coroutine is started on this object, which is hidden and kept alive until it completes.
					foreach (Renderer r in GetComponentsInChildren<Renderer>())
						r.enabled = false;
					delayBuff = StartCoroutine(buffArrowProcess.CreatDelayBuffEffect(seTable, buff));
				}
			     if (soundname != string.Empty)
			    {
			        AudioManager.GetInstance().StopSound(soundname);
			    }
                if (delayBuff != null)
                {
                    yield return delayBuff;
                }
                Destroy(gameObject);
                break;
            }

            if (!reachPos)
            {
                // Moves speed units per second along the fixed direction in world space,
                // independent of the arrow's facing.
                transform.Translate(dir * speed * Time.deltaTime, Space.World);
                yield return 0;
                // Arrival is detected when the target lies less than 1 unit ahead along the
                // arrow's local forward axis. This includes any point already behind the arrow.
                if (transform.InverseTransformPoint(targetPos).z < 1f && !reachPos)
                {
                    reachPos = true;
                }
            }
        }
    }
}
