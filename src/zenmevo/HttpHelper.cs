/*
 * Posts data with the given Content-Type through Unity's WWW; a thread-pool worker then passes the
 * response bytes as a MemoryStream, together with the callback table, to
 * responeStreamDelegateMethod.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using UnityEngine;

namespace zenmevo
{
    public class HttpHelper
    {
        public Action<Stream, Dictionary<string, AmfClient.CallBlock>> responeStreamDelegateMethod;

        public void HttpPost(string gateway, string httpContentType, byte[] data, Dictionary<string, AmfClient.CallBlock> cbs)
        {
            Dictionary<string, string> headers = new Dictionary<string, string>();
            headers["Content-Type"] = httpContentType;
            WWW www = new WWW(gateway, data, headers);
            ThreadPool.QueueUserWorkItem(state =>
            {
                // On an error, or with no handler set, the response is dropped; the WWW is
                // disposed either way.
                if (www.error == null && responeStreamDelegateMethod != null)
                {
                    responeStreamDelegateMethod(new MemoryStream(www.bytes), cbs);
                }
                www.Dispose();
            });
        }
    }
}
