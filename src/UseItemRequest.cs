/*
 * Builds request 1058 from a PItem holding the item id and a quantity.
 */
using g.net;
using g.utils;
using com.tellaren.legend.net.protocol;


public class UseItemRequest:GRequest
{
	
	public UseItemRequest (NormalItemData itemData,int count=0)
	{
		//请求操作参数
		PItem pitem=new PItem();
		pitem.id=itemData.id;
		// A count of 0 means use GetCount(): with 0 and GetCount() of 12, num is 12; with 3, num
		// is 3.
		pitem.num=count!=0?(short)count:(short)itemData.GetCount();
		//请求操作码
		SocketRequest=GSocketRequest.Build(1058,pitem);
	}
}
