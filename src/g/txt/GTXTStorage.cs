/*
 * Decodes one table file into row objects for a reader: ReadTXT restores the payload's first and
 * last four bytes, decompresses and UTF-8-decodes it, takes row 0 as column titles, has executer
 * fill a shallow clone of gtxt for each later row, and passes the list to TxtComplete.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using LitJson;
using UnityEngine;
using g.utils;

namespace g.txt
{
	public abstract class GTXTStorage
	{
		/// <summary>
		/// 表读取完毕后的回调
		/// </summary>
		/// <param name="dataList">表行的集合</param>
		public abstract void TxtComplete(List<GTXT> dataList);
	
		protected GTXTStorage()
		{
		}

		internal static void ReadTXT(string path, GTXTStorage storage, GTXT gtxt, ReadRowExecuter executer)
		{
			byte[] bytes = File.ReadAllBytes(path);
			// Bytes 0 and 1 are read as signed, so 0xFF becomes -1 and its XOR below flips all 32
			// bits; a file under six bytes throws in these array steps.
			int xorHead = (sbyte)bytes[0];
			int xorTail = (sbyte)bytes[1];
			byte[] src = new byte[bytes.Length - 2];
			Array.Copy(bytes, 2, src, 0, src.Length);
			// On a little-endian host, reversing before ToInt32 reads the four bytes big-endian,
			// matching the big-endian write-back below.
			Array.Reverse(src, 0, 4);
			Array.Reverse(src, src.Length - 4, 4);
			int head = BitConverter.ToInt32(src, 0);
			int tail = BitConverter.ToInt32(src, src.Length - 4);
			head ^= xorHead;
			tail ^= xorTail;
			src[0] = (byte)(head >> 24);
			src[1] = (byte)(head >> 16);
			src[2] = (byte)(head >> 8);
			src[3] = (byte)head;
			src[src.Length - 4] = (byte)(tail >> 24);
			src[src.Length - 3] = (byte)(tail >> 16);
			src[src.Length - 2] = (byte)(tail >> 8);
			src[src.Length - 1] = (byte)tail;
			src = GCompressUtil.DecompressBytes(src);
            string txtString = Encoding.UTF8.GetString(src);

			List<GTXT> dataList = new List<GTXT>();
			string[] rowList = txtString.Split("\n".ToCharArray());
			string[] titleList = null;
			for(int i = 0; i < rowList.Length; i++)
			{
				string row = rowList[i];
				// Only an empty last line is skipped; empty lines elsewhere still become rows.
				if(row.Equals(string.Empty) && i == (rowList.Length - 1))
				{
					break;
				}
				
				string[] strS = row.Split("\t".ToCharArray());
				if(i == 0)
				{
					titleList = strS;
				}
				else
				{
					GTXT dataTable = (GTXT)(gtxt.Clone());
					try
					{
						 executer(dataTable, titleList, strS);
					}
					catch (Exception e)
					{
						// A row whose executer call throws is logged and still added, partly
						// filled.
						Debug.LogError("row number:" + i + " "  + e.Message + e.StackTrace + ":" + path);
					}
					dataList.Add(dataTable);
				}
			}
			//读取表结束, 回调
			storage.TxtComplete(dataList);
		}
	
	}
}
