/*
 * Draws a link between this object and an end point as a row of effect prefab copies spaced along
 * the local forward axis, then stretches this object's z scale so the row spans the gap exactly.
 * Show must run first because it creates the lists that SetEnd reads. SetEnd then keeps the row
 * aimed and scaled, and it rebuilds the row only when the segment count changes. Copies are kept
 * for reuse, and OnDisable hides them all.
 */
using UnityEngine;

using System.Collections.Generic;


/// <summary>
/// 生命链接.
/// 用来显示两个具有生命的物体之间的链接线.
/// </summary>
public class LifeConnectionMapScript : MonoBehaviour
{
    /// <summary>
    /// 表示路径.
    /// </summary>
    private string path = ConstantData.VfxFolder + "Weapon_skill_2_0";
    /// <summary>
    /// 连接线长度.
    /// </summary>
    private const float mEffectLength = 1.75f;
    /// <summary>
    /// 连接线的终点.
    /// </summary>
    private Vector3 mEndPosition;
    /// <summary>
    /// 两个对象之间存在的可用于遍历的对象.
    /// </summary>
    private List<GameObject> mEndObjects;
    /// <summary>
    /// 连接线对象.
    /// </summary>
    private List<GameObject> mLinkObjects;
    /// <summary>
    /// 当前连接.
    /// </summary>
    private List<GameObject> mCurrentLinkObjects;

    /// <summary>
    /// 显示连接.
    /// </summary>
    /// <param name="endPosition"></param>
    public void Show(Vector3 endPosition)
    {
        mEndPosition = endPosition;
        this.transform.LookAt(mEndPosition);
        if (mLinkObjects == null)
        {
            mLinkObjects = new List<GameObject>();
        }
        if (mCurrentLinkObjects == null)
        {
            mCurrentLinkObjects = new List<GameObject>();
        }
        float distance = (endPosition - this.transform.position).magnitude;
        ReCreateLink(distance);
        this.transform.localScale = new Vector3(1, 1, distance / (mCurrentLinkObjects.Count * mEffectLength));
    }

    void OnDisable()
    {
        if (mLinkObjects != null)
        {
            foreach (var item in mLinkObjects)
            {
                item.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 设置最后的连接点.
    /// </summary>
    /// <param name="endPosition"></param>
    public void SetEnd(Vector3 endPosition)
    {
        mEndPosition = endPosition;
        this.transform.LookAt(mEndPosition);
        float distance = (endPosition - this.transform.position).magnitude;
        // For example, a distance of 5 gives 5 / 1.75 ≈ 2.86, which rounds to 3 segments, with a
        // scale of 5 / 5.25 ≈ 0.95. A very short gap still gets one segment, stretched or squeezed
        // to fit.
        int curCount = Mathf.Max(1, Mathf.RoundToInt(distance / mEffectLength));
        float scale = distance / (curCount * mEffectLength);
        if (curCount != mCurrentLinkObjects.Count)
        {
            ReCreateLink(distance);
        }
        this.transform.localScale = new Vector3(1, 1, scale);
    }

    /// <summary>
    /// 创建关联线.
    /// </summary>
    /// <param name="distance"></param>
    void ReCreateLink(float distance)
    {
        foreach (GameObject go in mLinkObjects)
        {
            go.SetActive(false);
        }
        mCurrentLinkObjects.Clear();
        int count = Mathf.Max(1, Mathf.RoundToInt(distance / mEffectLength));
        // Only the shortfall is created. Surplus copies from an earlier, longer link stay in the
        // list, hidden.
        if (count > mLinkObjects.Count)
        {
            for (int i = count - mLinkObjects.Count; i > 0; --i)
            {
                GameObject go = Util3D.CreatePrefabGameObject(path, transform.position, transform.rotation, string.Empty);
                mLinkObjects.Add(go);
            }
        }
        for (int i = 0; i < mLinkObjects.Count; ++i)
        {
            if (i >= count)
            {
                break;
            }
            GameObject go = mLinkObjects[i];
            go.transform.parent = transform;
            // Each copy sits in the middle of its slot, so index i goes to (i + 0.5) * 1.75. For
            // three copies that is 0.875, 2.625 and 4.375, before the parent's z scale is applied.
            go.transform.localPosition = (mLinkObjects.IndexOf(go) * mEffectLength + mEffectLength / 2) * Vector3.forward;
            go.transform.localScale = Vector3.one;
            go.SetActive(true);
            mCurrentLinkObjects.Add(go);
        }
    }
}
