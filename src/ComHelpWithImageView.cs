/*
 * Places the help image prefab for an item's imageID under this icon, at its position and unit
 * scale, first among siblings so later children draw over it.
 */
using UnityEngine;
using Libra.Unity.UI;
using UnityEngine.UI;

public class ComHelpWithImageView : ComIcon {
	public Text text;
	public void SetData(HelpWithImageDataItem dataItem){
		GameObject go = Util3D.CreatePrefabGameObject("UI/Help/" + dataItem.imageID);
		go.transform.position = gameObject.transform.position;
		go.transform.parent = gameObject.transform;
		go.transform.localScale = Vector3.one;
		go.transform.SetAsFirstSibling ();
	}
	void Start () {
	}

	// Update is called once per frame
	void Update () {
	}
		
}
