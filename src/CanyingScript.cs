/*
 * Spawns afterimages of a source object. After Init picks the source, Update clones it every
 * _creattime seconds while fewer than 20 clones are listed. Each clone gets a shanchucanyign that
 * recolors it and later removes it from canyingList and destroys it.
 */
using UnityEngine;
using System.Collections.Generic;

public class TagData
{
	public static string BackType_RunBack = "runback";
}
public class canying : MonoBehaviour {

    private const int maxNum = 20;
	GameObject _canying;
	float _time;
	public float _creattime = 2f;
	public float _deletetime = 0.1f;
	Animator animator;
	public List<GameObject> canyingList;
    public Color _cancolor;
    public string material;
    public string deleteobj;
	 public void Init(GameObject obj ){
		_canying = obj;
		// With no object given, the parent is used; if both are missing, Update never spawns.
		if(_canying == null && transform.parent != null)
		{
			_canying = transform.parent.gameObject;
		}
		canyingList = new List<GameObject>(maxNum);
		if(_canying != null)
		{
			animator = _canying.GetComponent<Animator>();
		}
	}

	// Use this for initialization
	void Start ()
	{
	
	}

	void OnGUI()
	{
	}

	// Update is called once per frame
	void Update () 
	{
		if (_canying != null && gameObject != null) 
		{
			_time += Time.deltaTime;
			if (_time >= _creattime) 
			{
				if(canyingList.Count < maxNum)
				{
					GameObject  _son = Object.Instantiate (_canying) as GameObject;
					_son.transform.position = _canying.transform.position;
					_son.transform.rotation = _canying.transform.rotation;
					shanchucanyign ss= _son.AddComponent<shanchucanyign> ();
					// origin is the clone itself, and the back reference lets the clone leave
					// canyingList when it is deleted.
					ss.origin = _son;
					ss._canyingcolor = _cancolor;
					ss._destorytime = _deletetime;
					ss.canyingScript =this;
					ss.material = material;
                    ss.deleteObj = deleteobj;
					canyingList.Add (_son);
				}
				
				// The timer restarts even at the cap, so a full list skips that spawn instead of
				// retrying next frame.
				_time=0;
			}
        }
    }
}
