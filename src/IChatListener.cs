/*
 * Callbacks for chat login, send and receive, each given the reactor and its chat response.
 */
using g.http;
using g.net;

public interface IChatListener
{
	void OnLogin(GHttpReactor reactor, ChatHttpResponse response);

	void OnSend(GHttpReactor reactor, ChatHttpResponse response);

	void OnReceive(GHttpReactor reactor, ChatHttpResponse response);
}
