/*
 * Lets callers override the render queue of a set of materials, restore the originals later, and
 * toggle a list of idle-effect objects. When no materials were assigned, Init fills materialList
 * from every child renderer, inactive ones included, and records each material's starting queue at
 * the same index. ChangeQueue then sets one queue on all materials and Reset puts each one back.
 * Init also caches HeadTrasform's world position.
 */
using UnityEngine;
using System.Collections.Generic;

public class RenderQueueScript : MonoBehaviour {

	public List<Material> materialList = new List<Material>();

	private List<int> materialQueue = new List<int>();
    
    public List<GameObject> IdleEffect = new List<GameObject>();

    public Transform HeadTrasform;
    public Vector3 HeadTrasformPos;

    void Start ()
    {
        Init();
	}

    public void Init()
    {
        // Materials are gathered only when the list is empty, so calling Init again adds no
        // duplicates.
        if (materialList.Count == 0)
        {
            var renders = gameObject.GetComponentsInChildren<Renderer>(true);
            for (int i = 0; i < renders.Length; i++) 
            {
                if(renders[i] != null)
                {
                    foreach (var mat in renders[i].materials)
                    {
                        materialList.Add(mat);
                        // materialQueue is filled in step with materialList; Reset
                        // pairs the two by index.
                        materialQueue.Add(mat.renderQueue);
                    }
                }
            }            
        }
        else if (materialQueue.Count == 0)
        {
            // Materials assigned in the inspector: record their queues once, in the same order.
            foreach (var mat in materialList)
            {
                materialQueue.Add(mat.renderQueue);
            }
        }

        if (HeadTrasform != null)
        {
            // Taken once, so later movement of HeadTrasform is not reflected in this value.
            HeadTrasformPos = HeadTrasform.position;
        }
        else
        {
            Debug.Log("HeadTrasform is null");
        }
    }


    /// <summary>
    /// 隐藏IdleEffect
    /// </summary>
    public void HideIdleEffect()
    {
        foreach (var item in IdleEffect)
        {
            item.SetActive(false);
        }
    }

    /// <summary>
    /// 显示IdleEffect
    /// </summary>
    public void ShowIdleEffect()
    {
        foreach (var item in IdleEffect)
        {
            item.SetActive(true);
        }
    }

    public void ChangeQueue(int renderQueue) {
        foreach (var mat in materialList) {
            mat.renderQueue = renderQueue;
        }
    }

    /// <summary>
    /// Relies on Init having run, so that materialQueue has an entry for every index of
    /// materialList.
    /// </summary>
    public void Reset() {
        for (int i = 0; i < materialList.Count; i++) {
            materialList[i].renderQueue = materialQueue[i];
        }
    }
    // Update is called once per frame
    void Update() {
    }
}
