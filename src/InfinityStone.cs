/*
 * Places a floating stone or island image inside a UI parent, at a slightly randomized spot and
 * scale that depend on its type. Init reparents the object and sets its draw order among the
 * siblings. It then picks the sprite name, size, position and scale from stoneType, shifts the
 * stone up by areaY times the area number, and assigns the sprite last. Update does nothing, so
 * the placement stays fixed after Init.
 */
using UnityEngine;
using UnityEngine.UI;
using Libra.Unity;
using Libra.Unity.UI;

public class InfinityStone : MonoBehaviour {

    public int stoneType = 1;
    public float speed = 5;
    public float areaY = 425;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}

    public void Init(int area, int type, Transform _parent, int index)
    {
        //更新数据
        this.stoneType = type;
        // Assigning transform.parent keeps the world transform, so the branches below set the
        // scale and anchored position explicitly.
        transform.parent = _parent;
        // The sibling index sets draw order inside the parent, and later siblings are drawn over
        // earlier ones in a UI hierarchy. It is set right after reparenting so that it counts
        // among the new parent's children.
        transform.SetSiblingIndex(index);
        Image img = this.GetComponent<Image>();

        // A type not listed below, such as 9–15 or 20, keeps this name and leaves size, position
        // and scale unchanged, so only the area shift applies to it.
        string img_name = "tttCloud1";
        // Each branch sets the stone's base placement. The vertical offset of areaY × area is
        // added only after the switch: with area 2 and areaY 425, the stone rises by 850.
        switch (stoneType)
        {
            case 1:
                img_name = "floatstone1";
                (transform as RectTransform).sizeDelta = new Vector2(71, 105);
                (transform as RectTransform).anchoredPosition = new Vector2(430 + Random.Range(-30, 30), 350 + Random.Range(-40, 40));
                // The scale works out to 5/6 × 0.7 ≈ 0.583, while type 4 below uses 5/6 ≈ 0.833.
                // The integer Random.Range calls exclude their upper bound, so x falls in 400–459
                // and y in 310–389.
                transform.localScale = new Vector3(5, 5, 5) /6f * 0.7f;
                break;

            case 2:
                img_name = "floatstone2";
                (transform as RectTransform).sizeDelta = new Vector2(112, 161);
                (transform as RectTransform).anchoredPosition = new Vector2(430 + Random.Range(-30, 30), 350 + Random.Range(-40, 40));
                transform.localScale = new Vector3(5, 5, 5) / 6f * 0.7f;
                break;

            case 3:
                img_name = "floatstone3";
                (transform as RectTransform).sizeDelta = new Vector2(122, 162);
                (transform as RectTransform).anchoredPosition = new Vector2(430 + Random.Range(-30, 30), 350 + Random.Range(-40, 40));
                transform.localScale = new Vector3(5, 5, 5) / 6f * 0.7f;
                break;

            case 4:
                img_name = "floatstone4";
                (transform as RectTransform).sizeDelta = new Vector2(33, 63);
                (transform as RectTransform).anchoredPosition = new Vector2(430 + Random.Range(-30, 30), 350 + Random.Range(-40, 40));
                transform.localScale = new Vector3(5, 5, 5) /6f;
                break;

            // Types 5–8 reuse the four floatstone images of types 1–4 but sit near the lower left,
            // around (100, 120–130) ± 20. Their scale is smaller: 5/6 × 0.4 ≈ 0.333, or 5/6 × 0.8
            // ≈ 0.667 for type 8.
            case 5:
                img_name = "floatstone1";
                (transform as RectTransform).sizeDelta = new Vector2(71, 105);
                (transform as RectTransform).anchoredPosition = new Vector2(100 + Random.Range(-20, 20), 120 + Random.Range(-20, 20));
                transform.localScale = new Vector3(5, 5, 5) / 6f * 0.4f;
                break;

            case 6:
                img_name = "floatstone2";
                (transform as RectTransform).sizeDelta = new Vector2(112, 161);
                (transform as RectTransform).anchoredPosition = new Vector2(100 + Random.Range(-20, 20), 130 + Random.Range(-20, 20));
                transform.localScale = new Vector3(5, 5, 5) / 6f * 0.4f;
                break;

            case 7:
                img_name = "floatstone3";
                (transform as RectTransform).sizeDelta = new Vector2(122, 162);
                (transform as RectTransform).anchoredPosition = new Vector2(100 + Random.Range(-20, 20), 130 + Random.Range(-20, 20));
                transform.localScale = new Vector3(5, 5, 5) / 6f * 0.4f;
                break;

            case 8:
                img_name = "floatstone4";
                (transform as RectTransform).sizeDelta = new Vector2(33, 63);
                (transform as RectTransform).anchoredPosition = new Vector2(100 + Random.Range(-20, 20), 130 + Random.Range(-20, 20));
                transform.localScale = new Vector3(5, 5, 5) / 6f * 0.8f;
                break;

            //怪岛独立关卡掉落的石头
            case 16:
                // Types 16–19 sit near (460 or 440, 120). Their scale is 5/6 × 1.0 ≈ 0.833 for
                // 16–18 and 5/6 × 0.65 ≈ 0.542 for 19.
                img_name = "floatstone6";
                (transform as RectTransform).sizeDelta = new Vector2(152 , 235 );
                transform.localScale = new Vector3(5, 5, 5) / 6f * 1.0f;
                (transform as RectTransform).anchoredPosition = new Vector2(460 + Random.Range(-20, 20), 120 + Random.Range(-20, 20));
                break;
            case 17:
                img_name = "floatstone7";
                (transform as RectTransform).sizeDelta = new Vector2(117, 241);
                transform.localScale = new Vector3(5, 5, 5) / 6f * 1.0f;
                (transform as RectTransform).anchoredPosition = new Vector2(460 + Random.Range(-20, 20), 120 + Random.Range(-20, 20));
                break;
            case 18:
                img_name = "airIsland2";
                (transform as RectTransform).sizeDelta = new Vector2(111, 169);
                transform.localScale = new Vector3(5, 5, 5) / 6f * 1.0f;
                (transform as RectTransform).anchoredPosition = new Vector2(460 + Random.Range(-20, 20), 120 + Random.Range(-20, 20));
                break;
            case 19:
                img_name = "airIsland1";
                (transform as RectTransform).sizeDelta = new Vector2(405, 146);
                transform.localScale = new Vector3(5, 5, 5) / 6f * 0.65f;
                (transform as RectTransform).anchoredPosition = new Vector2(440 + Random.Range(-5, 5), 120 + Random.Range(-20, 20));
                break;
            // Types 21 and 22 sit near the upper left, around (90, 350), with an x jitter of only
            // −5 to 4.
            case 21:
                img_name = "airIsland3";
                (transform as RectTransform).sizeDelta = new Vector2(268, 425);
                transform.localScale = new Vector3(5, 5, 5) / 6f * 0.65f;
                (transform as RectTransform).anchoredPosition = new Vector2(90 + Random.Range(-5, 5), 350 + Random.Range(-20, 20));
                break;
            case 22:
                img_name = "floatstone8";
                (transform as RectTransform).sizeDelta = new Vector2(213, 357);
                transform.localScale = new Vector3(5, 5, 5) / 6f * 0.65f;
                (transform as RectTransform).anchoredPosition = new Vector2(90 + Random.Range(-5, 5), 350 + Random.Range(-20, 20));
                break;
        }
        (transform as RectTransform).anchoredPosition += new Vector2(0, areaY * area);
        //设置图片
        PNGs.SetImage(img, img_name, true);
    }
}
