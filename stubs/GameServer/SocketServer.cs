// Stand-in for the game's socket server: accepts clients on 127.0.0.1 and hands each packet
// (u16 cmd, u16 bodyLen, body) to the handler of its cmd.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace GameServer
{
    /// <summary>One connected game client.</summary>
    public class Client
    {
        readonly TcpClient tcp;
        readonly object sendLock = new object();

        /// <summary>The player that logged in on this connection, or 0.</summary>
        public uint UserId;

        public Client(TcpClient tcp)
        {
            this.tcp = tcp;
        }

        public bool Connected
        {
            get { return tcp.Connected; }
        }

        public void Send(ushort cmd, ByteBuffer body)
        {
            ByteBuffer packet = new ByteBuffer();
            packet.WriteUshort(cmd);
            packet.WriteUshort((ushort)body.reciveSize);
            packet.WriteBytes(body.ToArray());
            try
            {
                lock (sendLock)
                {
                    tcp.GetStream().Write(packet.ToArray(), 0, packet.reciveSize);
                }
            }
            catch (Exception)
            {
            }
        }

        public void Close()
        {
            tcp.Close();
        }
    }

    public partial class Server
    {
        TcpListener listener;
        public readonly List<Client> clients = new List<Client>();

        void StartSocket()
        {
            listener = new TcpListener(IPAddress.Parse(Address), SocketPort);
            listener.Start();
            SocketPort = ((IPEndPoint)listener.LocalEndpoint).Port;
            new Thread(() =>
            {
                while (true)
                {
                    TcpClient tcp;
                    try
                    {
                        tcp = listener.AcceptTcpClient();
                    }
                    catch (Exception)
                    {
                        return;
                    }
                    Client client = new Client(tcp);
                    lock (clients)
                    {
                        clients.Add(client);
                    }
                    new Thread(() => Serve(client, tcp.GetStream())) { IsBackground = true }.Start();
                }
            }) { IsBackground = true }.Start();
        }

        void Serve(Client client, NetworkStream stream)
        {
            try
            {
                BinaryReader reader = new BinaryReader(stream);
                while (true)
                {
                    ushort cmd = reader.ReadUInt16();
                    ushort length = reader.ReadUInt16();
                    ByteBuffer body = new ByteBuffer(reader.ReadBytes(length));
                    Action<Client, ByteBuffer> handler;
                    lock (this)
                    {
                        if (socket.TryGetValue(cmd, out handler))
                        {
                            handler(client, body);
                        }
                        else
                        {
                            Console.WriteLine("Stand-in server: no handler for socket cmd " + cmd);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            lock (clients)
            {
                clients.Remove(client);
            }
            lock (this)
            {
                SocketClosed(client);
            }
        }

        /// <summary>Sends to every logged-in client that the filter takes.</summary>
        public void Broadcast(ushort cmd, ByteBuffer body, Func<Client, bool> filter)
        {
            lock (clients)
            {
                foreach (Client c in clients)
                {
                    if (c.UserId != 0 && filter(c))
                    {
                        c.Send(cmd, body);
                    }
                }
            }
        }
    }
}
