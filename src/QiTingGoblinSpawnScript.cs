/*
 * Runs two sets of goblin movement around this object. Start creates one goblin as a child and, in
 * a coroutine, walks it between local points p1 and p2 with a three-second idle at each end.
 * Update watches this object's own Animator and, during part of each animation cycle, spawns extra
 * goblins at worldP1. These walk to worldP2 in world space and are destroyed on arrival.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class QiTingGoblinSpawnScript : MonoBehaviour {

    protected Vector3 dir;
    /// <summary>
    /// State of the child goblin: 0 is idle at p1, 1 is walking to p2, 2 is idle at p2 and 3 is
    /// walking back. It starts at 0, so the goblin first waits three seconds.
    /// </summary>
    protected int status;
    protected float lastSpawn;

    protected Vector3 p1 = new Vector3(48.8f, -33.8f, -2.4f);
    protected Vector3 p2 = new Vector3(30.8f, -33.8f, -2.4f);
    protected bool toP2 = true;

    protected Vector3 worldP1 = new Vector3(101.4f, -13.8f, -121.6f);
    protected Vector3 worldP2 = new Vector3(120.8f, -13.8f, -120.5f);

    private List<GameObject> goblinsWaitingForBoard = new List<GameObject>();

    private GameObject goblinObj;
    // Use this for initialization
    IEnumerator Start()
    {
        goblinObj = CharacterFactory3D.GetInstance().CreateCharacterBattleObject(legend.battle.logic.CharacterType.G4);
        goblinObj.transform.parent = transform;
        goblinObj.transform.localPosition = p1;
        goblinObj.transform.localScale = Vector3.one*1.6f;

        dir = (p2 - p1).normalized;

        while (true)
        {
            if (status == 1 || status == 3)
            {
                // Moves 5 units per second in the parent's space, which matches p1 and p2 being
                // local points.
                goblinObj.transform.Translate(dir * Time.deltaTime * 5, goblinObj.transform.parent);
                goblinObj.GetComponent<Animator>().Play("move");
                // Faces p2 in both walking states; in state 3 this is replaced below by facing p1
                // within the same frame.
                goblinObj.transform.LookAt(transform.TransformPoint(p2));
                if (status == 1 && Vector3.Distance(goblinObj.transform.localPosition, p2) < 1)
                {
                    status = 2;
                    // Reversing dir here and in state 3 keeps the step pointed at the next target.
                    // Arrival counts within 1 unit, not at an exact point.
                    dir = -dir;
                }
                if (status == 3)
                {
                    goblinObj.transform.LookAt(transform.TransformPoint(p1));
                    if (Vector3.Distance(goblinObj.transform.localPosition, p1) < 1)
                    {
                        status = 0;
                        dir = -dir;
                    }
                }
            }

            if (status == 0)
            {
                goblinObj.GetComponent<Animator>().Play("idle");
                yield return new WaitForSeconds(3);
                status = 1;
            }
            if (status == 2)
            {
                goblinObj.GetComponent<Animator>().Play("idle");
                yield return new WaitForSeconds(3);
                status = 3;
            }
            // Yields one frame per loop so the walk advances once per frame.
            yield return 0;
        }
    }

    // Update is called once per frame
    void Update()
    {
        AnimatorStateInfo info = transform.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);
        // The fractional part of normalizedTime is the position within the current loop; at 2.3
        // the floor is 2 and the fraction is 0.3.
        int currentAnimationRound = Mathf.FloorToInt(info.normalizedTime);
        AnimatorStateInfo info2 = transform.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);
        if (info2.normalizedTime - currentAnimationRound > 0.25f)
        {
            // Spawning is allowed only while that fraction is between 0.25 and 0.5, the second
            // quarter of each cycle.
            bool isInSpawnRegion = info2.normalizedTime - currentAnimationRound < 0.5f; 

            // The 3–5 second threshold is redrawn every frame, so the gap between spawns is at
            // least 3 seconds and also depends on the spawn window.
            if (isInSpawnRegion && Time.time - lastSpawn > Random.Range(3f, 5f))
            {
                // instantiate a goblin
                var monster = CharacterFactory3D.GetInstance().CreateCharacterBattleObject(legend.battle.logic.CharacterType.G4);
                monster.transform.position = worldP1;
                monster.transform.localScale = Vector3.one*1.6f;

                goblinsWaitingForBoard.Add(monster);

                monster.transform.LookAt(worldP2);
                monster.GetComponent<Animator>().Play("move");
                lastSpawn = Time.time;
            }
        }

        // Walks the list backwards so removing an entry does not shift entries not yet visited.
        // Null entries are skipped but stay in the list.
        for(int i = goblinsWaitingForBoard.Count - 1; i >= 0; i --)
        {
            GameObject monster = goblinsWaitingForBoard[i];
            if(monster != null)
            {
                Vector3 dir_ = (worldP2 - worldP1).normalized;
                // Moves 3 units per second along the fixed worldP1 to worldP2 direction, in world
                // space.
                monster.transform.Translate(dir_ * Time.deltaTime * 3,Space.World);
                if (Vector3.Distance(monster.transform.localPosition, worldP2) < 1)
                {
                    DestroyObject(monster);
                    goblinsWaitingForBoard.Remove(monster);
                }
            }
        }
    }
}
