/*
 * Plays a sprite's visit to one of several trevi objects. OpenTreviAnimation walks the sprite next
 * to treviTf[index], swaps the trevi for its opening animation transforms, and waits for the
 * animator. It then starts StartBack to walk the sprite back to originalSpritePos. While the
 * "kaigai" state plays, Update fires one burst past its 47% mark: the explosion effect, pooled
 * water drops scattered by WaterSwep, and new materials on the opened trevi. isAddOpenEvents
 * limits that burst to one per opening, and isBacking lets a new opening stop a return in
 * progress.
 */
using System;
using System.Collections.Generic;
using Libra;
using Libra.Unity;
using UnityEngine;

public class TreviAnimationTest : MonoBehaviour
{
    public Material usedMaterial;
    public delegate void NoParamFunc();

    public Animator animator;
    public Transform spriteTf;
    public Transform[] treviTf;
    public Camera treviCamera;
    public Transform[] treviAnimationTf;
    public Transform originalSpritePos;

    public bool isOpening = false;
    bool isAddOpenEvents = false;

    public GameObject exploreEffectObj;


    /// <summary>
    /// A pool of 20 water effects, made in Start and reused by every WaterSwep.
    /// </summary>
    List<GameObject> waterObjs;

    /// <summary>
    /// The treviTf entry that Update changes; it is set by OpenTreviAnimation.
    /// </summary>
    public int currentIndex;

    bool isBacking = false;
    void Start()
    {
        this.waterObjs = new List<GameObject>();
        this.spriteTf.LookAt(this.treviCamera.transform);
        for (int i = 0; i < 20; i++)
        {
            GameObject waterObj = Util3D.CreatePrefabGameObject("VFX_effect/shengshui_shui");
            this.waterObjs.Add(waterObj);
            waterObj.SetActive(false);
        }
    }

    void Update()
    {
        var stateinfo = this.animator.GetCurrentAnimatorStateInfo(0);
        if (stateinfo.IsName("kaigai"))
        {
            if (!isAddOpenEvents)
            {
                // normalizedTime counts completed loops in its whole part, so 0.47 is just under
                // half of the first pass.
                if (this.animator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.47f)
                {
                    isAddOpenEvents = true;
                    this.exploreEffectObj.SetActive(true);
                    WaterSwep();
                    // Hides the first grandchild and sets child 2 to usedMaterial alone. It also
                    // replaces the third of child 1's three materials, so child 1 must already
                    // have at least two.
                    this.treviTf[currentIndex].GetChild(0).GetChild(0).gameObject.SetActive(false);
                    var mats1 = new Material[1];
                    mats1[0] = usedMaterial;
                    this.treviTf[currentIndex].GetChild(2).GetComponent<MeshRenderer>().sharedMaterials = mats1;
                    var mats2 = new Material[3];
                    mats2[0] = this.treviTf[currentIndex].GetChild(1).GetComponent<MeshRenderer>().sharedMaterials[0];
                    mats2[1] = this.treviTf[currentIndex].GetChild(1).GetComponent<MeshRenderer>().sharedMaterials[1];
                    mats2[2] = usedMaterial;
                    this.treviTf[currentIndex].GetChild(1).GetComponent<MeshRenderer>().sharedMaterials = mats2;
                }
            }
        }

    }

    private void WaterSwep()
    {
        for (int i = 0; i < 20; i++)
        {
            // Each drop is moved to the origin under the effect's parent and given a random target
            // in the ±10 cube, such as (3.2, -7.5, 0.4).
            this.waterObjs[i].SetActive(true);
            this.waterObjs[i].transform.parent = this.exploreEffectObj.transform.parent;
            this.waterObjs[i].transform.localPosition = Vector3.zero;
            this.waterObjs[i].GetComponent<ArcMove>().to = new Vector3(UnityEngine.Random.Range(-10f, 10f), UnityEngine.Random.Range(-10f, 10f), UnityEngine.Random.Range(-10f, 10f));
            // Copies the parent's layer down the whole drop, so cameras that cull by layer treat
            // it like the effect.
            foreach (Transform tran in this.waterObjs[i].GetComponentsInChildren<Transform>())
            {
                tran.gameObject.layer = this.waterObjs[i].transform.parent.gameObject.layer;
            }
        }
    }

    /// <summary>
    /// Vector3.Lerp clamps its factor at 1, so the frame after runTime places the actor exactly on
    /// the target before the loop ends. The loop also stops if the actor is destroyed mid-move.
    /// </summary>
    System.Collections.IEnumerator MoveToTargetPos(Transform actor, Vector3 targetPos)
    {
        if (actor != null)
        {
            actor.LookAt(targetPos);
            float t = Time.time;
            Vector3 initPos = actor.position;
            var runTime = this.CalculatorSpeed(initPos, targetPos);

            while (true)
            {
                if (actor == null)
                    break;
                float diff = Time.time - t;
                actor.position = Vector3.Lerp(initPos, targetPos, diff / runTime);
                if (diff > runTime)
                    break;

                yield return 0;
            }
        }
    }

    /// <summary>
    /// Returns a duration in seconds based on the z distance alone, at 3.5 units per second. A z
    /// gap of 14 gives 4, which is halved to 2 s; any gap under 3.5 gives 0.75 s.
    /// </summary>
    private float CalculatorSpeed(Vector3 initPos, Vector3 targetPos)
    {
        var speed = 3.5f;
        var returnspeed =  Mathf.Abs((targetPos.z - initPos.z)) / speed;
        if (returnspeed < 1)
        {
            return 0.75f;
        }
        return returnspeed / 2;
    }

    public System.Collections.IEnumerator OpenTreviAnimation(int index)
    {
        // Clearing isBacking first makes a running StartBack stop on its next frame instead of
        // fighting this move.
        isBacking = false;
        isOpening = true;
        isAddOpenEvents = false;
        this.exploreEffectObj.SetActive(false);
        this.animator.Play("move");

        currentIndex = index;

        // The sprite stops 1.5 units toward -x of the trevi, then turns to face -x.
        yield return StartCoroutine(MoveToTargetPos(this.spriteTf, this.treviTf[index].position + new Vector3(-1.5f, 0, 0)));

        this.spriteTf.LookAt(this.spriteTf.transform.position + new Vector3(-1, 0, 0));
        yield return new WaitForSeconds(0.3f);
        for (int i = 0; i < treviAnimationTf.Length; i++)
        {
            this.treviAnimationTf[i].gameObject.SetActive(true);
        }
        treviTf[index].gameObject.SetActive(false);
        this.animator.Play("moveidle");
        var stateinfo = this.animator.GetCurrentAnimatorStateInfo(0);
        // Waits until the animator is at least halfway through "idlemove". Passing through "idle"
        // on the way restores the trevi and hides the animation transforms once.
        while (stateinfo.normalizedTime < 0.5f || !stateinfo.IsName("idlemove"))
        {
            stateinfo = this.animator.GetCurrentAnimatorStateInfo(0);
            if (stateinfo.IsName("idle") && !treviTf[index].gameObject.activeSelf)
            {
                treviTf[index].gameObject.SetActive(true);
                for (int i = 0; i < treviAnimationTf.Length; i++)
                {
                    this.treviAnimationTf[i].gameObject.SetActive(false);
                }
            }
            yield return 0;
        }

        isBacking = true;
        isOpening = false;
        StartCoroutine(StartBack(this.spriteTf));
    }

    /// <summary>
    /// Leaves without moving if isBacking is already false. If it is cleared mid-walk, the sprite
    /// stops where it is and "fly" is not played.
    /// </summary>
    System.Collections.IEnumerator StartBack(Transform actor)
    {
        if (!isBacking)
            yield break;
        actor.LookAt(originalSpritePos);
        float t = Time.time;
        Vector3 initPos = actor.position;


        // runTime is fixed here, although originalSpritePos.position is read again on each frame.
        var runTime = this.CalculatorSpeed(initPos, originalSpritePos.position);

        while (true)
        {
            if (!isBacking)
                yield break;
            if (actor == null)
                break;
            float diff = Time.time - t;
            actor.position = Vector3.Lerp(initPos, originalSpritePos.position, diff / runTime);
            if (diff > runTime)
                break;

            yield return 0;
        }
        this.animator.Play("fly");
        spriteTf.LookAt(this.treviCamera.transform);
    }
}
