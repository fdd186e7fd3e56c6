using System;
using LitJson;
using UnityEngine;
using g.utils;

namespace g.txt
{
	/// <summary>
	/// 数据表的基类
	/// </summary>
	public class GTXT : System.ICloneable
	{
		/// <summary>
		/// 复制一份当前表
		/// </summary>
		public object Clone()
		{
			// Shallow copy: reference-type fields are shared with the prototype until the row
			// parser replaces them.
			return this.MemberwiseClone();
		}
	}
}
