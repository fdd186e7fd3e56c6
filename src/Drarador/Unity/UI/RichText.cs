/*
 * Renders a markup string as one row of child objects. SetRichText clears the old children and
 * asks RichTextManager.SplitText for ordered segments. _BuildComponents makes one child per
 * segment: a Text, a sprite Image, or a RawImage loaded from a remote folder. Each child is then
 * measured and laid out left to right at y 0 according to m_Horizontal. Segments that carry a
 * hyperlink also get a Button, and clicking it passes the segment's link string to onTapHyperlink
 * through m_LinkDic.
 */
using UnityEngine;
using UnityEngine.UI;
using Drarador.Unity.UI;
using System.Collections.Generic;
using UnityEngine.Events;
using Libra.Unity.UI;

namespace Drarador.Unity.UI
{
    public class RichText : BaseUGUI
    {
        /// <summary>
        /// When left empty, each text segment gets a dynamic OS Arial font.
        /// </summary>
        [SerializeField]
        Font m_Font;
        [SerializeField]
        Material m_MatText;
        /// <summary>
        /// Used for both sprite and remote images.
        /// </summary>
        [SerializeField]
        Material m_MatImg;
        [SerializeField]
        bool m_EnableOutline;
        [SerializeField]
        bool m_EnableShadow;
        /// <summary>
        /// 富文本属性
        /// </summary>
        [SerializeField]
        int m_FontSize = 20;
        [SerializeField]
        Color m_FontColor = Color.black;
        [SerializeField]
        float m_LineSpacing = 1;
        /// <summary>
        /// Applied as localScale to sprite images only. Layout multiplies their measured size by
        /// this scale.
        /// </summary>
        [SerializeField]
        [Range(0, 1)]
        float m_ImgScale = 1;
        /// <summary>
        /// 富文本对齐方式
        /// </summary>
        public enum HorizontalAlignment
        {
            Left,
            Center,
            Right,
        }

        [SerializeField]
        HorizontalAlignment m_Horizontal = HorizontalAlignment.Center;

        /// <summary>
        /// 点击超链接回调
        /// </summary>
        public UnityAction<string> onTapHyperlink = a => { };

        /// <summary>
        /// 添加超链接点击响应
        /// </summary>
        Dictionary<GameObject, string> m_LinkDic = new Dictionary<GameObject, string>();

        /// <summary>
        /// 设置富文本
        /// </summary>
        /// <param name="str"></param>
        public void SetRichText(string str)
        {
            // Destroys the segments from any earlier call before new ones are built.
            ClearText();

            var dataList = RichTextManager.SplitText(str);
            if (dataList.Count > 0)
            {
                var rectList = _BuildComponents(dataList);
                var widths = new List<float>();
                var heights = new List<float>();
                float totalWidth = 0;
                float totalHeight = 0;
                foreach (var rect in rectList)
                {

                    float width = 0;
                    float height = 0;
                  
                    // Images are measured by sizeDelta, which SetNativeSize set for sprites. Text
                    // is measured by its preferred size, read straight from the Text component
                    // rather than from a rect that the ContentSizeFitter has not yet resized.
                    var txt = rect.gameObject.GetComponent<Text>();
                    if (txt == null)
                    {
                        width = rect.sizeDelta.x;
                        height = rect.sizeDelta.y;
                    }
                    else
                    {
                        width = txt.preferredWidth;
                        height = txt.preferredHeight;
                    }

                    // Converts to the size as drawn, so an image with m_ImgScale 0.5 takes half
                    // its native width in the row.
                    width *= rect.localScale.x;
                    height *= rect.localScale.y;
                  
                    widths.Add(width);
                    heights.Add(height);
                    totalWidth += width;
                    totalHeight += height;
                }

                // Positions are element centres relative to this rect's centre. They assume the
                // new children's default centred anchors and pivot. posX starts at the centre of
                // the first element.
                float posX = 0;
                float posY = 0;
                switch (m_Horizontal)
                {
                    case HorizontalAlignment.Left:
                        posX = -rectTransform.sizeDelta.x / 2 + widths[0] / 2;
                        break;
                    case HorizontalAlignment.Center:
                        // With widths 40 and 60 (total 100), posX starts at -50 + 20 = -30 and the
                        // next centre is 20, so the row spans -50 to 50.
                        posX = -totalWidth / 2 + widths[0] / 2;
                        break;
                    case HorizontalAlignment.Right:
                        // With a rect width of 200 and widths 40 and 60, the first centre is 100 -
                        // 100 + 20 = 20 and the row ends at the right edge, 100.
                        posX = rectTransform.sizeDelta.x / 2 - totalWidth + widths[0] / 2;
                        break;
                }
                int len = rectList.Count;
                for (int i = 0; i < len; i++)
                {
                    rectList[i].anchoredPosition = new Vector2(posX, posY);
                    if (i < len - 1)
                    {
                        // Moves from one centre to the next by half of each width. posY never
                        // changes, so there is no wrapping and every segment sits on a single
                        // line.
                        posX += widths[i] / 2 + widths[i + 1] / 2;
                    }
                }
            }
        }

        /// <summary>
        /// 移除文本
        /// </summary>
        public void ClearText()
        {
            int childCount = this.transform.childCount;
            // Runs backwards because DestroyImmediate detaches each child at once, which shifts
            // the indexes of later children.
            for (int i = childCount - 1; i >= 0; i--)
            {

                Object.DestroyImmediate(transform.GetChild(i).gameObject);
            }
        }


        /// <summary>
        /// 创建文本和图片
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        List<RectTransform> _BuildComponents(List<RichTextManager.RichTextData> list)
        {
            var rects = new List<RectTransform>();
            foreach (var item in list)
            {
                var go = new GameObject();
                go.transform.SetParent(this.transform);
                // A non-empty imgName marks an image segment. rawImgUrl decides whether it is a
                // remote RawImage or a sprite looked up by name.
                if (!string.IsNullOrEmpty(item.imgName))
                {
                    if (string.IsNullOrEmpty(item.rawImgUrl))
                    {
                        //如果是图片
                        go.name = "Image";
                        go.transform.localScale = new Vector3(m_ImgScale, m_ImgScale, m_ImgScale);
                        var image = go.AddComponent<Image>();
                        PNGs.SetImage(image, item.imgName, true);
                        image.material = m_MatImg;
                        // Sets the rect to the sprite's pixel size, which SetRichText reads back
                        // as the width and height.
                        image.SetNativeSize();
                    }
                    else
                    {
                        go.name = "RawImage";
                        go.transform.localScale = Vector3.one;
                        var rawImg = go.AddComponent<RawImage>();
                        rawImg.material = m_MatImg;
                        var getRawImg = go.AddComponent<RawImageGetter>();
                        getRawImg.autoImgSize = true;
                        // rawImgUrl holds the folder part and imgName the file name, as split by
                        // RichTextManager.SplitImgUrl.
                        getRawImg.LoadImage(item.rawImgUrl, item.imgName, string.Empty);
                    }
                }
                else
                {
                    go.name = "Text";
                    go.transform.localScale = Vector3.one;
                    var txt = go.AddComponent<Text>();

                    if (m_Font != null)
                    {
                        txt.font = m_Font;
                    }
                    else
                    {
                        // The fallback font is created anew for each text segment.
                        txt.font = Font.CreateDynamicFontFromOSFont("Arial", 1);
                    }
                    txt.text = item.txtStr;
                    txt.fontSize = m_FontSize;//只有这里会关系到宽度
                    txt.material = m_MatText;
                    txt.color = m_FontColor;
                    txt.lineSpacing = m_LineSpacing;
                    var widthFit = txt.gameObject.GetComponent<ContentSizeFitter>();
                    if (widthFit == null)
                    {
                        widthFit = txt.gameObject.AddComponent<ContentSizeFitter>();
                    }
                    // Makes the Text rect follow the text's preferred width and height once layout
                    // runs.
                    widthFit.horizontalFit = ContentSizeFitter.FitMode.PreferredSize;
                    widthFit.verticalFit = ContentSizeFitter.FitMode.PreferredSize;

                    if (m_EnableOutline)
                    {
                        var outline = go.AddComponent<Outline>();
                    }
                    if (m_EnableShadow)
                    {
                        var shadow = go.AddComponent<Shadow>();
                       
                    }
                }


                if (!string.IsNullOrEmpty(item.hyperlink))
                {
                    var btn = go.AddComponent<Button>();
                    // No colour or sprite transition, so the link text does not change look when
                    // pressed.
                    btn.transition = Selectable.Transition.None;
                    // Each key is a freshly created object, so Add never meets an existing key.
                    m_LinkDic.Add(go, item.hyperlink);
                    AddBtnDelegateEvent(go, delegate(GameObject obj)
                        {
                            // The link is looked up for the object the handler receives, not
                            // captured from the loop.
                            onTapHyperlink(m_LinkDic[obj] );
                        }
                    );
                }
                // Text, Image and RawImage are UI graphics that give their object a RectTransform,
                // so this cast yields a RectTransform.
                rects.Add(go.transform as RectTransform);
            }
            return rects;
        }
    }
}
