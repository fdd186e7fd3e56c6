/*
 * Each access is one coroutine on mono: an optional delay, a body encoded once and kept on the
 * reactor, then polling the WWW each frame until it is done or the timeout passes. The reactor's
 * flags, error text and headers are reset before each attempt and refilled from it, and Dispense
 * closes every run, so a retry through PostRepeat resends the cached body and raises AccessCount.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace g.http
{
    /// <summary>
    /// Posts requests through the engine's WWW on coroutines of the given behaviour. An access
    /// that takes longer than timeout seconds ends as an error with IsOutTime set; the coder's
    /// Dispense runs once per access either way.
    /// </summary>
    public class GHttpClient
    {
        private GIHttpProtocolCoder coder;
        private MonoBehaviour mono;
        /// <summary>
        /// In seconds; zero or less disables the timeout.
        /// </summary>
        private float timeout;

        public GHttpClient(GIHttpProtocolCoder coder, MonoBehaviour mono, float timeout)
        {
            this.coder = coder;
            this.mono = mono;
            this.timeout = timeout;
        }

        public void PostAccess(GHttpRequest request)
        {
            // Deactivating or destroying mono's GameObject stops the coroutine, and Dispense then
            // never runs.
            mono.StartCoroutine(Post(new GHttpReactor(request)));
        }

        /// <summary>
        /// Sends the same body again; run it as a coroutine.
        /// </summary>
        public IEnumerator PostRepeat(GHttpReactor reactor)
        {
            // Only returns the enumerator; nothing happens until the caller starts it.
            return Post(reactor);
        }

        public void RegisterRespCall(short code, GRespCallBack call)
        {
            coder.RegisterRespCall(code, call);
        }

        public void UnregisterResCall(short code)
        {
            coder.UnregisterRespCall(code);
        }

        private IEnumerator Post(GHttpReactor reactor)
        {
            GHttpRequest request = reactor.HttpRequest;
            if (request.Delay > 0)
            {
                yield return new WaitForSeconds(request.Delay);
            }
            if (reactor.data == null)
            {
                reactor.data = coder.Encode(request, reactor);
            }
            reactor.AccessCount++;
            reactor.IsError = false;
            reactor.IsOutTime = false;
            reactor.ErrorInfo = null;
            reactor.RespHeads.Clear();

            WWW www = new WWW(request.Url, reactor.data, new Dictionary<string, string>(reactor.ReqHeads));
            DateTime start = DateTime.Now;
            while (!www.isDone)
            {
                // Wall-clock time, so the limit holds even with Time.timeScale at 0; with timeout
                // 5 the first frame at or past 5 s ends the wait.
                if (timeout > 0 && (DateTime.Now - start).TotalSeconds >= timeout)
                {
                    reactor.IsError = true;
                    reactor.IsOutTime = true;
                    reactor.ErrorInfo = "timeout after " + timeout + "s: " + request.Url;
                    break;
                }
                yield return null;
            }

            object response = null;
            if (!reactor.IsError)
            {
                if (!string.IsNullOrEmpty(www.error))
                {
                    reactor.IsError = true;
                    reactor.ErrorInfo = www.error;
                }
                else
                {
                    if (www.responseHeaders != null)
                    {
                        foreach (KeyValuePair<string, string> pair in www.responseHeaders)
                        {
                            // Lowercased keys mean RespHeads must be looked up in lowercase,
                            // whatever case the server used.
                            reactor.RespHeads[pair.Key.ToLowerInvariant()] = pair.Value;
                        }
                    }
                    response = coder.Decode(www, this, reactor);
                    // A null from Decode counts as failure even though the transfer itself
                    // succeeded.
                    if (response == null)
                    {
                        reactor.IsError = true;
                        reactor.ErrorInfo = "undecodable reply from " + request.Url;
                    }
                }
            }
            www.Dispose();
            // Dispense gets a null response on every error path, timeout included.
            coder.Dispense(reactor, response);
        }
    }
}
