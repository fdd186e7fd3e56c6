/*
 * Coroutine-driven HTTP exchange for a list of protocol objects. AddSendItems queues objects and
 * counts them. Send packs each object as a one-byte class id followed by its own bytes, optionally
 * compresses the body, and posts it with Item-Size and Compress headers. It then reads the reply's
 * item count and compression flag, decompresses if needed, and decodes that many objects through
 * GProtocolFactory into the receive list. Callers read results with GetReceiveItemsCount and
 * GetParam after the coroutine has finished.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using g.utils;
using g.net;
using com.tellaren.legend.net.protocol;

namespace Pj.Net
{
    public class CheckingServerConnecter : MonoBehaviour
    {
        public delegate void HandleFinishDownload(WWW www);

        public int contentLenth;
        public int itemSize;
        public bool isNeedPress = false;
        private byte[] data;
        private List<GProtocolClass> needSendItems = new List<GProtocolClass>();
        private List<GProtocolClass> receiveItems = new List<GProtocolClass>();
        public int GetReceiveItemsCount()
        {
            return receiveItems.Count;
        }

        /// <summary>
        /// Send does not reset the send list or itemSize, so a later Send posts every item added so
        /// far.
        /// </summary>
        public void AddSendItems(GProtocolClass one)
        {
            needSendItems.Add(one);
            itemSize++;
        }
        private void PackToRequestData()
        {
            GByteBuf gByteBuf = new GByteBuf();
            for (int i = 0; i < needSendItems.Count; i++)
            {
                gByteBuf.WriteByte((byte)needSendItems[i].cid());
                needSendItems[i].write(gByteBuf);
            }

            data = gByteBuf.ReadBytes(gByteBuf.ReadableBytes());
            if (isNeedPress == true)
                data = GCompressUtil.Compress(data);
            // contentLenth is the size after compression, since it is taken from the final data.
            contentLenth = data.Length;

        }
        public IEnumerator Send(string url)
        {
            PackToRequestData();
            Dictionary<string, string> headers = new Dictionary<string, string>();
            headers.Add("Connection", "close");
            headers.Add("Content-Length", contentLenth.ToString());
            headers.Add("Item-Size", itemSize.ToString());
            if (isNeedPress == true)
                headers.Add("Compress", true.ToString());
            else
                headers.Add("Compress", false.ToString());



            WWW www = new WWW(url, data, headers);
            // The coroutine resumes here only when the request completes; an error is only logged,
            // and the reply is still parsed.
            yield return www;
            if (www.error != null)
            {
                Debug.Log(www.error);
            }
            int respItemSize = 0;
            // Header names are tried in three spellings. For example, a reply with ITEM-SIZE: 3
            // fails the first check, matches the second and sets respItemSize to 3. If no spelling
            // is present, respItemSize stays 0 and nothing is decoded.
            if (!www.responseHeaders.ContainsKey("Item-Size"))
            {
                if (!www.responseHeaders.ContainsKey("ITEM-SIZE"))
                {
                    if (!www.responseHeaders.ContainsKey("item-size"))
                    {
                        Debug.Log("所有情况的Item-Size字段都不存在！");
                    }
                    else
                    {

                        int.TryParse(www.responseHeaders["item-size"], out respItemSize);
                    }
                }
                else
                {

                    int.TryParse(www.responseHeaders["ITEM-SIZE"], out respItemSize);
                }
            }
            else
            {

                int.TryParse(www.responseHeaders["Item-Size"], out respItemSize);
            }



     
            bool isCompress = false;
            if (www.responseHeaders.ContainsKey("Compress"))
                bool.TryParse(www.responseHeaders["Compress"], out isCompress);
            else if (www.responseHeaders.ContainsKey("COMPRESS"))
                bool.TryParse(www.responseHeaders["COMPRESS"], out isCompress);
            else if (www.responseHeaders.ContainsKey("compress"))
                bool.TryParse(www.responseHeaders["compress"], out isCompress);
            else
                Debug.Log("所有从compress字段都不存在");

            byte[] respdata = www.bytes;
            if (isCompress)
                respdata = GCompressUtil.DecompressBytes(respdata);

            GByteBuf respBuffer = new GByteBuf(respdata);
            for (int i = 0; i < respItemSize; i++)
            {
                byte cid = respBuffer.ReadByte();
                GProtocolClass receiveGPC = GProtocolFactory.newInstance(cid);
                // Each object's length is known only to its own read method, so after an unknown
                // class id the next item cannot be located and decoding stops.
                if (receiveGPC == null)
                {
                    Debug.Log("Unknown cid in response: " + cid);
                    break;
                }
                receiveGPC.read(respBuffer);
                receiveItems.Add(receiveGPC);
            }

            www.Dispose();
        }

        public GProtocolClass GetParam(int index)
        {
            return receiveItems[index];
        }

    }
}
