using System.Collections.Generic;
using UnityEngine;

namespace g.http
{
    /// <summary>
    /// Turns a request into a POST body (and request headers), the reply back into objects, and
    /// hands those to the callbacks registered under a key or a protocol code.
    /// </summary>
    public abstract class GIHttpProtocolCoder
    {
        private Dictionary<string, GRespCallBack> keyCalls = new Dictionary<string, GRespCallBack>();
        private Dictionary<short, GRespCallBack> codeCalls = new Dictionary<short, GRespCallBack>();

        public abstract byte[] Encode(GHttpRequest request, GHttpReactor reactor);

        /// <summary>
        /// Null means the reply could not be read.
        /// </summary>
        public abstract object Decode(WWW www, GHttpClient client, GHttpReactor reactor);

        /// <summary>
        /// Called once per access; on an error or timeout response is null.
        /// </summary>
        public abstract void Dispense(GHttpReactor reactor, object response);

        public void RegisterRespCall(string key, GRespCallBack call)
        {
            keyCalls[key] = call;
        }

        public void RegisterRespCall(short code, GRespCallBack call)
        {
            codeCalls[code] = call;
        }

        public void UnregisterRespCall(short code)
        {
            codeCalls.Remove(code);
        }

        public GRespCallBack GetRespCall(string key)
        {
            GRespCallBack call;
            keyCalls.TryGetValue(key, out call);
            return call;
        }

        public GRespCallBack GetRespCall(short code)
        {
            GRespCallBack call;
            codeCalls.TryGetValue(code, out call);
            return call;
        }
    }
}
