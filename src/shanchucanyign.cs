/*
 * Turns a clone made by canying into a frozen ghost. Start copies the animation state read from
 * origin onto this object's Animator, then removes the Animator. It swaps materials or shader and
 * color on the child renderers, hides or destroys unwanted children, and schedules Delete after
 * _destorytime seconds. Delete removes the clone from the spawner's list and destroys it.
 */
using UnityEngine;

public class shanchucanyign : MonoBehaviour {
	GameObject zi;
	public canying canyingScript;
	Animator animator;
	public GameObject origin;
	Shader _canyingshader;
	public Color _canyingcolor;
	public float _destorytime = 0.1f;
    [HideInInspector]
    public string material;
    public string deleteObj;
    // Use this for initialization
    void Start () 
	{
        
		_canyingshader = Shader.Find("Legacy Shaders/Transparent/SpecularX");
		animator = GetComponent<Animator>();
		Animator originaAnimator = origin.GetComponent<Animator>();
		
		AnimatorStateInfo stateInfo = originaAnimator.GetCurrentAnimatorStateInfo(0);
        Material material1 = Resources.Load(ConstantData.UsedShaderFolder+material)as Material ;
		// The state isn't copied while the origin is in a transition.
		if (originaAnimator.IsInTransition(0))
		{
			
		}
		else
		{
			animator.Play(stateInfo. nameHash, 0 , stateInfo.normalizedTime);
			
		}

		// Without its Animator, the mesh stays in the pose just set.
		Destroy (animator);
		// Only direct children are checked.
		foreach (Transform trans in transform)
		{
			if(trans.name == "renderObj")
			{
				foreach(Transform ttt in trans.transform)
				{
					Material[]m = new Material[ttt.GetComponent<Renderer>().materials.Length] ;
					for(int i = 0;i < m.Length;i++)
					{
						// Every material slot of each renderObj child gets the same loaded
						// material, and each slot's queue is then lowered by 100, e.g. 3000 to
						// 2900.
						m[i] = material1;
					}
					
					Renderer r = ttt.GetComponent<Renderer>();
					r.materials = m;
					for(int j = 0;j < r.materials.Length;j++)
					{
						int aa = r.materials[j].renderQueue;
                        r.materials[j].renderQueue = aa - 100;
					}
				}
				
			}
            else if (trans.GetComponent<SkinnedMeshRenderer>() != null)
            {
                trans.GetComponent<Renderer>().material.shader = _canyingshader;
                trans.GetComponent<Renderer>().material.color = _canyingcolor;
                Debug.Log("材质赋予成功");
            }
            if (deleteObj != string.Empty && trans.transform.name.Contains(deleteObj))
            {
                trans.gameObject.SetActive(false);
            }
			// Children whose names contain any of these markers are destroyed from the copy.
			if(trans.transform.name.Contains("canying") || trans.transform.name.Contains("Main Camera")|| trans.transform.name.Contains("attack")|| trans.transform.name.Contains("gnl"))
			{

                Debug.Log("删除残影生成物体");
				Destroy(trans.gameObject);
			}


		}
        Invoke("Delete",_destorytime);
    }
    void Delete()
    {
       // Removing the clone from canyingList frees a slot under the spawner's cap of 20.
       canyingScript.canyingList.Remove(gameObject);
       Destroy(gameObject);
    }
}
