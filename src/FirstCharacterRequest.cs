/*
 * Places the chosen position and the name into one PUploadParams1 and builds a code-1038 request
 * from it.
 */
using com.tellaren.legend.net.protocol;

/// <summary>
/// 第一次登陸游戲伺服器 確定角色 名稱
/// </summary>
public class FirstCharacterRequest : GRequest
{
    public FirstCharacterRequest(int pos, string name)
    {
        PUploadParams1 param = new PUploadParams1();
        param.position = pos;
        param.name = name;
        SocketRequest = g.net.GSocketRequest.Build(1038,param);
    }
}
