/*
 * Holds a fixed array of Chinese name strings behind a lazily created shared instance, so callers
 * read ChineseList through GetInstance instead of each building a copy.
 */
using Legend;
using UnityEngine;
using g;

public class CharChineseList
{
	private static CharChineseList instance;

	/// <summary>
	/// The array is public and mutable, and the instance is shared, so any edit to an entry is seen
	/// by every reader. Code that indexes into it depends on this order, so inserting or removing
	/// an entry shifts every later index.
	/// </summary>
	public string[] ChineseList = new string[]{"阿波罗", "阿尔忒弥斯", "阿芙洛狄忒", "阿格硫斯", "阿拉温妮", "阿瑞斯", "矮人", "矮人王", "暗宝盒", "暗宝石龙", "暗宝石兽", "暗符石", "暗灵怪", "奥丁", "巴哈姆特", "半人马", "半人马勇士", "贝奥武夫", "布伦希尔德", "彩虹宝盒", "彩虹宝石龙", "彩虹宝石兽", "彩虹符石", "彩虹灵怪", "丛林哥布林", "大地史莱姆", "大地亡灵", "大红龙", "大黄金龙", "大密米尔", "大天使", "迪亚马特", "地狱犬", "独角兽", "恶魔之子", "法夫尼尔", "费恩", "风宝盒", "风宝石龙", "风宝石兽", "风符石", "风灵怪", "弗雷", "弗丽嘉", "芙蕾雅", "高等精灵", "格里芬", "光宝盒", "光宝石龙", "光宝石兽", "光符石", "光灵怪", "海姆达尔", "寒冰史莱姆", "赫尔墨斯", "赫拉克勒斯", "赫拉克罗斯", "褐色哥布林", "褐色史莱姆", "黑暗史莱姆", "红色哥布林", "红色史莱姆", "红色亡灵", "黄色史莱姆", "火宝盒", "火宝石龙", "火宝石兽", "火符石", "火灵怪", "火炎史莱姆", "吉尔伽美什", "精灵", "巨魔", "骷髅骑士", "骷髅士兵", "库丘林", "狂风亡灵", "奎策尔夸托", "拉米亚", "蓝色哥布林", "蓝色史莱姆", "蓝色亡灵", "莉莉丝", "洛基", "绿色哥布林", "绿色史莱姆", "绿色亡灵", "梅林", "美狄亚", "美杜莎", "魅魔", "米诺陶", "摩西", "尼德霍格", "诺姆", "欧罗巴神牛", "皮克西", "珀耳修斯", "齐格菲尔德", "奇美拉", "熔岩哥布林", "熔岩亡灵", "萨拉曼达", "塞壬", "山谷哥布林", "闪光史莱姆", "世界树之枝", "树精", "树人", "双头犬", "水宝盒", "水宝石龙", "水宝石兽", "水符石", "水灵怪", "斯基拉", "天马", "天使", "土宝盒", "土宝石龙", "土宝石兽", "土符石", "土灵怪", "托尔", "亡灵亡灵", "微风史莱姆", "维京勇士", "维京战士", "温蒂尼", "武装巨魔", "希尔芙", "小恶魔", "小黄金龙", "小密米尔", "小仙子", "许德拉", "雅典娜", "鱼人士兵", "鱼人勇士", "沼泽哥布林", "沼泽亡灵", "智慧泉神像", "中黄金龙", "中密米尔", "紫色史莱姆"};

	public CharChineseList()
	{
	}

	/// <summary>
	/// Creates the instance on the first call and returns that same object on every later call.
	/// </summary>
	public static CharChineseList GetInstance()
	{
		if( instance == null )
		{
			instance = new CharChineseList();
		}
		
		return instance;
	}
}
