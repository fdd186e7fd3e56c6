/*
 * Abstract base for incoming messages; NetworkProccess dispatches each one to the receivers
 * registered under its ResponseID.
 */
namespace Libra.Unity
{
    public abstract class LResponse
    {

        /// <summary>
        /// 头协议号
        /// </summary>
        public short ResponseID
        {
            get;
            set;
        }


    }
}
