/*
 * Response callback; the response arrives as object, so handlers cast it to their expected type.
 */
namespace g.http
{
    public delegate void GRespCallBack(GHttpReactor reactor, object response);
}
