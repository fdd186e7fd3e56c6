/*
 * Wraps a Unity GameObject so game code can move, turn, show, hide and animate it without a
 * component of its own. SetObject must run first, since nearly every member reads the stored
 * object or its transform. RotateTo only records a target rotation, and the owner must call
 * RotateLerp each frame to ease the transform toward it. State checks and restarts use layer 0 of
 * the Animator on the stored object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameEntity
{

    private const int MIN_PERCENT_DELTA = 2;
    private const int MAX_PERCENT_DELTA = 8;

    protected GameObject entityObject;
    protected Transform entityTransform;

    protected Animation animation;

    protected Quaternion targetRotation = Quaternion.identity;

    /// <summary>
    /// Keys are percent values, each stored with a count of 0; RemoveAnimCnt empties it.
    /// </summary>
    protected Dictionary<int, int> dic_anim_percent = new Dictionary<int, int>();

    /// <summary>
    /// Looked up with GetComponent on every access, so it always follows the object last given to
    /// SetObject.
    /// </summary>
    Animator m_Animator
    {
        get
        {
            return entityObject.GetComponent<Animator>();
        }
    }


    public string Name
    {
        get;
        set;
    }

    public GameObject GetObject()
    {
        return entityObject;
    }

    public Transform GetTransform()
    {
        return entityTransform;
    }

    public Vector3 GetPosition()
    {
        return entityTransform.position;
    }

    public Quaternion GetRotation()
    {
        return entityTransform.rotation;
    }

    public void SetPosition(Vector3 _vec)
    {
        entityObject.transform.position = _vec;
    }

    public virtual void SetObject(GameObject obj)
    {
        entityObject = obj;
        entityTransform = obj.transform;
    }

    #region 控制动作.
    /// <summary>
    /// 旋转.
    /// </summary>
    /// <param name="rotation"></param>
    public void RotateTo(Quaternion rotation)
    {
        targetRotation = rotation;
    }

    /// <summary>
    /// The facing is taken from the current position toward the given point, and nothing turns
    /// until RotateLerp runs.
    /// </summary>
    public void RotateTo(float x, float y, float z)
    {
        Vector3 tarPos = new Vector3(x, y, z);
        Vector3 direction = tarPos - this.GetPosition();
        RotateTo(Quaternion.LookRotation(direction));
    }

    public void RotateTo(Vector3 targetPos)
    {
        Vector3 direction = targetPos - this.GetPosition();
        RotateTo(Quaternion.LookRotation(direction));
    }

    public void Show()
    {
        if (entityObject != null)
        {
            entityObject.SetActive(true);
        }
    }

    public void Hide()
    {
        if (entityObject != null)
        {
            entityObject.SetActive(false);
        }
    }

    private void AddPercent(int _percent)
    {
        if (dic_anim_percent != null && !dic_anim_percent.ContainsKey(_percent))
        {
            dic_anim_percent.Add(_percent, 0);
        }

    }
    private void RemovePercent(int _percent)
    {
        if (dic_anim_percent != null && dic_anim_percent.ContainsKey(_percent))
        {
            dic_anim_percent.Remove(_percent);
        }
    }
    public void RemoveAnimCnt()
    {
        if (dic_anim_percent != null)
        {
            dic_anim_percent.Clear();
        }
    }

    #endregion

    #region 动画.
    //这个函数在每一帧都要被调用
    public void RotateLerp()
    {
        if (entityTransform != null)
        {
            // Each frame this closes a fraction deltaTime*10 of the remaining turn, about 0.17 at
            // 60 fps. Quaternion.Lerp clamps the fraction at 1, so at 10 fps or slower the
            // transform snaps straight to the target.
            entityTransform.rotation = Quaternion.Lerp(entityTransform.rotation, targetRotation, Time.deltaTime * 10);
        }
    }

    public void SetAnimatorParameter(string parameterName, bool param)
    {
        m_Animator.SetBool(parameterName, param);
    }

    public void PlayAnimator(string name, float speed)
    {
        if (!HasAnimator(name))
        {
            //判断对象是否存在某动画.
            return;
        }

        m_Animator.speed = speed;
        // The 0.1 transition is a normalized duration, a tenth of the current state's length. The
        // speed set above stays on the Animator until it is changed again.
        m_Animator.CrossFade(name, 0.1f);
    }

    public void PlayAnimator(string name)
    {
        PlayAnimator(name, 1f);
    }

    /// <summary>
    /// This runs only when a MonoBehaviour passes it to StartCoroutine. After the wait it jumps to
    /// the state's start on layer 0 with no blend.
    /// </summary>
    public IEnumerator PlayAnimatorDelay(string name, float delaytime)
    {
        yield return new WaitForSeconds(delaytime);
        m_Animator.Play(name, 0, 0);
    }


    public void PlayAnimatorFromStart(string name, WrapMode mode, float speed)
    {
        if (entityObject == null)
        {
            return;
        }
        m_Animator.Play(name, 0, 0f);
    }

    public bool HasAnimator(string name)
    {
        if (entityObject == null || !entityObject.GetComponent<Animator>().HasState(0, Animator.StringToHash(name)))
        {

            return false;
        }

        return true;
    }

    public bool IsPlayOn(string name, float time)
    {
        AnimatorStateInfo asi = GetAnimatorState(0);

        // normalizedTime counts whole loops. With time 0.9 this turns true after 90% of the first
        // pass, and a looping state keeps it true after that.
        return asi.IsName(name) && GetAnimatorState(0).normalizedTime > time;
    }

    public bool IsPlayOn(string name)
    {

        if (entityTransform == null) return true;
        return GetAnimatorState(0).IsName(name);
    }

    public AnimatorStateInfo GetAnimatorState(int layer)
    {
        return m_Animator.GetCurrentAnimatorStateInfo(layer);
    }



    public void StopAnimation()
    {
        // Speed is set near zero to hold the pose. RecoverAnimation resets it to 1, not to any
        // speed given earlier to PlayAnimator.
        m_Animator.speed = 0.000001f;
    }

    public void RecoverAnimation()
    {
        m_Animator.speed = 1f;
    }
    #endregion
}
