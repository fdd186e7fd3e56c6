/*
 * Abstract base for outgoing messages; it carries only the short header protocol number that
 * subclasses build on.
 */
using UnityEngine;

namespace Libra.Unity
{
    public abstract class LRequest
    {

        /// <summary>
        /// 头协议号
        /// </summary>
        public short RequestID
        {
            get;
            set;
        }


    }
}
