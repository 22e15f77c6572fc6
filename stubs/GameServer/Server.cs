// Stand-in for the game's servers: the handler tables. Each area adds its handlers in its own
// file of this partial class, in a method whose name starts with "Register"; they all run here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace GameServer
{
    public partial class Server
    {
        public const string Address = "127.0.0.1";

        /// <summary>HTTP paths ("android/login.php") to handlers of the request's form fields and body.</summary>
        readonly Dictionary<string, Func<HttpRequest, byte[]>> http = new Dictionary<string, Func<HttpRequest, byte[]>>();

        /// <summary>AMF calls ("TexasUser.loadUserInfoEx") to handlers of the call's arguments.</summary>
        readonly Dictionary<string, Func<ArrayList, object>> amf = new Dictionary<string, Func<ArrayList, object>>();

        /// <summary>Socket commands to handlers of the body of a packet from a client.</summary>
        readonly Dictionary<ushort, Action<Client, ByteBuffer>> socket = new Dictionary<ushort, Action<Client, ByteBuffer>>();

        public int HttpPort { get; private set; }
        public int SocketPort { get; private set; }

        public Server(int httpPort, int socketPort)
        {
            HttpPort = httpPort;
            SocketPort = socketPort;
            foreach (MethodInfo m in GetType().GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly))
            {
                if (m.Name.StartsWith("Register") && m.GetParameters().Length == 0)
                {
                    m.Invoke(this, null);
                }
            }
        }

        public void Start()
        {
            StartHttp();
            StartSocket();
        }
    }
}
