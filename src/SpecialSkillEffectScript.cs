/*
 * Isolates the caster and targets of a special skill. For skills with a camera table entry, Play
 * puts a mask in front of the main camera and raises the involved actors above it. It then hides
 * either the scene and every other actor, when CameraAnimationXScript says its sequence applies,
 * or just their HP bars. During the sequence the camera script calls ShowSelf, HideSelf,
 * ShowTarget and HideTarget for each camera entry, and effects made through the Creat methods also
 * get the raised queue while isPlaying is set. OnFinished restores everything, but only once the
 * camera script has cleared its own flag.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using g.txt;
using legend.battle.logic;

public class SpecialSkillEffectScript {
    /// <summary>
    /// Involved actors and effects draw at 7000, after the mask at 6000.
    /// </summary>
    private const int RENDER_QUEUE = 7000;
    private const int CAMERA_RENDER_QUEUE = 6000;
    protected static SpecialSkillEffectScript instance;
    protected bool isPlaying = false;

    private GameObject mCameraMask;
    private GameObject mScene;
    private SkillID skillid;
    private List<Actor3D> actorList;
    private List<Actor3D> actorSkillEffect = new List<Actor3D>();
    private TXTFactory.TXTskilleffect mSeTable;
    private ActionResult mAr;
	
	public static SpecialSkillEffectScript GetInstance()
	{
		return instance;
	}
	
	public static void New()
	{
		instance = null;
		instance = new SpecialSkillEffectScript ();
	}

    public void Play(ActionResult ar, TXTFactory.TXTskilleffect seTable) {
        mSeTable = seTable;
        skillid = ar.skill.sID;
        mAr = ar;
        // Once a skill is playing, a later Play also passes this check, since IsEffectSkill is
        // true while isPlaying is set.
        if (IsEffectSkill(skillid)) {
            isPlaying = true;

            //camera mark
            if (mCameraMask == null) {
                // Created once and kept as a child of the main camera, 2 units in front of it.
                mCameraMask = Util3D.CreatePrefabGameObject("CameraPath/Mask", string.Empty);
                mCameraMask.transform.SetParent(Camera.main.transform);
                mCameraMask.transform.localPosition = new Vector3(0, 0, 2f);
                mCameraMask.transform.localRotation = Quaternion.Euler(90, 0, 0);
            }
            mCameraMask.GetComponent<Renderer>().material.renderQueue = CAMERA_RENDER_QUEUE;
            mCameraMask.SetActive(true);


            if (mScene == null) {
                mScene = GameObject.Find("_Scene_1");
            }
            if (mScene == null) {
                mScene = GameObject.Find("____Scene");
            }
            // With the camera sequence, both the scene and the mask are hidden, leaving only the
            // involved actors.
            if ((mScene != null) && CameraAnimationXScript.GetInstance().IsEffectAnimationSkill(ar)) {
                mScene.SetActive(false);
                mCameraMask.SetActive(false);

            }

            actorList = SceneManager3D.GetInstance().actorList;
            // The caster comes first, then every receiver of every result, so an actor hit several
            // times is listed several times.
            actorSkillEffect.Add(actorList[ar.characterID]);
            foreach (OneTimeResult oResult in ar.oneTimeResultList) {
                foreach (CharacterResult chResult in oResult.chResultList) {
                    actorSkillEffect.Add(actorList[chResult.receiverID]);
                }
            }

            foreach (Actor3D actor in actorList) {
                if ((actor != null) && (actor.GetTransform() != null)) {
                    // Involved actors get the raised queue; others are hidden outright with the
                    // camera sequence, or only lose their HP bar without it.
                    if (actorSkillEffect.Contains(actor)) {
                        ChangeQueue(actor);

                    } else if (CameraAnimationXScript.GetInstance().IsEffectAnimationSkill(ar)) {
                        actor.Hide();
                    }else {
                        actor.HideHpBar();
                    }
                }
            }
        }
    }

    public void ShowSelf() {
        actorList[mAr.characterID].Show();
    }

    public void HideSelf() {
        actorList[mAr.characterID].Hide();
    }

    public void ShowTarget()
    {
        // Shows every listed actor except the caster, repeats included.
        for (int i = 0; i < actorSkillEffect.Count; i++) {
            if (actorSkillEffect[i] == actorList[mAr.characterID]) {
                continue;
            }
            actorSkillEffect[i].Show();
        }
    }

    public void HideTarget()
    {
        for (int i = 0; i < actorSkillEffect.Count; i++) {
            if (actorSkillEffect[i] == actorList[mAr.characterID]) {
                continue;
            }
            actorSkillEffect[i].Hide();
        }
    }

    /// <summary>
    /// Acts only while playing, so the actor is restored by Reset; the actor must already carry a
    /// RenderQueueScript.
    /// </summary>
    public void ChangeQueue(Actor3D actor) {
        if (IsPlaying()) {
            actorSkillEffect.Add(actor);
            actor.GetObject().GetComponent<RenderQueueScript>().ChangeQueue(SpecialSkillEffectScript.RENDER_QUEUE);
        }
    }

    public void ChangeQueue(GameObject obj) {
        obj.GetComponent<RenderQueueScript>().ChangeQueue(SpecialSkillEffectScript.RENDER_QUEUE);
    }

    //æ¯å¦æ¯æçå®ç¹æãææ ¼
    public bool IsEffectSkill(SkillID sID)
    {
        // Also true while any skill is playing, so effects created mid-skill are raised whatever
        // id they pass.
        return IsNeedFinalSkillPause(sID) || isPlaying;
    }

    public bool IsNeedFinalSkillPause(SkillID sID) {
        var cameraTable = SkillCameraReader.GetInstance().GetTable((int)CameraTableType.DirtNever, (int)sID);
        if (cameraTable != null) {
            return true;
        }
        return false;
    }

    //åå»ºç¹æ
    private GameObject CreatEffectByPath(SkillID id, string path, Vector3 position, Quaternion rotation) {
        var real = SceneManager3D.GetInstance().CreatPerfab(path, position, rotation);
        ChangeEffectQueue(id, real);
        return real;
    }

    public GameObject CreatHeadBuffEffect(SkillID id, string name, Vector3 position, Quaternion rotation) {
        var path = "BuffEffect/Head/";
        return CreatEffectByPath(id, path + name, position, rotation);
    }

    public GameObject CreatBodyBuffEffect(SkillID id, string name, Vector3 position, Quaternion rotation) {
        var path = "BuffEffect/Body/";
        return CreatEffectByPath(id, path + name, position, rotation);
    }

    public GameObject CreatFlyingEffect(SkillID id, string name) {
        var obj = Util3D.CreatePrefabGameObject(ConstantData.VfxFlyingFolder + name, string.Empty);
        ChangeEffectQueue(id, obj);
        return obj;
    }

    public GameObject CreatVfxEffect(SkillID id, string name, Vector3 position, Quaternion rotation) {
        var path = ConstantData.VfxFolder + name;
        // These two effects skip SceneManager3D.CreatPerfab and load the prefab directly.
        if ((name.Equals("94@attack03_gongji")) || (name.Equals("114@attack04-2"))) {
            var obj = Util3D.CreatePrefabGameObject(path, position, rotation, string.Empty);
            ChangeEffectQueue(id, obj);
            return obj;
        }
        return CreatEffectByPath(id, path, position, rotation);
    }

    public GameObject CreatVfxEffect(string name, Vector3 position, Quaternion rotation) {
        // Passes ZiegFeldDragonDodge as the id, so whether the effect is raised depends on that
        // skill's table entry or on isPlaying.
        return CreatVfxEffect(SkillID.ZiegFeldDragonDodge, name, position, rotation);
    }

    public GameObject CreatVfxEffectByLife(string name, Vector3 position, Quaternion rotation, float life) {
        // The effect is created with an identity rotation and handed back to the VFX pool life
        // seconds after now.
        var obj = CreatVfxEffect(name, position, Quaternion.identity);
        SceneManager3D.GetInstance().DoWaitForTime(Time.time, life, () => { ObjectPool.GetInstance().VFXDeallocate (obj); });
        return obj;
    }

    public GameObject CreatDeadEffect(Vector3 pos) {
        return CreatVfxEffect("gnl_death", pos, Quaternion.identity);
    }

    public GameObject CreatTransformEffect(Vector3 pos) {
        return CreatVfxEffect("vfx_Bossstoneman_BeRush", pos + Vector3.up * 3, Quaternion.identity);
    }

    private void ChangeEffectQueue(SkillID id, GameObject obj) {
        if (IsEffectSkill(id)) {
            ChangeEffectQueue(obj);
        }
    }

    private void ChangeEffectQueue(GameObject obj) {
        if (obj != null) {
            var queueScript = obj.GetComponent<RenderQueueScript>();
            // Unlike the actor overloads, this adds a RenderQueueScript when it is missing and
            // calls Init before raising the queue.
            if (queueScript == null) {
                queueScript = obj.AddComponent<RenderQueueScript>();
            }
            queueScript.Init();
            queueScript.ChangeQueue(RENDER_QUEUE);
        }
    }

    public void OnFinished()
    {
        // Resets only once the camera script's flag is clear; CameraAnimationXScript.Reset clears
        // it just before calling here.
        if(!CameraAnimationXScript.GetInstance().IsPlaying())
        {
            Reset ();
        }
    }

    public bool IsPlaying()
    {
        return isPlaying;
    }

    private void Reset()
    {
        // Repeated calls do nothing. The actor list from the last Play is reused to restore each
        // actor's queue, buff queue and visibility.
        if (isPlaying) {
            isPlaying = false;

            if (mCameraMask != null) {
                mCameraMask.SetActive(false);
            }

            if (mScene != null) {
                mScene.SetActive(true);
            }
            foreach (Actor3D actor in actorList) {
                if ((actor != null) && (actor.GetObject() != null)) {
                    actor.GetObject().GetComponent<RenderQueueScript>().Reset();
                    actor.ResetBuffQueue();
                    actor.Show();
                }
            }
            skillid = SkillID.None;
            actorSkillEffect.Clear();
        }
    }
}
