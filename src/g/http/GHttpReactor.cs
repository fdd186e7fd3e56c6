using System.Collections.Generic;

namespace g.http
{
    /// <summary>
    /// The state of one request across its accesses: headers both ways, the encoded body (kept
    /// for PostRepeat), how often it was sent, and how the last access ended.
    /// </summary>
    public class GHttpReactor
    {
        private GHttpRequest httpRequest;
        private Dictionary<string, string> reqHeads = new Dictionary<string, string>();
        private Dictionary<string, string> respHeads = new Dictionary<string, string>();

        internal byte[] data;

        public GHttpReactor(GHttpRequest httpRequest)
        {
            this.httpRequest = httpRequest;
            if (httpRequest.Heads != null)
            {
                foreach (KeyValuePair<string, string> pair in httpRequest.Heads)
                {
                    reqHeads[pair.Key] = pair.Value;
                }
            }
        }

        public GHttpRequest HttpRequest
        {
            get { return httpRequest; }
        }

        /// <summary>
        /// The protocol request inside the GHttpRequest.
        /// </summary>
        public object Request
        {
            get { return httpRequest.Request; }
        }

        public Dictionary<string, string> ReqHeads
        {
            get { return reqHeads; }
        }

        /// <summary>
        /// Response headers with lower-case keys.
        /// </summary>
        public Dictionary<string, string> RespHeads
        {
            get { return respHeads; }
        }

        public bool IsError { get; internal set; }

        public bool IsOutTime { get; internal set; }

        public int AccessCount { get; internal set; }

        public string ErrorInfo { get; internal set; }
    }
}
