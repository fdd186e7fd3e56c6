/*
 * Builds request 1018 from a PItem holding the equipment id and a PCharacter holding the character
 * id, in that order.
 */
using g.net;
using g.utils;
using com.tellaren.legend.net.protocol;

public class WearEquipmentRequest:GRequest
{
	
	public WearEquipmentRequest (EquipmentData equipmentData,CharacterData charData)
	{
		//请求操作参数
		PItem pItem=new PItem();
		pItem.id=equipmentData.id;
		
		PCharacter pCharacter=new PCharacter();
		pCharacter.id=charData.id;
		
		//请求操作码
		SocketRequest=GSocketRequest.Build(1018,pItem,pCharacter);
	}
}
