/*
 * Parses markup into an ordered list of segments. The string is first cut at the first literal "<a
 * herf" ... "</a>" pair. Text before it is split into text and image segments. The segments inside
 * it take the first quoted value as their hyperlink. The remainder is parsed again recursively.
 * Images are found the same way with "<img src" ... "</img>". Segments are appended to one shared
 * list in source order, and RichTextData instances are shared by reference, so later tagging also
 * changes entries already in the list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Drarador.Unity.UI
{

    public class RichTextManager
    {
        /// <summary>
        /// Splits at the last slash and returns the file name first and the folder, with its
        /// trailing slash, second. "res/icons/star.png" gives ["star.png", "res/icons/"]. With no
        /// slash the name is the whole string and the folder is empty.
        /// </summary>
        public static string[] SplitImgUrl(string url)
        {
            int lastSlash = url.LastIndexOf('/');
            string name = url.Substring(lastSlash + 1);
            string folder = url.Substring(0, lastSlash + 1);
            return new string[] { name, folder };
        }


        /// <summary>
        /// 将带表情的字符串解析为游戏资源可用的字符转数组
        /// </summary>
        public static List<RichTextData> SplitText(string txt)
        {
            var list = new List<RichTextData>();

            if (!string.IsNullOrEmpty(txt))
            {
                _SplitHyperlink(txt, list);
            }

            return list;
        }

        /// <summary>
        /// Cuts str around the first start marker and the first end marker after it, returning
        /// [before, inside, after]. For "ab&lt;x&gt;cd&lt;/x&gt;ef" with "&lt;x&gt;" and
        /// "&lt;/x&gt;": startIdx 2, endIdx 7, so the result is ["ab", "cd", "ef"]. If either
        /// marker is missing, the whole string comes back as before and the other two are empty.
        /// </summary>
        public static string[] SplitSingleText(string str, string start, string end)
        {
            string before = str;
            string center = string.Empty;
            string after = string.Empty;

            int startIdx = str.IndexOf(start);
            int strLen = str.Length;
            if (startIdx > -1)
            {
                int startLen = start.Length;
                // A start marker that ends the string has nothing after it to search, so the
                // string is returned unsplit.
                if (startIdx + startLen < strLen)
                {
                    int endOffset = str.Substring(startIdx + startLen).IndexOf(end);
                    int endIdx = endOffset > -1 ? endOffset + startIdx + startLen : -1;
                    int endLen = end.Length;
                    if (startIdx > -1 && endIdx > -1)
                    {
                        before = str.Substring(0, startIdx);
                        center = str.Substring(startIdx + startLen, endIdx - startIdx - startLen);
                        if (endIdx + endLen <= strLen)
                        {
                            after = str.Substring(endIdx + endLen);
                        }
                    }
                }
            }

            return new string[] { before, center, after };
        }



        static void _SplitHyperlink(string str, List<RichTextData> list)
        {
            // The start marker includes the attribute name, so body begins with the rest of the
            // opening tag. For <a herf="x">hi</a>, body is ="x">hi.
            var hyperlinkParams = SplitSingleText(str, "<a herf", "</a>");
            string before = hyperlinkParams[0];
            string body = hyperlinkParams[1];
            string after = hyperlinkParams[2];

            // Text before the link is added first, which keeps the source order.
            _SplitTextAndImg(before, list);

            if (!string.IsNullOrEmpty(body))
            {
                var hyperlinkUrlParams = SplitSingleText(body, "\"", "\"");
                string hyperlink = hyperlinkUrlParams[1];

                // Removes everything up to and including the first '>', leaving only the link's
                // inner content.
                body = body.Substring(body.IndexOf(">") + 1);
                var dataList = _SplitTextAndImg(body, list);
                // Only the segments made from this link's content are tagged. This works because
                // _SplitTextAndImg returns those segments separately from the shared list.
                foreach (var item in dataList)
                {
                    item.hyperlink = hyperlink;
                }
            }

            if (!string.IsNullOrEmpty(after))
            {
                _SplitHyperlink(after, list);
            }
        }

        /// <summary>
        /// Appends to the shared list and also returns just the segments made by this call and its
        /// recursive calls.
        /// </summary>
        static List<RichTextData> _SplitTextAndImg(string str, List<RichTextData> list)
        {
            var splitList = new List<RichTextData>();
            var txtAndImgParams = SplitSingleText(str, "<img src", "</img>");
            string before = txtAndImgParams[0];
            string body = txtAndImgParams[1];
            string after = txtAndImgParams[2];

            if (!string.IsNullOrEmpty(before))
            {
                var data = new RichTextData();
                data.txtStr = before;
                splitList.Add(data);
                list.Add(data);
            }
            if (!string.IsNullOrEmpty(body))
            {
                var data = new RichTextData();
                var imgSrcParams = SplitSingleText(body, "\"", "\"");
                string imgSrc = imgSrcParams[1];
                body = body.Substring(body.IndexOf(">") + 1);
                // The text between the tag and </img> is kept in txtStr, but RichText builds image
                // segments from imgName alone.
                data.txtStr = body;
                // Any source containing "http" is treated as remote and split into folder and file
                // name. Anything else is used as a sprite name.
                if (imgSrc.Contains("http"))
                {
                    var imgUrlParams = SplitImgUrl(imgSrc);
                    data.rawImgUrl = imgUrlParams[1];
                    data.imgName = imgUrlParams[0];
                }
                else
                {
                    data.imgName = imgSrc;
                }
                splitList.Add(data);
                list.Add(data);
            }
            if (!string.IsNullOrEmpty(after))
            {
                var imgDataList = _SplitTextAndImg(after, list);
                foreach (var imgData in imgDataList)
                {
                    splitList.Add(imgData);
                }
            }
            return splitList;
        }


        /// <summary>
        /// One segment. A non-empty imgName makes it an image, and a non-empty rawImgUrl marks that
        /// image as remote. hyperlink is set only for segments inside a link tag.
        /// </summary>
        public class RichTextData
        {
            public string txtStr
            {
                get;
                set;
            }
            public string imgName
            {
                get;
                set;
            }
            public string rawImgUrl
            {
                get;
                set;
            }
            public string hyperlink
            {
                get;
                set;
            }
        }
    }
}
