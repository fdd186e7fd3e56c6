using UnityEngine;

public class LoadingDonghuaScript : MonoBehaviour {
	public MeshRenderer mat;
	public MeshRenderer matMask;
	public MeshRenderer[] matList;
	public MeshRenderer[] matMaskList;
	// Use this for initialization
	void Start () {
		// Random.Range with int bounds excludes the upper one, so the index is 0 to 3 and both
		// lists need at least four entries.
		int tex = UnityEngine.Random.Range(0,4);
		// The same index picks the texture and its mask, so the two lists must stay in matching
		// order.
		mat.material.mainTexture = matList[tex].material.mainTexture;
		matMask.material.mainTexture = matMaskList[tex].material.mainTexture;
		
		GetComponent<Animator>().Play("loading_donghua_new");
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
