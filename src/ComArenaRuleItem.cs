/*
 * Stacks rule text lines vertically and resizes the item to their total height.
 */
using UnityEngine;
using UnityEngine.UI;

public class ComArenaRuleItem : MonoBehaviour {

	public Text[] ruleTxt;
	public int spacing;
	// Use this for initialization
	void Start () {
	
	}
	public virtual void SetData(string[] strArry)
	{
		float totalH = 0;
		for (int i = 0; i < strArry.Length; i++) {
			ruleTxt [i].text = strArry [i];
			// Each text is centred half its preferredHeight below the running total; strArry must
			// not outnumber ruleTxt. Example: heights 40 and 20 with spacing 10 give y -20 and -60
			// and a height of 70.
			ruleTxt[i].GetComponent<RectTransform> ().anchoredPosition = new Vector2(ruleTxt[i].GetComponent<RectTransform> ().anchoredPosition.x,
				-totalH - ruleTxt [i].preferredHeight / 2);
			totalH += ruleTxt [i].preferredHeight + spacing;

		} 
		totalH -= spacing;
		(transform as RectTransform).sizeDelta = new Vector2 (GetComponent<RectTransform> ().sizeDelta.x, totalH);
	} 

}
