/*
 * Lays out a horizontal carousel of UI items that the user drags with the mouse. Each item has a
 * normalized position in nums. positionCurve maps that position to an x offset (times maxWidth),
 * and scaleCurve maps x back to a scale. ObjDepther then restacks the siblings so items nearer x =
 * 0 draw on top. SetData must be given the items first: the first call lays them out evenly, and
 * SetTop can later center one item.
 */
using System.Collections.Generic;
using UnityEngine;

public class TestDragger : MonoBehaviour {
    public List<GameObject> objList;
    public GameObject[] objs;
    public float[] nums;
    public AnimationCurve postionCurve;
    public AnimationCurve scaleCurve;

    public bool couldClicked = true;
    public float maxWidth = 300;
    public int ShowItem = 3;

    private Vector3 lastPos;
    private Vector3 currentPos;
    public bool isFirst;

    // Use this for initialization
    private void Start() {
        isFirst = true;
    }

    /// <summary>
    /// Later calls keep the existing nums and positions and only refresh scale and stacking.
    /// </summary>
    public void SetData(GameObject[] obj) {
        objs = obj;
        ////赋初始的位置及zindex
        if (isFirst) {
            Init();
        } else {
            ObjScaler();
            ObjDepther();
        }
    }

    private void Init() {
        isFirst = false;
        nums = new float[objs.Length];
        // Spreads the items evenly from 0: with 4 items, nums become 0, 0.25, 0.5 and 0.75.
        float oneNum = 1f / objs.Length;
        for (int i = 0; i < objs.Length; i++) {
            Debug.Log("transform.root:" + transform.root + " " + transform.root.localScale);
            (objs[i].transform as RectTransform).anchoredPosition = new Vector2(postionCurve.Evaluate(oneNum * i) * maxWidth, (objs[i].transform as RectTransform).anchoredPosition.y);
            Debug.Log("i:" + i + "obj vec2:" + (objs[i].transform as RectTransform).anchoredPosition);

            nums[i] = oneNum * i;
        }
        ObjScaler();
        ObjDepther();
    }

    // Update is called once per frame
    private void Update() {
        if (!couldClicked) {
            return;
        }
        // Setting both positions on press makes the first drag frame's delta zero, so the carousel
        // does not jump to the pointer.
        if (Input.GetMouseButtonDown(0)) {
            lastPos = Input.mousePosition;
            currentPos = Input.mousePosition;

        }
        if (Input.GetMouseButton(0)) {
            lastPos = currentPos;
            currentPos = Input.mousePosition;
            var delta = currentPos.x - lastPos.x;

            // Pixel movement is converted to curve units, so dragging maxWidth pixels shifts every
            // item by 1.
            ObjMover(delta / maxWidth);
            ObjScaler();
            ObjDepther();
        }
    }

    /// <summary>
    /// Adds the same delta to every item's value and places the item at positionCurve of that value
    /// times maxWidth, keeping its y.
    /// </summary>
    private void ObjMover(float delta) {
        var i = 0;
        foreach (var objItem in objs) {
            var tempvec2 = (objItem.transform as RectTransform).anchoredPosition;
            nums[i] += delta;
            //计算x比例 根据坐标得到x 换成(0-1)的值
            float temp = postionCurve.Evaluate(nums[i]);
            var num = temp * maxWidth;
            (objItem.transform as RectTransform).anchoredPosition = new Vector2(num, (objs[i].transform as RectTransform).anchoredPosition.y);
            i++;
        }
    }

    private void ObjScaler() {
        foreach (var objItem in objs) {
            var position = (objItem.transform as RectTransform).anchoredPosition;
            // Scale depends on the current x rather than on nums, so it follows whatever the
            // position curve produced.
            var num = scaleCurve.Evaluate((position.x) / maxWidth);
            objItem.transform.localScale = new Vector2(num, num);
        }
    }

    //根据角色大小排序
    private void ObjDepther() {
        // Insertion sort by absolute x, smallest first, with ties placed before existing items.
        // The loop then gives the first entry the highest sibling index so it renders last, on
        // top. Example: x values of -50, 0 and 120 sort to 0, -50, 120 and get sibling indexes 2,
        // 1, 0.
        var compList = new List<GameObject>();
        for (var i = 0; i < objs.Length; i++) {
            var insertPoint = 0;
            for (var j = 0; j < compList.Count + 1; j++) {
                insertPoint = j;
                if (insertPoint == compList.Count) {
                    break;
                }

                if (!DepthCompare(objs[i], compList[j])) {
                    continue;
                }

                break;
            }

            compList.Insert(insertPoint, objs[i]);
        }
        objList = compList;
        for (var i = compList.Count - 1; i >= 0; i--) {
            compList[i].transform.SetSiblingIndex(compList.Count - 1 - i);
        }
    }

    //越靠近中间 则layer depth越大
    private bool DepthCompare(GameObject a, GameObject b) {
        float anum, bnum;
        var vec2 = (a.transform as RectTransform).anchoredPosition;
        anum = Mathf.Abs(vec2.x);
        bnum = Mathf.Abs((b.transform as RectTransform).anchoredPosition.x);

        return anum <= bnum;
    }

    /// <summary>
    /// Places item index at 0.5 and the others 1/n apart around it: with 4 items and index 2, nums
    /// become 0, 0.25, 0.5 and 0.75. It relies on objList from an earlier ObjDepther run for the
    /// item count.
    /// </summary>
    public void SetTop(int index) {
        float oneNum = 1f / objs.Length;
        for (int i = 0; i < objList.Count; i++) {
            (objs[i].transform as RectTransform).anchoredPosition = new Vector2(postionCurve.Evaluate(0.5f - oneNum * (index - i)) * maxWidth, (objs[i].transform as RectTransform).anchoredPosition.y);
            nums[i] = 0.5f - oneNum * (index - i);
        }
        ObjScaler();
        ObjDepther();
    }

}
