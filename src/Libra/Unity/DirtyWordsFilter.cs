/*
 * Replaces banned words in SourceText with a chosen character. AddWord buckets words by first
 * character into an array indexed by that character's code. Filter scans the text left to right
 * and, at each position, tries only the words starting with that character, in the order they were
 * added. On the first full match it overwrites those characters in a copy and resumes after the
 * match, leaving SourceText itself unchanged.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


/************************************************
    脏字过滤类
    脏字库必须通过AddWord函数来添加过滤词语,
    调用Filter函数将文本内的脏字过滤后返回。
************************************************/
namespace Libra.Unity
{
    /// <summary>
    /// 词语组
    /// </summary>
    class WordGroup
    {
        /// <summary>
        /// Words sharing a first character, kept in the order AddWord received them; duplicates are
        /// kept.
        /// </summary>
        private List<String> groupList;

        public WordGroup()
        {
            groupList = new List<string>();
        }

        public void Add(String word)
        {
            groupList.Add(word);
        }

        public int Count()
        {
            return groupList.Count;
        }

        public String GetWord(int index)
        {
            return groupList[index];
        }
    }

    /// <summary>
    /// 脏字词库
    /// </summary>
    public class DirtyWordsFilter
    {
        /// <summary>
        /// 脏字词库
        /// </summary>
        private WordGroup[] MEMORYLEXICON = new WordGroup[65535];

        private string m_SourceText = string.Empty;

        public string SourceText
        {
            get { return m_SourceText; }
            set { m_SourceText = value; }
        }

        /// <summary>
        /// 加一个脏字，如果脏字库内存在这个对应的脏字，则加入脏字库内当前词组末尾。
        /// </summary>
        /// <param name="dirtyWord"></param>
        public void AddWord(String dirtyWord)
        {
            // The first character's code is the array index, so dirtyWord must be non-empty.
            WordGroup gp = MEMORYLEXICON[dirtyWord[0]];
            if (gp == null)
            {
                gp = new WordGroup();
                MEMORYLEXICON[dirtyWord[0]] = gp;
            }
            gp.Add(dirtyWord);
        }

        /// <summary>
        /// 返回过滤处理后的字符串
        /// </summary>
        /// <param name="replaceChar">替换后的字符</param>
        /// <returns>过滤后的字符串</returns>
        public string Filter(char replaceChar)
        {
            if (!string.IsNullOrEmpty(m_SourceText))
            {
                char[] sourceCharList = m_SourceText.ToCharArray();
                int textLen = m_SourceText.Length;
                for (int textPos = 0; textPos < textLen; textPos++)
                {
                    WordGroup gp = MEMORYLEXICON[SourceText[textPos]];
                    if (gp != null)
                    {
                        // The first matching word in insertion order wins. With "ab" added before
                        // "abc" and '*' as replaceChar, text "xabcy" becomes "x**cy".
                        for (int gpPos = 0; gpPos < gp.Count(); gpPos++)
                        {
                            // 获取脏词库里的词语
                            string word = gp.GetWord(gpPos);
                            // Words that would run past the end of the text are not compared.
                            int wordLen = word.Length;

                            //   如果单词存在，且不是最后匹配一组，则进行替换                            
                            if (wordLen > 0 && textPos + wordLen <= textLen)
                            {
                                //   对比sourceText和word是否一致，如果不是脏词则返回
                                bool isDirty = true;
                                for (int i = 0; i < wordLen; i++)
                                {
                                    if (word[i] != SourceText[textPos + i])
                                    {
                                        isDirty = false;
                                        break;
                                    }
                                }

                                if (isDirty)
                                {
                                    //   从替换的脏字位置开始，就加length个长度
                                    for (int charPos = 0; charPos < wordLen; charPos++)
                                    {
                                        sourceCharList[textPos + charPos] = replaceChar;
                                    }
                                    // Together with the loop's increment, scanning resumes just
                                    // after the match; in the example above, from position 3.
                                    textPos += wordLen - 1;
                                    break;
                                }                               
                            }

                        }

                    }
                }
                return new string(sourceCharList);
            }
            else
            {
                // Null or empty text is returned as it is.
                return m_SourceText;
            }
        }

    }
}
