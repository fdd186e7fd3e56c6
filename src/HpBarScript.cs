/*
 * Holds references to a health bar's HP, MP, shield, level and element widgets; Start and Update
 * do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class HpBarScript : MonoBehaviour {
	public Image HP;
	public Image HPDisplay;
	public Image MP;
	public Text HPText;
	public Text LEVELText;
	public Image SHIELD;
	public Image SHIELDDisplay;
	public Image SHIELDAlpha;
	public Image Element;

	public GameObject HPLow;
	public GameObject StrongShield;

	void Start () {
	
	}
	
	void Update () {
	
	}
}
