/*
 * Builds a stacked tree out of image segments and records where leaves may grow on each one. A
 * TreePartImg built from a segment type fixes its sprite name, its size and a set of TreePoint
 * leaf anchors. SetObj then creates the UI image under a parent and stacks it on top of the
 * previous sibling, nudging x by an amount chosen from a pair of segment types. Each TreePoint
 * stores a local position, a small random jitter, a randomly drawn leaf type, an optional front
 * leaf type and flip or rotation settings, all set at construction or right after it.
 */
using UnityEngine;
using UnityEngine.UI;
using Libra.Unity.UI;
using Libra.Unity;
using System;
using System.Collections.Generic;
using LitJson;

#region 树的加载
//树砖块的扩展类
public class TreePartImg
{
    //树砖块的类型
    public enum ImgType
    {
        /// <summary>
        /// The numeric values have gaps (8–11, 18–20), so an integer cast to ImgType can land on a
        /// value with no case below. Such a segment gets no image name, a zero size and no leaf
        /// points.
        /// </summary>
        Bottom = 0,
        LowTwoFloor1 = 1,
        LowTwoFloor2 = 2,
        LowTwoFloor3 = 3,
        LowConnect1_2 = 4,
        LowConnect2_3 = 5,
        LowConnect3_1 = 6,
        LowMediumConnect = 7,
        MediumTwoFloor1 = 12,
        MediumTwoFloor2 = 13,
        MediumTwoFloor3 = 14,
        MediumConnect1_2 = 15,
        MediumConnect2_3 = 16,
        MediumHighConnect = 17,
        HighTwoFloor1 = 21,
        HighTwoFloor2 = 22,
        HighTwoFloor3 = 23,
        HighTwoFloor1_2 = 24,
        HighTwoFloor2_3 = 25,
    }

    //砖块的类型
    public ImgType imgType;
    //砖块的名称
    public string imgName;
    //砖块图片
    public GameObject imgObj;
    //砖块下面原点的位置
    public Vector2 imgRect;
    //当前砖块上叶子可以生成的位置
    public List<TreePoint> treePoints = new List<TreePoint>();
    //自动旋转的角度
    public Vector3 autoRotation = new Vector3(0, 15, 10);

    public TreePartImg(ImgType type)
    {
        this.imgType = type;
        // Ten fixed slots are filled per type, and the non-null ones are copied into treePoints in
        // slot order. The most any type uses is eight (LowMediumConnect). Bottom and LowTwoFloor2
        // fill none, which leaves treePoints empty.
        TreePoint[] points = new TreePoint[10] { null, null, null, null, null, null, null, null, null, null };
        switch (imgType)
        {                    //树砖块
            case ImgType.Bottom:                             
                imgName = "tttlowdz";
                // imgRect becomes the image's sizeDelta in SetObj. If this Bottom piece is the one
                // placed at (250, 125) there, that y is half its 250 height, which puts its lower
                // edge on the bottom-left anchor.
                imgRect = new Vector2(416f, 250f);
                break;
            //小层类
            case ImgType.LowTwoFloor1:                        
                imgName = "tttlow1";
                imgRect = new Vector2(438f, 298f);
                // Points on this segment take only coordinates, so each of their leaves is drawn
                // at random from the first leaf group.
                points[0] = new TreePoint(-120f, -40f);
                points[1] = new TreePoint(116.5f, 32f);
                points[2] = new TreePoint(-122f, 104f);
                points[3] = new TreePoint(116f, 171f);
                break;
            case ImgType.LowTwoFloor2:                           
                imgName = "tttlow1";
                imgRect = new Vector2(438f, 298f);  
                break;
            case ImgType.LowTwoFloor3:
                imgName = "tttlow3";
                imgRect = new Vector2(280f, 122f);
                points[0] = new TreePoint(-130f, -28);
                points[1] = new TreePoint(128f, 10);
                break;
            //小层连接
            case ImgType.LowConnect1_2:                        
                imgName = "tttlow1_2";
                imgRect = new Vector2(348f, 294f);
                points[0] = new TreePoint(-145f, -130f);
                points[1] = new TreePoint(135f, -12f);
                points[2] = new TreePoint(-144f, 46f);
                points[3] = new TreePoint(150f, 102f);
                break;
            case ImgType.LowConnect2_3:
                imgName = "tttlow2_3";
                imgRect = new Vector2(348f, 268f);
                points[0] = new TreePoint(-140, -99f);
                points[1] = new TreePoint(136.9f, -31.1f);
                points[2] = new TreePoint(-129.6f, 39);
                points[3] = new TreePoint(140, 85);
                break;
            case ImgType.LowConnect3_1:
                imgName = "tttlow3_1";
                imgRect = new Vector2(348f, 268f);
                points[0] = new TreePoint(-125, -114f);
                points[1] = new TreePoint(135, -65);
                points[2] = new TreePoint(-130, 10f);
                points[3] = new TreePoint(137, 120);
                break;
            case ImgType.LowMediumConnect:
                imgName = "tttLow_Medium";
                imgRect = new Vector2(417f, 569f);
                points[0] = new TreePoint(-45f, -240f);
                points[1] = new TreePoint(48f, -146);
                points[2] = new TreePoint(-50f, -101f);
                points[3] = new TreePoint(40f , -54 );
                // Passing a minimum and a maximum one apart pins the type: the range [13, 14) can
                // only yield 13, which is leaf2_3.
                points[4] = new TreePoint(-26.5f, 1.5f, 13, 14);
                // FlipY overwrites roation as a whole, so it must come after any roation
                // assignment that should not be lost. No point here sets both.
                points[5] = new TreePoint(25f, 75f, 12, 13); points[5].FlipY();
                points[6] = new TreePoint(-25f, 187, 11, 12);
                points[7] = new TreePoint(41, 225, 15, 16); points[7].FlipY();
                break;

            //中层类
            case ImgType.MediumTwoFloor1:                      
                imgName = "tttMedium1";
                imgRect = new Vector2(217, 181f);
                points[0] = new TreePoint(-24f, -12f, 11, 12);
                points[1] = new TreePoint(62f, 57f, 12, 13);points[1].FlipY();
                break;
            case ImgType.MediumTwoFloor2:                      
                imgName = "tttMedium2";
                imgRect = new Vector2(266f, 184f);
                points[0] = new TreePoint(-45f, -62f, 16, 17);
                points[1] = new TreePoint(29, 36, 11, 12); points[1].FlipY();
                break;
            case ImgType.MediumTwoFloor3:                          
                imgName = "tttMedium3";
                imgRect = new Vector2(203f, 173f);
                points[0] = new TreePoint(-37.5f, -48.5f, 15, 16);
                points[1] = new TreePoint(35.5f, -29.5f, 12, 13);points[1].FlipY();
                break;
            //中层连接
            case ImgType.MediumConnect1_2:                              
                imgName = "tttMedium1_2";
                imgRect = new Vector2(267f, 365f);
                points[0] = new TreePoint(-25.5f, -125, 12, 13);
                points[1] = new TreePoint(22.5f, -20, 15, 16);points[1].FlipY();
                points[2] = new TreePoint(-27.5f, 19f, 16, 17);
                points[3] = new TreePoint(14.5f, 130f, 12, 13);points[3].FlipY();
                break;
            case ImgType.MediumConnect2_3:                                
                imgName = "tttMedium2_3";
                imgRect = new Vector2(266f, 357f);
                points[0] = new TreePoint(-43.5f, -145.5f, 16, 17);
                points[1] = new TreePoint(35.5f, -45.5f, 12, 13);points[1].FlipY();
                points[2] = new TreePoint(-35.5f, 41.5f, 12, 13);
                points[3] = new TreePoint(20.5f, 107.5f, 15, 16);points[3].FlipY();
                break;
            case ImgType.MediumHighConnect:
                imgName = "tttMedium_High";
                imgRect = new Vector2(410, 777);
                points[0] = new TreePoint(-38.5f, -317, 13, 14);
                points[1] = new TreePoint(21, -197.5f, 15, 16); points[1].FlipY();
                points[2] = new TreePoint(-48.5f, -97, 11, 12);
                // The five-argument form also sets a front leaf: leafType resolves to leaf3_3
                // (range 26 to 27) and frontLeafType to leaf3_1. Only the integer constructor can
                // set a front type.
                points[3] = new TreePoint(-133.5f, 101.5f, (int)TreePoint.LeafType.leaf3_3, (int)TreePoint.LeafType.leaf3_3 + 1, (int)TreePoint.LeafType.leaf3_1);
                // Here the leaf is exactly leaf3_2 with no front type. Upper-tier points name
                // leaf3 types directly instead of passing numeric ranges.
                points[4] = new TreePoint(159.5f, 193, TreePoint.LeafType.leaf3_2);
                points[5] = new TreePoint(-147, 292.5f, TreePoint.LeafType.leaf3_2);

                break;

            //高层
            case ImgType.HighTwoFloor1:                                
                imgName = "tttHigh1";
                imgRect = new Vector2(409, 187);
                points[0] = new TreePoint(101, -23f, TreePoint.LeafType.leaf3_3);
                // Setting roation directly tilts the leaf 15° around z without marking it flipped.
                points[1] = new TreePoint(-133, 49f, TreePoint.LeafType.leaf3_2); points[1].roation = new Vector3(0, 0, 15);
                break;
            case ImgType.HighTwoFloor2:                                
                imgName = "tttHigh2";
                imgRect = new Vector2(358, 165);
                points[0] = new TreePoint(131f, -28.5f, TreePoint.LeafType.leaf3_2);
                points[1] = new TreePoint(-115.5f,48, (int)TreePoint.LeafType.leaf3_3, (int)TreePoint.LeafType.leaf3_3 + 1,
                    (int)TreePoint.LeafType.leaf3_2); points[1].roation = new Vector3(0, 0, 90);
                break;
            case ImgType.HighTwoFloor3:                                
                imgName = "tttHigh3";
                imgRect = new Vector2(424, 164);
                points[0] = new TreePoint(117, -3.5f, TreePoint.LeafType.leaf3_1);
                points[1] = new TreePoint(-120f, 62f, TreePoint.LeafType.leaf3_2);
                break;
            //高层连接
            case ImgType.HighTwoFloor1_2:                                     
                imgName = "tttHigh1_2";
                imgRect = new Vector2(338, 294);
                points[0] = new TreePoint(134.5f, -99.5f, TreePoint.LeafType.leaf3_2);
                points[1] = new TreePoint(-126.5f, -34.5f, TreePoint.LeafType.leaf3_1);
                points[2] = new TreePoint(117, 49, (int)TreePoint.LeafType.leaf3_3, (int)TreePoint.LeafType.leaf3_3 + 1,
                    (int)TreePoint.LeafType.leaf3_1); points[2].roation = new Vector3(0, 180, 45);
                    // A y rotation of 180 mirrors this point as FlipY would, yet isFlipY stays
                    // false because FlipY is not called. frontRotaion gives the front leaf its own
                    // angle.
                    points[2].frontRotaion = new Vector3(0, 180, -15);
                points[3] = new TreePoint(-147f, 125, TreePoint.LeafType.leaf3_2);
                break;
            case ImgType.HighTwoFloor2_3:                                      
                imgName = "tttHigh2_3";
                imgRect = new Vector2(466, 330);
                points[0] = new TreePoint(133f, -106f, TreePoint.LeafType.leaf3_2);
                points[1] = new TreePoint(-140f, -32, (int)TreePoint.LeafType.leaf3_3, (int)TreePoint.LeafType.leaf3_3 + 1,
                    (int)TreePoint.LeafType.leaf3_1); points[1].roation = new Vector3(0, 0, 90); points[1].frontRotaion = new Vector3(0, 0, 10);
                points[2] = new TreePoint(116.5f, 81, (int)TreePoint.LeafType.leaf3_3, (int)TreePoint.LeafType.leaf3_3 + 1,
                    (int)TreePoint.LeafType.leaf3_2); points[2].roation = new Vector3(0, 180, 90);
                points[3] = new TreePoint(-120f, 146, TreePoint.LeafType.leaf3_3);
                break;
        }

        //计算当前砖块的树叶数据
        foreach(var point in points)
        {
            if (point == null)
                continue;

            treePoints.Add(point);
        }
    }

    //创建砖块的实体信息
    public void SetObj(Transform parentTf, ImgType type1, ImgType type2)
    {
        // Each call creates a fresh GameObject, and imgObj then refers only to the newest one.
        this.imgObj = new GameObject();
        // Adding an Image also gives the object a RectTransform, which the
        // GetComponent<RectTransform> calls below rely on.
        this.imgObj.AddComponent<Image>();
        PNGs.SetImage(imgObj.GetComponent<Image>(), imgName, true);
        // Parenting through transform.parent keeps the world transform, so the scale is reset to
        // one at the end. The new image becomes the parent's last child, and the test below reads
        // its sibling index.
        imgObj.transform.parent = parentTf;
        imgObj.GetComponent<RectTransform>().sizeDelta = imgRect;
        // An index above 1 means at least two children come before this one. At index 0 or 1 the
        // image takes the fixed spot (250, 125) in the else branch instead of being stacked.
        if(imgObj.transform.GetSiblingIndex() > 1)
        {
            RectTransform rt = parentTf.GetChild(imgObj.transform.GetSiblingIndex() - 1).GetComponent<RectTransform>();
            // Anchoring at the parent's bottom-left corner makes anchoredPosition measured from
            // there. This lines up with the previous piece when that piece was anchored the same
            // way.
            imgObj.GetComponent<RectTransform>().anchorMin = new Vector2(0, 0);
            imgObj.GetComponent<RectTransform>().anchorMax = new Vector2(0, 0);

            // The x nudge is chosen by the pair (type1, type2), not by this piece's own imgType.
            // Any pair not listed keeps x equal to the previous sibling's x, as
            // MediumConnect1_2→MediumTwoFloor2 and MediumTwoFloor2→MediumConnect2_3 also set
            // explicitly.
            float posX, posY;
            posX = rt.anchoredPosition.x;
            // With the default centred pivot, centres are stacked so the edges touch: new y =
            // previous y + previous height / 2 + own height / 2. Example: the previous piece is
            // Bottom at (250, 125), 250 high, and the new one is LowTwoFloor1, 298 high, with
            // type1 Bottom and type2 LowTwoFloor1. That gives y = 125 + 125 + 149 = 399 and x =
            // 250 − 2 = 248.
            posY = rt.anchoredPosition.y + rt.sizeDelta.y / 2 + imgObj.GetComponent<RectTransform>().sizeDelta.y / 2;

            //根据具体的类型进行坐标的偏移，并且计算每块图片之间的位置
            switch (type1)
            {
                //底座
                case ImgType.Bottom:
                    if (type2 == ImgType.LowTwoFloor1)
                    {
                        posX = rt.anchoredPosition.x - 2;
                    }
                    break;
                //小层2
                case ImgType.LowTwoFloor1:
                    if (type2 == ImgType.LowConnect1_2)
                    {
                        posX = rt.anchoredPosition.x + 4.4f;
                    }
                    break;
                //小层2——3
                case ImgType.LowConnect1_2:
                    if (type2 == ImgType.LowTwoFloor2)
                    {
                        posX = rt.anchoredPosition.x + 1f;
                    }
                    break;
                //小层3
                case ImgType.LowTwoFloor2:
                    if (type2 == ImgType.LowConnect2_3)
                    {
                        posX = rt.anchoredPosition.x - 1f;
                    }
                    break;
                //小层3——4
                case ImgType.LowConnect2_3:
                    if (type2 == ImgType.LowTwoFloor3)
                    {
                        posX = rt.anchoredPosition.x + 10.3f;
                    }
                    break;
                //小层4
                case ImgType.LowTwoFloor3:
                    if (type2 == ImgType.LowConnect3_1)
                    {
                        posX = rt.anchoredPosition.x - 3f;
                    }
                    else if (type2 == ImgType.LowMediumConnect)
                    {
                        // LowTwoFloor3 is the only type1 with two outcomes: x moves 3 left toward
                        // LowConnect3_1 and 13.3 left toward LowMediumConnect.
                        posX = rt.anchoredPosition.x - 13.3f;
                    }
                    break;
                //小层4——1
                case ImgType.LowConnect3_1:
                    if (type2 == ImgType.LowTwoFloor1)
                    {
                        posX = rt.anchoredPosition.x - 7f;
                    }
                    break;
                //小到中的连接
                case ImgType.LowMediumConnect:
                    if (type2 == ImgType.MediumTwoFloor1)
                    {
                        posX = rt.anchoredPosition.x - 16.6f;
                    }
                    break;
                //中层1
                case ImgType.MediumTwoFloor1:
                    if (type2 == ImgType.MediumConnect1_2)
                    {
                        posX = rt.anchoredPosition.x + 24.53f;
                        // This is the only pair that also shifts y, lowering the piece by 1.5.
                        posY -= 1.5f;
                    }
                    break;
                //中层1——2
                case ImgType.MediumConnect1_2:
                    if (type2 == ImgType.MediumTwoFloor2)
                    {
                        posX = rt.anchoredPosition.x;
                    }
                    break;
                //中层2
                case ImgType.MediumTwoFloor2:
                    if (type2 == ImgType.MediumConnect2_3)
                    {
                        posX = rt.anchoredPosition.x;
                    }
                    break;
                //中层2——3
                case ImgType.MediumConnect2_3:
                    if (type2 == ImgType.MediumTwoFloor3)
                    {
                        posX = rt.anchoredPosition.x - 16.2f;
                    }
                    break;
                //中层3
                case ImgType.MediumTwoFloor3:
                    if (type2 == ImgType.MediumHighConnect)
                    {
                        posX = rt.anchoredPosition.x + 1.31f;
                    }
                    break;
                //中到高的过度
                case ImgType.MediumHighConnect:
                    if (type2 == ImgType.HighTwoFloor1)
                    {
                        posX = rt.anchoredPosition.x - 10.2f;
                    }
                    break;

                //高层1
                case ImgType.HighTwoFloor1:
                    if (type2 == ImgType.HighTwoFloor1_2)
                    {
                        posX = rt.anchoredPosition.x - 1.6f;
                    }
                    break;
                //高层1、2连接点
                case ImgType.HighTwoFloor1_2:
                    if (type2 == ImgType.HighTwoFloor2)
                    {
                        posX = rt.anchoredPosition.x - 11.5f;
                    }
                    break;
                //高层2
                case ImgType.HighTwoFloor2:
                    if (type2 == ImgType.HighTwoFloor2_3)
                    {
                        posX = rt.anchoredPosition.x - 3.6f;
                    }
                    break;
                //高层2、3连接点
                case ImgType.HighTwoFloor2_3:
                    if (type2 == ImgType.HighTwoFloor3)
                    {
                        posX = rt.anchoredPosition.x - 20.5f;
                    }
                    break;
            }
            imgObj.GetComponent<RectTransform>().anchoredPosition = new Vector2(posX, posY);
        }
        else
        {
            imgObj.GetComponent<RectTransform>().anchorMin = new Vector2(0, 0);
            imgObj.GetComponent<RectTransform>().anchorMax = new Vector2(0, 0);
            imgObj.GetComponent<RectTransform>().anchoredPosition = new Vector2(250, 125);
        }

        imgObj.transform.localScale = Vector3.one;
    }
}

//树叶的落点信息
public class TreePoint
{
    //树叶类型
    public enum LeafType
    {
        /// <summary>
        /// Values are grouped with gaps (4–10, 17–23). Integer bounds passed to TreePoint should
        /// stay on listed values, or the drawn value becomes an unnamed LeafType.
        /// </summary>
        leaf1_1 = 0,
        leaf1_2 = 1,
        leaf1_3 = 2,
        leaf1_4 = 3,

        leaf2_1 = 11,
        leaf2_2 = 12,
        leaf2_3 = 13,
        leaf2_4 = 14,
        leaf2_5 = 15,
        leaf2_6 = 16,

        leaf3_1 = 24,
        leaf3_2 = 25,
        leaf3_3 = 26,
    }

    //树叶对应的实体
    public GameObject leafObj;
    //原始坐标，  相对于叶子是砖块的坐标点
    public Vector2 pos;
    //随机的一个范围
    public Vector2 randomDelta;
    //叶子的类型
    public LeafType leafType;
    /// <summary>
    /// It is set only when the constructor gets an fType other than -1. Otherwise it stays leaf1_1,
    /// the enum's zero value.
    /// </summary>
    public LeafType frontLeafType;
    //随机坐标的范围
    public float randomRange = 1;
    //默认的叶子类型范围
    public int leafTypeNum = 2;
    //是否需要进行左右翻转的
    public bool isFlipY = false;

    //是否带有旋转
    public Vector3 roation = Vector3.zero;
    //前面叶子的角度
    public Vector3 frontRotaion = Vector3.zero;

    public GameObject floorBtn;
    public int floorIndex = 0;
    //创建一个点
    public TreePoint(Vector2 postion, int leafTypeMin, int leafTypeMax, int fType)
    {
        // Field initializers run before this body, so randomRange is 1 here and each jitter
        // component is a float in [-1, 1]. Changing randomRange later does not redraw randomDelta.
        this.pos = postion;
        this.randomDelta = new Vector2(UnityEngine.Random.Range(-this.randomRange, this.randomRange), UnityEngine.Random.Range(-this.randomRange, this.randomRange));
        // The integer Random.Range excludes leafTypeMax, so callers pass one past the last type
        // they want; equal bounds return leafTypeMin.
        int leaf = UnityEngine.Random.Range(leafTypeMin, leafTypeMax);
        this.leafType = (LeafType)leaf;

        if(fType != -1)
        {
            this.frontLeafType = (LeafType)fType;
        }
    }

    /// <summary>
    /// The defaults 0 and 3 yield leaf1_1, leaf1_2 or leaf1_3, never leaf1_4. The default -1 leaves
    /// the front type unset.
    /// </summary>
    public TreePoint(float x, float y, int leafTypeMin = 0, int leafTypeMax = 3, int fType = -1) : this(new Vector2(x, y), leafTypeMin, leafTypeMax, fType)
    {
    }

    /// <summary>
    /// Passes the type and the type plus one, which fixes leafType to exactly the given value.
    /// </summary>
    public TreePoint(float x, float y, LeafType leafTypeMin) : this(new Vector2(x, y), (int)leafTypeMin, (int)leafTypeMin + 1, -1)
    {
    }

    //进行左右翻转
    public void FlipY()
    {
        // Replaces any x or z tilt set earlier, and isFlipY stays true even if roation is
        // reassigned afterwards.
        roation = new Vector3(0, 180, 0);
        this.isFlipY = true;
    }
}
#endregion
