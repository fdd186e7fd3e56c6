/*
 * Local event message that exposes its integer message id.
 */
namespace Libra
{
    public interface ILocalEventMsg
    {
        int GetMsgId();
    }
}
