/*
 * Indexes buff rows by id and fills one placeholder in a description with a value taken from the
 * matching row.
 */
using System.Collections.Generic;
using g.txt;
using static g.txt.TXTFactory;
using UnityEngine;

namespace legend.battle.logic
{
    public class BuffReader : GTXTStorage
    {   
        protected Dictionary<int, TXTbuff> tableDic = new Dictionary<int, TXTbuff>();

        protected static BuffReader instance = new BuffReader();       // 静态变量instance
        public static BuffReader GetInstance()
        {
            return instance;
        }

        public override void TxtComplete(List<GTXT> dataList)
        {
            foreach (GTXT txt in dataList)
            {
                TXTbuff tmp = txt as TXTbuff;
                tableDic.Add(tmp.id, tmp);
            }
        }

        //按ID获取对应的纯数据信息
        public TXTbuff GetTable(int id)
        {
            if (tableDic.ContainsKey(id))
            {
                return tableDic[id];
            }
            return null;
        }

        /// <summary>
        /// Takes the first brace pair in desc and splits its content on '_' into a buff id and a
        /// change type. It reads range_value for type 1, per_value for type 2, or 0 for any other
        /// type, then replaces every exact "%dB{id_type}" token with that number. For example,
        /// "Heal %dB{12_1}" with range_value 30 on buff 12 becomes "Heal 30", and text with another
        /// prefix is returned unchanged.
        /// </summary>
        public string ReplaceString(string desc)
        {
            // A missing '}' gives Substring a negative length and it throws. Non-numeric parts or
            // an unknown buff id also throw, unlike GetTable.
            int startIndex = desc.IndexOf('{') + 1;
            int endIndex = desc.IndexOf('}');

            //分离出区间确定值
            string[] rawData = desc.Substring(startIndex, endIndex - startIndex).Split('_');

            //从表中求取目标值
            int buffTypeID = int.Parse(rawData[0]);                        int changeType = int.Parse(rawData[1]);
            int finalValue = 0;
            if (changeType == 1)
            {
                finalValue = tableDic[buffTypeID].range_value;
            }
            else if (changeType == 2)
            {
                finalValue = tableDic[buffTypeID].per_value;
            }

            //替换比例
            return desc.Replace("%dB{" + buffTypeID + "_" + changeType + "}", string.Empty + finalValue);
        }
    }
}
