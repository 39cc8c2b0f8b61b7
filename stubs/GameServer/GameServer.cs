// Stand-in for the game server: a TCP server on 127.0.0.1 speaking Network.Connector's framing (4-byte body length and 4-byte message id, big-endian, then the body) that sends each message back.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;

public class GameServer : IDisposable
{
    readonly TcpListener _listener;
    readonly List<Socket> _clients = new List<Socket>();

    /// <summary>
    /// Listens on 127.0.0.1 at port (0 for any free one, then read Port).
    /// </summary>
    public GameServer(int port)
    {
        _listener = new TcpListener(IPAddress.Loopback, port);
        _listener.Start();
        Port = ((IPEndPoint)_listener.LocalEndpoint).Port;
        new Thread(Accept) { IsBackground = true }.Start();
    }

    public int Port { get; }

    void Accept()
    {
        try
        {
            while (true)
            {
                Socket client = _listener.AcceptSocket();
                lock (_clients)
                {
                    _clients.Add(client);
                }
                new Thread(() => Echo(client)) { IsBackground = true }.Start();
            }
        }
        catch (Exception)
        {
            // The listener was stopped.
        }
    }

    void Echo(Socket client)
    {
        try
        {
            NetworkStream stream = new NetworkStream(client);
            byte[] header = new byte[8];
            while (true)
            {
                stream.ReadExactly(header);
                byte[] frame = new byte[8 + BinaryPrimitives.ReadInt32BigEndian(header)];
                header.CopyTo(frame, 0);
                stream.ReadExactly(frame, 8, frame.Length - 8);
                client.Send(frame);
            }
        }
        catch (Exception)
        {
            // The client or the server closed the connection.
        }
    }

    /// <summary>
    /// Closes every client connection from the server's side.
    /// </summary>
    public void CloseClients()
    {
        lock (_clients)
        {
            foreach (Socket client in _clients)
            {
                client.Shutdown(SocketShutdown.Both);
                client.Close();
            }
            _clients.Clear();
        }
    }

    public void Dispose()
    {
        _listener.Stop();
        CloseClients();
    }
}
