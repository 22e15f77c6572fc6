// Stand-in for the game's web servers: HTTP on 127.0.0.1. The AMF gateway, the bundle files and
// the paths that the areas register.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using Fuel.AmfNet;

namespace GameServer
{
    /// <summary>An HTTP request: its path, query and form fields, and body.</summary>
    public class HttpRequest
    {
        public string Path;
        public Dictionary<string, string> Fields = new Dictionary<string, string>();
        public byte[] Body;
    }

    public partial class Server
    {
        HttpListener httpListener;

        /// <summary>The folder of the bundle files: src/AssetsBundles of this checkout.</summary>
        public static string BundleFolder
        {
            get
            {
                string dir = AppContext.BaseDirectory;
                while (dir != null && !Directory.Exists(System.IO.Path.Combine(dir, "src", "AssetsBundles")))
                {
                    dir = System.IO.Path.GetDirectoryName(dir);
                }
                return dir == null ? null : System.IO.Path.Combine(dir, "src", "AssetsBundles");
            }
        }

        void StartHttp()
        {
            if (HttpPort == 0)
            {
                TcpListenerPort();
            }
            httpListener = new HttpListener();
            httpListener.Prefixes.Add("http://" + Address + ":" + HttpPort + "/");
            httpListener.Start();
            new Thread(() =>
            {
                while (httpListener.IsListening)
                {
                    HttpListenerContext context;
                    try
                    {
                        context = httpListener.GetContext();
                    }
                    catch (Exception)
                    {
                        return;
                    }
                    ThreadPool.QueueUserWorkItem(_ => Answer(context));
                }
            }) { IsBackground = true }.Start();
        }

        void TcpListenerPort()
        {
            System.Net.Sockets.TcpListener probe = new System.Net.Sockets.TcpListener(IPAddress.Parse(Address), 0);
            probe.Start();
            HttpPort = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
        }

        void Answer(HttpListenerContext context)
        {
            HttpRequest request = new HttpRequest();
            request.Path = context.Request.Url.AbsolutePath.TrimStart('/');
            MemoryStream body = new MemoryStream();
            context.Request.InputStream.CopyTo(body);
            request.Body = body.ToArray();
            AddFields(request.Fields, context.Request.Url.Query.TrimStart('?'));
            if (context.Request.ContentType == null || context.Request.ContentType.Contains("form"))
            {
                AddFields(request.Fields, Encoding.UTF8.GetString(request.Body));
            }
            byte[] reply = null;
            try
            {
                reply = Route(request);
            }
            catch (Exception e)
            {
                Console.WriteLine("Stand-in server: " + request.Path + ": " + e);
            }
            context.Response.StatusCode = reply == null ? 404 : 200;
            reply = reply ?? new byte[0];
            context.Response.ContentLength64 = reply.Length;
            context.Response.OutputStream.Write(reply, 0, reply.Length);
            context.Response.Close();
        }

        static void AddFields(Dictionary<string, string> fields, string text)
        {
            foreach (string pair in text.Split('&'))
            {
                int eq = pair.IndexOf('=');
                if (eq > 0)
                {
                    fields[WebUtility.UrlDecode(pair.Substring(0, eq))] = WebUtility.UrlDecode(pair.Substring(eq + 1));
                }
            }
        }

        byte[] Route(HttpRequest request)
        {
            Func<HttpRequest, byte[]> handler;
            if (http.TryGetValue(request.Path, out handler))
            {
                lock (this)
                {
                    return handler(request);
                }
            }
            if (request.Path.EndsWith("gateway.php"))
            {
                return Gateway(request.Body);
            }
            int bundles = request.Path.IndexOf("AssetsBundles/", StringComparison.Ordinal);
            if (bundles >= 0)
            {
                string file = System.IO.Path.Combine(BundleFolder, System.IO.Path.GetFileName(request.Path));
                return File.Exists(file) ? File.ReadAllBytes(file) : null;
            }
            return null;
        }

        byte[] Gateway(byte[] body)
        {
            Message request = new Deserializer(new MemoryStream(body)).DeserializeResponses();
            Message reply = new Message();
            foreach (Body call in request.Bodies)
            {
                Func<ArrayList, object> handler;
                Response response = new Response();
                response.Target = call.Target;
                string name = call.MethodType + "." + call.Method;
                lock (this)
                {
                    if (amf.TryGetValue(name, out handler))
                    {
                        response.CallBack = "onResult";
                        response.Data = handler(call.Param as ArrayList ?? new ArrayList());
                    }
                    else
                    {
                        Console.WriteLine("Stand-in server: no AMF handler for " + name);
                        response.CallBack = "onStatus";
                        Hashtable status = new Hashtable();
                        status["description"] = "No such call: " + name;
                        response.Data = status;
                    }
                }
                reply.Response.Add(response);
            }
            MemoryStream stream = new MemoryStream();
            Serializer serializer = new Serializer(stream);
            serializer.SerializeBodies(reply);
            serializer.Close();
            return stream.ToArray();
        }
    }
}
