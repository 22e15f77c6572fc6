/*
 * Sends AMF requests over HTTP POST and routes each response to the callback given with its
 * request. AsynCall tags each request with a target string from a running counter and wraps it
 * with its callback in a CallBlock. Start serializes that single body into a message and posts it
 * to Gateway with the application/x-amf content type. Along with the post it hands HttpHelper a
 * dictionary from target to CallBlock. When HttpHelper reports the response stream,
 * ResponeStreamDelegate deserializes it and calls the callback stored under each response's
 * target.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Fuel.AmfNet;

namespace zenmevo
{
    public class AmfClient
    {
        /// <summary>
        /// Subscribed in the constructor; assigning a new HttpHelper afterwards leaves the new one
        /// without this client's response handler.
        /// </summary>
        public HttpHelper HttpHelper = new HttpHelper();
        public string Gateway;
        public delegate void AmfCallback(string className,string methodName,string target,string callBackType, object data);

        public struct CallBlock
        {
            public AmfCallback cb;
            public Body body;
        }
        public Array callBlocks;


        /// <summary>
        /// Starts at 0 and is increased once per AsynCall.
        /// </summary>
        private int currentTargetId;

        public int CurrentTargetId
        {
            get
            {
                return currentTargetId;
            }
        }

        readonly public string HttpContentType = "application/x-amf";

        public AmfClient()
        {
            HttpHelper.responeStreamDelegateMethod += ResponeStreamDelegate;
        }

        public string AsynCall(string className,string methodName, object param, AmfCallback cb)
        {
            if (Gateway == null)
            {
                throw new Exception("Gateway not set");
            }
            else
            {
                // Post-increment: the first call gets "/0" and the counter becomes 1. Each post
                // carries one body, so a target only has to be unique within its own dictionary.
                string target = "/" + currentTargetId++;
                CallBlock callBlock = new CallBlock();
                callBlock.cb = cb;
                callBlock.body = new Body(methodName,className, target, param);
                Start(callBlock);
                return target;
            }
        }

        public void Start(CallBlock callBlock)
        {
            Message msg = new Message();
            // A fresh dictionary per post ties this post's response to its own callback without
            // shared state between requests.
            Dictionary<string, CallBlock> cbs = new Dictionary<string, CallBlock>();
            msg.Bodies.Add(callBlock.body);
            cbs[callBlock.body.Target] = callBlock;
            if (msg.Bodies.Count > 0)
            {
                MemoryStream stream = new MemoryStream();
                // The serializer is closed before ToArray, so the posted bytes include everything
                // it wrote.
                Serializer serializer = new Serializer(stream);
                serializer.SerializeBodies(msg);
                serializer.Close();
                HttpHelper.HttpPost(Gateway, HttpContentType, stream.ToArray(), cbs);
            }
        }

        public void ResponeStreamDelegate(Stream st, Dictionary<string, CallBlock> callBlocks)
        {
            Message res = new Deserializer(st).DeserializeResponses();
            foreach (Response r in res.Response)
            {
                // A target missing from the dictionary raises KeyNotFoundException. That, or any
                // exception from the callback, is swallowed here, so the remaining responses are
                // still delivered.
                try
                {
                    CallBlock cb = callBlocks[r.Target];
                    // r.CallBack is passed through as callBackType and r.Data as data; the first
                    // two arguments come from the body built in AsynCall.
                    cb.cb(cb.body.MethodType,cb.body.Method, r.Target, r.CallBack, r.Data);
                }
                catch
                {
                }
            }
        }

    }
}
