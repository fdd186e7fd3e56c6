/*
 * Moves a projectile along the line from initPos toward targetPos in a coroutine run from Start,
 * and reports the hit through the IHitProcess given to SetHitInterface. By default the projectile
 * is destroyed on arrival and the hit is reported then. With isCross set, it reports the hit once
 * and keeps flying. The result objects and counters are passed to the callback unchanged.
 */
using legend.battle.logic;
using UnityEngine;
using System.Collections;

/// <summary>
/// 添加抛出.
/// </summary>
public class Projectile3D : MonoBehaviour
{
    [HideInInspector]
    public Vector3 targetPos;

    [HideInInspector]
    public Vector3 initPos;

    [HideInInspector]
    public Vector3 lookPos;

    public float speed = 50f;

    public bool reachPos = false;

    public bool isCross = false;

    public bool isOnTheGround = false;

    [HideInInspector]
    public OneTimeResult otr;

    [HideInInspector]
    public ActionResult ar;

    [HideInInspector]
    public int index;
    [HideInInspector]
    public int times;

    private IHitProcess hitProcess;

    public string soundname = string.Empty;

    public void SetHitInterface(IHitProcess iHP)
    {
        hitProcess = iHP;
    }

    // Use this for initialization
    public IEnumerator Start()
    {
        if (soundname != string.Empty)
        {
            AudioManager.GetInstance().PlaySoundLoop("Audio/" + soundname);
        }

        // Only the first child turns toward lookPos. The root's rotation is left alone, and the
        // arrival tests below measure against it.
        this.transform.GetChild(0).LookAt(lookPos);

        Vector3 dir = (targetPos - initPos);
        float distance = dir.magnitude;
        dir = dir.normalized;
        // Speed is scaled once per run, so 50 becomes 40 units per second.
        speed *= 0.8f;//移动速度参数.
        while (true)
        {
            if (isCross)
            {
                this.transform.Translate(dir * speed * Time.deltaTime, Space.World);
                yield return 0;
                if (!reachPos)
                {
                    // Arrival counts once the target is less than one local unit ahead along the
                    // root's z axis. The reachPos check makes the hit fire only once while the
                    // projectile keeps moving.
                    Vector3 localPos = this.transform.InverseTransformPoint(targetPos);

                    if (localPos.z < 1)
                    {
                        if (!reachPos)
                        {
                            if (hitProcess != null)
                            {
                                hitProcess.OnHitProcessRange(otr, times, index, ar);
                            }
                        }
                        reachPos = true;
                    }
                }
            }
            else
            {
                if (reachPos)
                {
                    // Destroy takes effect at the end of the frame, so the callback and the sound
                    // stop below still run before the loop ends.
                    GameObject.Destroy(this.gameObject);

                    if (hitProcess != null)
                    {
                        hitProcess.OnHitProcessRange(otr, times, index, ar);
                    }

                    if (soundname != string.Empty)
                    {
                        AudioManager.GetInstance().StopSound(soundname);
                    }

                    break;
                }
                if (!reachPos)
                {
                    this.transform.Translate(dir * speed * Time.deltaTime, Space.World);
                    yield return 0;

                    Vector3 localPos = this.transform.InverseTransformPoint(targetPos);

                    if (localPos.z < 1)
                    {
                        reachPos = true;
                    }
                }
            }
        }
    }

    void Update()
    {
    }

}
