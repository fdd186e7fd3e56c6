/*
 * Holds hard-coded help pages. CreateData builds a dictionary from help category to an ordered
 * list of items, where each item names an image and a text slot, and stores the result in the
 * static m_Data. GetText reads txts through that static, so CreateData must run before any item's
 * text is requested.
 */
using System.Collections.Generic;
using UnityEngine;

public class HelpWithImageData
{
	public static HelpWithImageData m_Data;
	public string[] txts = { "每日任务", "迷宫", "塔", "竞技场","help 5","help 6"};
	/// <summary>
	/// Each call builds a fresh instance and replaces m_Data.
	/// </summary>
	public static HelpWithImageData CreateData()
	{
        HelpWithImageData data = new HelpWithImageData();

        List<HelpWithImageDataItem> items = new List<HelpWithImageDataItem>();
        items.Add(new HelpWithImageDataItem(1, 0));
        items.Add(new HelpWithImageDataItem(2, 0));
        items.Add(new HelpWithImageDataItem(3, 0));
        data.itemList.Add(0, items);

        items = new List<HelpWithImageDataItem>();
        items.Add(new HelpWithImageDataItem(7, 1));
        items.Add(new HelpWithImageDataItem(8, 1));
        items.Add(new HelpWithImageDataItem(9, 1));
        items.Add(new HelpWithImageDataItem(10, 1));
        data.itemList.Add(1, items);

        items = new List<HelpWithImageDataItem>();
        items.Add(new HelpWithImageDataItem(11, 2));
        items.Add(new HelpWithImageDataItem(12, 2));
        items.Add(new HelpWithImageDataItem(13, 2));
        data.itemList.Add(2, items);

        items = new List<HelpWithImageDataItem>();
        items.Add(new HelpWithImageDataItem(4,3));
        items.Add(new HelpWithImageDataItem(5,3));
        items.Add(new HelpWithImageDataItem(6,3));
        data.itemList.Add(3, items);

		m_Data = data;
		return data;
	}
    /// <summary>
    /// Keys are DAILY to ARENA (0 to 3). Their image IDs run 1–3, 7–10, 11–13 and 4–6, and each
    /// item's txtID equals its key.
    /// </summary>
    public Dictionary<int,List<HelpWithImageDataItem>> itemList= new Dictionary<int, List<HelpWithImageDataItem>>();
    public const int DAILY = 0;
    public const int DUNGEON = 1;
    public const int INFINITY = 2;
	public const int ARENA = 3;
    public int helpId;

};
public class HelpWithImageDataItem
{
	public HelpWithImageDataItem(int imageId,int txtId)
    {
        imageID = imageId;
        txtID = txtId;
    }
    public int imageID;
    public int txtID;
	public string GetText()
	{
		// txtID indexes txts, so it must stay below its length of 6.
		return HelpWithImageData.m_Data.txts [txtID];
	}
};
