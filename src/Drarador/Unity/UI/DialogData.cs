/*
 * Parses tagged dialog text into a stack of single lines, each with an avatar id, a name and a
 * text, and builds such text back. The constructor finds each [Dialog] block, reads its optional
 * avatar and name and its content, then splits the content at '|' into one entry per part.
 */
using System;
using System.Collections.Generic;

namespace Drarador.Unity.UI
{
    public class DialogData
    {
        #region Format

        public static string StartSignDialog = "[Dialog]";
        public static string EndSignDialog = "[/Dialog]";

        public static string StartSignName = "[Name]";
        public static string EndSignName = "[/Name]";

        public static string StartSignAvatar = "[Avatar]";
        public static string EndSignAvatar = "[/Avatar]";

        public static string StartSignContent = "[Content]";
        public static string EndSignContent = "[/Content]";

        public static char SplitSignContent = '|';

        #endregion

        #region Public Methods

        private Stack<SingleDialog> m_DialogStack = new Stack<SingleDialog>();

        /// <summary>
        /// Example: "[Dialog][Name]A[/Name][Content]hi|yo[/Content][/Dialog]" gives two entries
        /// named A with texts "hi" and "yo", and Pop returns "hi" first.
        /// </summary>
        public DialogData(string txt)
        {
            //首先反序列化对话，然后倒序队列中
            Stack<SingleDialog> mTempStack = new Stack<SingleDialog>();
            
            //列出所有dialogTXT
            List<string> mTempDialogTXTList = _SplitTexts(txt, StartSignDialog, EndSignDialog);
            
            //反序列化DialogTXT
            foreach(string st in mTempDialogTXTList)
            {
                string avatarId = st.Contains(StartSignAvatar) ? _SplitText(st, StartSignAvatar, EndSignAvatar) : string.Empty;
                string name = st.Contains(StartSignName) ? _SplitText(st, StartSignName, EndSignName) : string.Empty;
                // Content has no Contains check, so without content tags the whole block text
                // becomes the content.
                string content = _SplitText(st, StartSignContent, EndSignContent);
                
                string[] contentArr = content.Split(new char[] { SplitSignContent });
                foreach(string item in contentArr)
                {
                    mTempStack.Push(new SingleDialog { avatarId = avatarId, name = name, text = item });
                }
            }

            // The temp stack holds the last line on top; moving it over reverses that, so the
            // first line ends on top.
            while(mTempStack.Count > 0)
            {
                m_DialogStack.Push(mTempStack.Pop());
            }
        }

        /// <summary>
        /// Joins the contents with '|' and wraps them in the tags the constructor reads, so
        /// BuildDialogStr("a", "b", "x", "y") parses back into two lines; a part containing '|'
        /// splits into more.
        /// </summary>
        public static string BuildDialogStr(string avatar, string name, params string[] contents)
        {
            string conStr = string.Empty;

            for(int i = 0, len = contents.Length; i < len; i++)
            {
                if(i > 0)
                {
                    conStr += SplitSignContent;
                }

                conStr += contents[i];
            }

            return StartSignDialog + StartSignAvatar + avatar + EndSignAvatar + StartSignName + name + EndSignName + StartSignContent + conStr + EndSignContent + EndSignDialog;
        }

        /// <summary>
        /// Returns the stored stack itself, so popping it consumes the lines.
        /// </summary>
        public Stack<SingleDialog> GetDialogs()
        {
            return m_DialogStack;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// 在text中以startSign截取欲获取的字符段，以endSign为结尾，返回全部截取的子字符串
        /// </summary>
        private List<string> _SplitTexts(string txt, string startSign, string endSign)
        {
            List<string> mList = new List<string>();

            // Each round cuts out the text between the start sign and the first end sign, then
            // drops everything up to that end sign so the next search starts after it.
            int startIndex = txt.IndexOf(startSign);
            while(startIndex >= 0)
            {
                startIndex = startIndex + startSign.Length;
                // The end sign has to follow its start sign, since the search runs from the start
                // of the remaining text.
                int endIndex = txt.IndexOf(endSign);
                int len = endIndex - startIndex;

                mList.Add(txt.Substring(startIndex, len));
                txt = txt.Substring(startIndex + len + endSign.Length);

                startIndex = txt.IndexOf(startSign);
            }

            // With no start sign the whole text becomes the one entry, so the list is never empty.
            if(mList.Count == 0)
            {
                mList.Add(txt);
            }

            return mList;
        }
        
        /// <summary>
        /// 在text中以startSign截取欲获取的字符段，以endSign为结尾，返回第一个截取的子字符串
        /// </summary>
        private string _SplitText(string txt, string startSign, string endSign)
        {
            List<string> list = _SplitTexts(txt, startSign, endSign);

            return list.Count > 0 ? list[0] : string.Empty;
        }

        #endregion

        public struct SingleDialog
        {
            public string avatarId;
            public string name;
            public string text;
        }
    }
}
