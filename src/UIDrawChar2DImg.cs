/*
 * Shows a drawn character's 2D card with its star count and localized name, and plays a scale
 * pulse on getObj when Refresh is called.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;

public class UIDrawChar2DImg : MonoBehaviour {
    public GameObject[] stars;
    public GameObject getObj;
    public Text name;
	// Use this for initialization
	void Start () {
	
	}

    public void SetData(CharacterData data)
    {
        int currStar = (int)data.rare;
        // Turns on the first rare stars out of five. For example, rare 3 shows stars 0 to 2 and
        // hides stars 3 and 4.
        for (int i = 0; i < 5; i++)
        {
            stars[i].SetActive(i < currStar);
        }
        name.text = LocalizationManager.GetInstance().GetString(data.name);
    }

    public void Refresh()
    {
        StartCoroutine(RefreshE());
    }

    IEnumerator RefreshE()
    {
        // Scales up to 2 over half a second, waits for that tween to finish, then scales back to 1
        // over another half second.
        getObj.transform.DOScale(2, 0.5f);
        yield return new WaitForSeconds(0.5f);
        getObj.transform.DOScale(1, 0.5f);
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
