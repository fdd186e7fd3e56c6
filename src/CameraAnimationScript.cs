/*
 * Singleton that plays camera path prefabs which animate the main camera. Each start saves the
 * camera's local position, rotation and field of view, and Reset restores them when a finish
 * handler runs. The battle entry acts only for HellfireRain and subscribes a handler that restores
 * the camera, destroys the path and notifies SpecialSkillEffectScript. The other entry points
 * leave finish handling to their callers.
 */
using System.Collections.Generic;
using UnityEngine;

public class CameraAnimationScript
{
    protected static CameraAnimationScript instance = new CameraAnimationScript();

    public static CameraAnimationScript GetInstance()
    {
        return instance;
    }
    /// <summary>
    /// Set only by PlayAnimation(string, Transform) and cleared by Reset; the other start methods
    /// leave it unchanged.
    /// </summary>
    protected bool isCameraPlay;

    protected GameObject cameraPath;
    protected CameraPathBezierAnimator animator;
    private Vector3 mOriginalPosition;
    private Quaternion mOriginalRotation;
    private float mOriginalFov;

    private legend.battle.logic.ActionResult mAr;

    public void PlayAnimation(legend.battle.logic.ActionResult ar)
    {
        mAr = ar;
        // The prefab is chosen by the enum name, e.g. CameraPath/HellfireRain, and aimed at the
        // casting actor, found by using characterID as an index into actorList.
        if (ar.skill.sID == legend.battle.logic.SkillID.HellfireRain)
        {
            List<Actor3D> ActorList = SceneManager3D.GetInstance().actorList;
            CameraPathBezierAnimator animator = PlayAnimation(ar.skill.sID.ToString(), ActorList[ar.characterID].GetTransform());
            if (animator != null)
            {
                animator.AnimationFinished += OnBattleCameraAnimationFinished;
            }
        }
    }

    /// <summary>
    /// If the prefab fails to load, nothing is saved or started and the animator field from an
    /// earlier call is returned, which may be null.
    /// </summary>
    public CameraPathBezierAnimator PlayAnimation(string name, Transform target)
    {
        cameraPath = Util3D.CreatePrefabGameObject("CameraPath/" + name);
        if (cameraPath != null)
        {
            cameraPath.GetComponent<CameraPathBezierAnimator>().animationTarget = Camera.main.transform;
            mOriginalRotation = Camera.main.transform.localRotation;
            mOriginalPosition = Camera.main.transform.localPosition;
            mOriginalFov = Camera.main.fieldOfView;
            animator = cameraPath.GetComponent<CameraPathBezierAnimator>();
            animator._bezier.target = target;
            animator.Play();
            isCameraPlay = true;
        }
        return animator;
    }

    public CameraPathBezierAnimator PlayAnimationOutsideBattle(string name, Transform target)
    {
        cameraPath = Util3D.CreatePrefabGameObject("CameraPath/" + name);
        if (cameraPath != null)
        {
            cameraPath.GetComponent<CameraPathBezierAnimator>().animationTarget = Camera.main.transform;
            mOriginalRotation = Camera.main.transform.localRotation;
            mOriginalPosition = Camera.main.transform.localPosition;
            mOriginalFov = Camera.main.fieldOfView;

            animator = cameraPath.GetComponent<CameraPathBezierAnimator>();

            animator._bezier.target = target;
            animator.Play();
        }
        return animator;
    }

    /// <summary>
    /// Uses an existing path object instead of loading one; it enables the animator but sets
    /// neither a target nor isCameraPlay.
    /// </summary>
    public CameraPathBezierAnimator PlayAnimation(GameObject _CameraPath)
    {
        mOriginalRotation = Camera.main.transform.localRotation;
        mOriginalPosition = Camera.main.transform.localPosition;
        mOriginalFov = Camera.main.fieldOfView;
        cameraPath = _CameraPath;
        animator = cameraPath.GetComponent<CameraPathBezierAnimator>();
        animator.enabled = true;
        animator.Play();
        return animator;
    }

    /// <summary>
    /// Restores the saved camera pose, then stops the animator and destroys the path object.
    /// </summary>
    void OnCameraAnimationFinished()
    {
        Reset();
        animator.Stop();
        GameObject.Destroy(cameraPath);
        Debug.Log("The animation has finished");
    }

    void OnBattleCameraAnimationFinished()
    {
        OnCameraAnimationFinished();
        SpecialSkillEffectScript.GetInstance().OnFinished();
    }

    public bool IsPlaying()
    {
        return isCameraPlay;
    }
    void Reset()
    {
        isCameraPlay = false;
        Camera.main.transform.localPosition = mOriginalPosition;
        Camera.main.transform.localRotation = mOriginalRotation;
        Camera.main.fieldOfView = mOriginalFov;
    }
}
