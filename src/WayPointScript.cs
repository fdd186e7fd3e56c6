/*
 * Holds scene waypoint data and asset bundle dependency records. WayPointScript stores links to
 * other waypoints with direction codes and marks its position in the editor; the plain classes
 * track bundle references, a loaded flag and lists grouped by dependency type.
 */
using UnityEngine;

public class WayPointScript : MonoBehaviour {

	public int id;
	public int index;
	public int lastDirection;
	public WayPointScript[] wPointList;
	public int[] nextDirection;
	public int sceneType;
	public Transform foothold;
	public int foothold_nextPoint_Id;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnDrawGizmos()
	{
		// OnDrawGizmos runs for every waypoint, selected or not, so each shows as a radius-1
		// sphere in the scene view.
		Gizmos.DrawSphere(transform.position,1);
	}



}

public class PrefabDependency
{
	public string m_name = string.Empty;
	public int m_refCount;
	public AssetBundle m_assetBundle = null;
	public bool m_isDone = false;
}	
public class GlobalDependency
{
	public System.Collections.Generic.Dictionary<PrefabDependencyType, System.Collections.Generic.List<PrefabDependency> > m_dependency = new System.Collections.Generic.Dictionary<PrefabDependencyType, System.Collections.Generic.List<PrefabDependency> > ();
	public ThreadPriority Priority = ThreadPriority.Normal;
}

public class PrefabDependencys
{	//相互依赖
	public PrefabDependency m_prefab = new PrefabDependency ();
	/// <summary>
	/// Keyed by the same type as GlobalDependency, but lists hold short values instead of
	/// PrefabDependency objects.
	/// </summary>
	public System.Collections.Generic.Dictionary<PrefabDependencyType , System.Collections.Generic.List<short> > m_dependency = new System.Collections.Generic.Dictionary<PrefabDependencyType , System.Collections.Generic.List<short> > ();
}
