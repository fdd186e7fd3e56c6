using UnityEngine;
using System.Collections.Generic;
namespace Libra.Unity
{
	/// <summary>
	/// 数値の範囲とObjectを対応させます
	/// </summary>
	public class RegionMap
	{
		/// <summary>
		/// Keys hold (min, max) with x &lt;= y; an identical range added twice throws from
		/// Dictionary.Add.
		/// </summary>
		private Dictionary<Vector2, object> m_Dic = new Dictionary<Vector2, object>();

		/// <summary>
		/// 範囲を追加します
		/// </summary>
		/// <param name="min">最小値(xyどちらでも)</param>
		/// <param name="max">最大値(xyどちらでも)</param>
		/// <param name="obj">対応するオブジェクト</param>
		public void AddRegion(float min, float max, object obj)
		{
			float tmpMin = Mathf.Min(min, max);
			float tmpMax = Mathf.Max(min, max);
			m_Dic.Add(new Vector2(tmpMin, tmpMax), obj);
		}

		/// <summary>
		/// 指定した値に対応するオブジェクトを取得する
		/// </summary>
		/// <param name="value">検索値</param>
		/// <returns>発見したオブジェクト</returns>
		public object GetObject(float value)
		{
			// Bounds are inclusive at both ends; with overlapping ranges the first match in
			// enumeration order wins. Returns null when nothing matches.
			foreach(var pair in m_Dic)
			{
				Vector2 key = pair.Key;
				object obj = pair.Value;
				if(value >= key.x && value <= key.y)
				{
					return obj;
				}
			}
			return null;
		}
	}
}
