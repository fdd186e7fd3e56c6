/*
 * Builds code 1082 from the id bytes, the title and the content, in that order.
 */
using com.tellaren.legend.net.protocol;

public class SendMailRequest : GRequest
{
    public SendMailRequest(sbyte[] id,string title,string content)
    {
        SocketRequest = g.net.GSocketRequest.Build(1082, id,title,content);
    }
}
