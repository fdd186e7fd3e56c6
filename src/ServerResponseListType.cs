/// <summary>
/// Reply ids the mail, friend and infinity screens listen for; the values are those of ProtocolID.
/// </summary>
public enum ServerResponseListType
{
	MailGet = ProtocolID.GET_MAILS,
	MailAgree = ProtocolID.MAIL_AGREE,
	FriendGet = ProtocolID.FRIENDS_GET,
	MailDelete = ProtocolID.MAIL_DELETE,
	MailSend = ProtocolID.SEND_MAIL,
	InfinityChallengeBuyPoint = ProtocolID.BUY_INFINITY_KEY
}
