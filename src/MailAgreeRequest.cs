/*
 * Builds code 1005 from the mail id and an agree flag that defaults to false.
 */
using com.tellaren.legend.net.protocol;

public class MailAgreeRequest : GRequest  
{
	public MailAgreeRequest(int mailId, bool agree = false)
	{
		SocketRequest = g.net.GSocketRequest.Build(1005, mailId, agree);
	}
}
