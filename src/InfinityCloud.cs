/*
 * Drifts a UI cloud image to the right across the screen and wraps it back to the left once it has
 * fully passed the right edge. Init picks the sprite and size from cloudType, places the cloud
 * under the given parent, then sets isStart and a random speed. Update moves the cloud only after
 * that, but it runs the wrap check every frame.
 */
using UnityEngine;
using Libra.Unity;
using Libra.Unity.UI;
using UnityEngine.UI;

public class InfinityCloud : MonoBehaviour {

    public int cloudType = 1;
    public float speed = 5;
    private bool isStart;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Moves by speed canvas units per frame, so the pace follows the frame rate. The field's
        // starting value of 5 never drives movement, because isStart only turns true inside Init,
        // which replaces speed in the same call.
        if (isStart)
            (transform as RectTransform).anchoredPosition += new Vector2(speed, 0);

        // Example: a type 3 cloud is 391 wide. On a 1280-pixel screen it jumps to x = -391,
        // keeping its y, as soon as x exceeds 1671.
        if ((transform as RectTransform).anchoredPosition.x > Screen.width + (transform as RectTransform).sizeDelta.x)
        {
            (transform as RectTransform).anchoredPosition = new Vector2(-(transform as RectTransform).sizeDelta.x, (transform as RectTransform).anchoredPosition.y);
        }
	}

    public void Init(int type, Transform _parent, Vector2 startPos)
    {
        //更新数据
        this.cloudType = type;
        transform.parent = _parent;
        Image img = this.GetComponent<Image>();

        string img_name = "tttCloud1";
        // A type outside 1–10 keeps the name tttCloud1 and leaves sizeDelta as it already was.
        switch(cloudType)
        {
            case 1:
                img_name = "tttCloud1";
                (transform as RectTransform).sizeDelta = new Vector2(181, 96);
                break;

            case 2:
                img_name = "tttCloud2";
                (transform as RectTransform).sizeDelta = new Vector2(284, 120);
                break;

            case 3:
                img_name = "tttCloud3";
                (transform as RectTransform).sizeDelta = new Vector2(391, 168);
                break;

            case 4:
                img_name = "tttCloud4";
                (transform as RectTransform).sizeDelta = new Vector2(295, 105);
                break;

            case 5:
                img_name = "tttCloud5";
                (transform as RectTransform).sizeDelta = new Vector2(188, 94);
                break;

            case 6:
                img_name = "tttCloud6";
                (transform as RectTransform).sizeDelta = new Vector2(262, 184);
                break;

            case 7:
                img_name = "tttCloud7";
                (transform as RectTransform).sizeDelta = new Vector2(259, 188);
                break;

            case 8:
                img_name = "tttCloud8";
                (transform as RectTransform).sizeDelta = new Vector2(320, 203);
                break;

            case 9:
                img_name = "tttCloud9";
                (transform as RectTransform).sizeDelta = new Vector2(247, 214);
                break;

            case 10:
                img_name = "tttCloud10";
                (transform as RectTransform).sizeDelta = new Vector2(225, 175);
                break;
        }

        //设置图片
        PNGs.SetImage(img, img_name, true);
        (transform as RectTransform).anchoredPosition = startPos;
        // Assigning transform.parent keeps the world transform, so the scale is reset to one after
        // reparenting.
        transform.localScale = Vector3.one;
        isStart = true;
        speed = Random.Range(0.1f, 0.18f);
    }
}
