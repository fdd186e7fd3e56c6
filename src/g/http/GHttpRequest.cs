using System.Collections.Generic;

namespace g.http
{
    /// <summary>
    /// One POST: the address, the protocol request the coder encodes, extra request headers (may
    /// be null) and a wait in seconds before it goes out.
    /// </summary>
    public class GHttpRequest
    {
        private string url;
        private object request;
        private Dictionary<string, string> heads;
        private float delay;

        public GHttpRequest(string url, object request, Dictionary<string, string> heads)
            : this(url, request, heads, 0f)
        {
        }

        public GHttpRequest(string url, object request, Dictionary<string, string> heads, float delay)
        {
            this.url = url;
            this.request = request;
            this.heads = heads;
            this.delay = delay;
        }

        public string Url
        {
            get { return url; }
        }

        public object Request
        {
            get { return request; }
        }

        public Dictionary<string, string> Heads
        {
            get { return heads; }
        }

        public float Delay
        {
            get { return delay; }
        }
    }
}
