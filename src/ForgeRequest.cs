/*
 * Sends the template's itemid in PUploadParams1 under code 1024. The material equipment's id is
 * added as a second argument only when materialData is supplied.
 */
using com.tellaren.legend.net.protocol;

/// <summary>
/// 装备锻造
/// </summary>
public class ForgeRequest : GRequest
{
    public ForgeRequest(BaseTxtItemData data, EquipmentData materialData = null)
    {
        PUploadParams1 _params = new PUploadParams1();
        _params.templateId = data.itemid;

        if (materialData != null)
        {
            SocketRequest = g.net.GSocketRequest.Build(1024, _params, materialData.id);
        }
        else
        {
            SocketRequest = g.net.GSocketRequest.Build(1024, _params);
        }
    }
}
