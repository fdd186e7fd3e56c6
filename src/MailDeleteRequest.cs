// 删除单独的邮件
public class MailDeleteRequest : GRequest
{
    /// <summary>
    /// Builds code 1077 with the id of the mail to delete as its argument.
    /// </summary>
    public MailDeleteRequest(int deleteId)
    {
        SocketRequest = g.net.GSocketRequest.Build(1077, deleteId);
    }

}
