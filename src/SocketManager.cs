/*
 * Keeps one TcpClient at a time under socketLock. Each connect starts a background reader bound to
 * its own client, and a reader that finds the client replaced stops quietly. The reader frames
 * packets by a 4-byte header whose bytes 2 and 3 hold the body length, then queues whole packets,
 * and Update drains the queue every frame. DisconnectSocket clears client, connected and the queue
 * together, so packets queued before it are dropped.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;

/// <summary>
/// The game socket. HttpLoginSuccese connects to the address that the HTTP login gave and sends
/// the socket login; a background thread reads the packets, and Update hands them in order to
/// PacketDataManager on the main thread.
/// </summary>
public class SocketManager : MonoBehaviorSingleton<SocketManager>
{
    const ushort LoginCmd = 0x5004;

    public bool initialized = false;

    readonly object socketLock = new object();
    readonly Queue<byte[]> receivedPackets = new Queue<byte[]>();
    TcpClient client;
    /// <summary>
    /// Set by the reader after it connects and sends the login, and cleared on a send failure, a
    /// read failure or a disconnect; guarded by socketLock.
    /// </summary>
    bool connected;

    void Start()
    {
        initialized = true;
    }

    void Update()
    {
        // Dequeues one packet at a time under the lock and decodes it outside the lock, so the
        // reader thread is not blocked while handlers run.
        while (true)
        {
            byte[] packet;
            lock (socketLock)
            {
                if (receivedPackets.Count == 0)
                {
                    break;
                }
                packet = receivedPackets.Dequeue();
            }
            Singleton<PacketDataManager>.Instance.DecodePacket(new ByteBuffer(packet));
        }
    }

    void OnDestroy()
    {
        DisconnectSocket();
    }

    public void HttpLoginSuccese(string ip, string port)
    {
        // Drops any previous connection first; its reader then sees that the client changed and
        // exits without touching the new state.
        DisconnectSocket();

        TcpClient tcp = new TcpClient();
        lock (socketLock)
        {
            // Published before the thread starts, so Receive can tell whether it still owns the
            // current client.
            client = tcp;
        }
        // The login packet is built here on the main thread from Player's current id and token,
        // then handed to the reader.
        Packet login = RequestLogin(Singleton<Player>.Instance.UserId, Singleton<Player>.Instance.Token);
        // A non-numeric port makes int.Parse throw before any thread starts, leaving the new
        // client set but unconnected.
        int portNumber = int.Parse(port);
        Thread thread = new Thread(() => Receive(tcp, ip, portNumber, login));
        thread.IsBackground = true;
        thread.Start();
    }

    public bool IsSocketConnect()
    {
        lock (socketLock)
        {
            return connected;
        }
    }

    public void SendPacket(Packet packet)
    {
        lock (socketLock)
        {
            // Packets sent before the reader connects, or after a failure, are dropped without
            // notice.
            if (!connected)
            {
                return;
            }
            try
            {
                client.GetStream().Write(packet.bytes, 0, packet.bytes.Length);
            }
            catch (Exception)
            {
                // A write failure only marks the socket disconnected; the client stays open until
                // DisconnectSocket.
                connected = false;
            }
        }
    }

    public void DisconnectSocket()
    {
        lock (socketLock)
        {
            if (client != null)
            {
                client.Close();
                client = null;
            }
            connected = false;
            receivedPackets.Clear();
        }
    }

    void Receive(TcpClient tcp, string ip, int port, Packet login)
    {
        try
        {
            // Connect blocks this background thread, not the main thread.
            tcp.Connect(ip, port);
            NetworkStream stream = tcp.GetStream();
            lock (socketLock)
            {
                // A disconnect or reconnect during Connect replaced the client, so this reader
                // quits without sending the login.
                if (client != tcp)
                {
                    return;
                }
                connected = true;
                // The login is written under the lock, so no SendPacket write can come before it.
                stream.Write(login.bytes, 0, login.bytes.Length);
            }
            byte[] header = new byte[4];
            while (true)
            {
                ReadFully(stream, header, 0, 4);
                // Example: header bytes 01 00 08 00 give a bodyLen of 8 on a little-endian device,
                // so 12 bytes make up the packet.
                int bodyLen = BitConverter.ToUInt16(header, 2);
                byte[] packet = new byte[4 + bodyLen];
                Array.Copy(header, packet, 4);
                ReadFully(stream, packet, 4, bodyLen);
                lock (socketLock)
                {
                    if (client != tcp)
                    {
                        return;
                    }
                    receivedPackets.Enqueue(packet);
                }
            }
        }
        catch (Exception)
        {
        }
        // Reached on any exception, including the EndOfStream from ReadFully; only the reader of
        // the current client clears connected.
        lock (socketLock)
        {
            if (client == tcp)
            {
                connected = false;
            }
        }
    }

    static void ReadFully(NetworkStream stream, byte[] data, int offset, int count)
    {
        while (count > 0)
        {
            int read = stream.Read(data, offset, count);
            // A read of zero bytes means the peer closed the stream; it becomes an exception so
            // that Receive leaves its loop.
            if (read <= 0)
            {
                throw new System.IO.EndOfStreamException();
            }
            offset += read;
            count -= read;
        }
    }

    /// <summary>The socket login: u32 userId, the token (u16 length, bytes).</summary>
    static Packet RequestLogin(uint userId, string token)
    {
        ByteBuffer body = new ByteBuffer();
        body.WriteUint(userId);
        body.WriteString(token);
        return Packet.Create(LoginCmd, body);
    }
}
