/*
 * Scrolls two background panels left as an endless strip: the head panel moves 25 units per second
 * and the tail is pinned 1654 units to its right.
 */
using Libra.Unity.UI;
using UnityEngine;

public class CharacterBgMove : MonoBehaviour 
{
	// 用於移動的tweener;
	DG.Tweening.Tweener t;
	// 角色已移動狀態;
	int state; 
	float startTime;
	// bg1是前景背景，bg2是後景背景;
	public GameObject bg1;
	public GameObject bg2;
	protected GameObject headBg;
	protected GameObject tailBg;
	// Use this for initialization
	void Start () {
		// 從bg1開始移動;
		headBg = bg1;
		tailBg = bg2;
	}
	
	void Update () {
		// 每幀向左移動;
		float preposx=headBg.GetComponent<RectTransform>().anchoredPosition.x;
		preposx-=25*Time.deltaTime;
		headBg.GetComponent<RectTransform>().anchoredPosition=new Vector2(preposx, 0);
		tailBg.GetComponent<RectTransform>().anchoredPosition = headBg.GetComponent<RectTransform>().anchoredPosition + new Vector2(1654, 0);
		// 如果前景背景移動超出屏幕，重置前景背景的位置→把前景背景挪回最右端->複位;
		if (preposx < -1460)
		{
			// Once the head passes -1460 the tail, then near 194, becomes the head, and the old
			// head is placed behind it next frame.
			GameObject switch_tem;
			switch_tem = headBg;
			headBg=tailBg;
			tailBg=switch_tem; ;
		}
	}
}
