/*
 * Builds request 1040 as an array of PItem id and quantity pairs: both constructors collect counts
 * per item id in a dictionary, and SellItem turns that dictionary into the array.
 */
using System.Collections.Generic;
using g.net;
using g.utils;
using com.tellaren.legend.net.protocol;


public class SellItemRequest:GRequest
{
	
	public SellItemRequest (List<BaseTxtItemData> itemDataList)
	{
		// Duplicates are merged: items with ids 5, 5 and 7 give counts {5: 2, 7: 1}, so two PItems
		// are built.
		Dictionary<int,short> countDic=new Dictionary<int, short>();
		foreach (BaseTxtItemData data in itemDataList) 
		{
			if(!countDic.ContainsKey(data.id))
			{
				countDic.Add(data.id,0);
			}
			countDic[data.id]+=1;
		}
		SellItem(countDic);
	}
	
	public SellItemRequest (BaseTxtItemData itemData,short num=1)
	{
		Dictionary<int,short> countDic=new Dictionary<int, short>();
		countDic.Add(itemData.id,num);
		SellItem(countDic);
	}
	/// <summary>
	/// One PItem per distinct id, in the dictionary's enumeration order; an empty dictionary yields
	/// an empty array.
	/// </summary>
	private void SellItem(Dictionary<int,short> countDic)
	{
		UnityEngine.Debug.Log("sell item");
		int count = countDic.Count;
		//请求操作参数
		PItem[] pItem=new PItem[count];
		int index=0;
		foreach(KeyValuePair<int,short> CD in countDic)
		{
			UnityEngine.Debug.Log("item id "+CD.Key);
            pItem[index] = new PItem();
            pItem[index].id = CD.Key;
            pItem[index].num = CD.Value;
			index++;
		}
		//请求操作码
		SocketRequest=GSocketRequest.Build(1040,pItem);
	}
}
