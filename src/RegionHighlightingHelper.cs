/*
 * Gives each map region index an overlay object that stays hidden until it is highlighted. Start
 * adds a HighlightableObject to every overlay and deactivates it. HighLightingOn activates the
 * overlay and starts a constant highlight in _color, and HighLightingOff reverses both steps.
 */
using UnityEngine;

public class RegionHighlightingHelper : MonoBehaviour {


    public GameObject[] regionAlphaBody;
    public Color _color;

    // Use this for initialization
    void Start () {
        if (regionAlphaBody == null)
        {
            return;
        }
        for (int i = 0; i < regionAlphaBody.Length; i++)
        {
            regionAlphaBody[i].AddComponent<HighlightableObject>();
            regionAlphaBody[i].SetActive(false);
        }
    }
    
    // Update is called once per frame
    void Update () {
    }

    public void HighLightingOn(int index) {
        regionAlphaBody[index].SetActive(true);
        regionAlphaBody[index].GetComponent<HighlightableObject>().ConstantOn(_color);
    }

    public void HighLightingOff(int index) {
        regionAlphaBody[index].SetActive(false);
        regionAlphaBody[index].GetComponent<HighlightableObject>().ConstantOff();
    }
}
