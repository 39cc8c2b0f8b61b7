using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using LuaInterface;

namespace Network
{
    /// <summary>
    /// TCP connection to the game server. Each message is framed as a 4-byte body length and the 4-byte message id
    /// (both big-endian), then the body. Connecting and receiving run on a background thread; UpdateMsgs, called by
    /// Lua every frame on the main thread, reports state changes and hands over the queued messages.
    /// </summary>
    public class Connector
    {
        public enum ConnectState
        {
            NotConnected,
            Connecting,
            Connected,
            ConnectFailed,
            Closed,
        }

        public const int FlashSecureSize = 189;

        public LuaFunction _connectStateFunc;
        public LuaFunction OfflineCallback;
        public LuaFunction _dispatchCSFunc;
        public LuaFunction _dispatchCFunc;
        // Set once a failed connect has been reported, so it is reported only once.
        public bool _isCallbackConnectFailed;
        public ConnectState State = ConnectState.NotConnected;

        public bool isConnected { get { return ConnectState.Connected == State; } }
        public bool isConnecting { get { return ConnectState.Connecting == State; } }
        public bool IsSelfClose { get { return _isSelfClose; } }
        public Exception getException { get { return _exception; } }

        readonly object _lock = new object();
        readonly object _recvLock = new object();
        readonly Queue<ConnectState> _stateChanges = new Queue<ConnectState>();
        readonly Queue<KeyValuePair<uint, byte[]>> _msgs = new Queue<KeyValuePair<uint, byte[]>>();
        readonly byte[] _recvBuffer = new byte[8192];
        readonly MemoryStream _pending = new MemoryStream();
        Socket _socket;
        Exception _exception;
        bool _isSelfClose;
        bool _offline;

        public void Connect(string host, int port)
        {
            _isCallbackConnectFailed = false;
            _isSelfClose = false;
            _pending.SetLength(0);
            SetState(ConnectState.Connecting);
            new Thread(() => Run(host, port)) { IsBackground = true }.Start();
        }

        void Run(string host, int port)
        {
            Socket socket = new Socket(SocketType.Stream, ProtocolType.Tcp);
            try
            {
                socket.Connect(host, port);
            }
            catch (Exception e)
            {
                _exception = e;
                socket.Close();
                SetState(ConnectState.ConnectFailed);
                return;
            }
            _socket = socket;
            SetState(ConnectState.Connected);
            try
            {
                while (socket == _socket)
                {
                    if (socket.Poll(50000, SelectMode.SelectRead) && !ReadWaiting(socket))
                    {
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                if (socket == _socket)
                {
                    _exception = e;
                }
            }
            // A socket replaced or closed by Close ends quietly; otherwise the server has gone.
            if (socket == _socket)
            {
                lock (_lock)
                {
                    _offline = true;
                }
                SetState(ConnectState.Closed);
            }
        }

        /// <summary>
        /// Reads what is waiting on the socket and queues each complete message; false when the server has closed it.
        /// </summary>
        bool ReadWaiting(Socket socket)
        {
            lock (_recvLock)
            {
                while (socket.Poll(0, SelectMode.SelectRead))
                {
                    int n = socket.Receive(_recvBuffer);
                    if (0 == n)
                    {
                        return false;
                    }
                    _pending.Write(_recvBuffer, 0, n);
                }
                byte[] data = _pending.GetBuffer();
                int pos = 0;
                int length = (int)_pending.Length;
                while (length - pos >= 8)
                {
                    int bodyLength = BinaryPrimitives.ReadInt32BigEndian(data.AsSpan(pos));
                    if (length - pos - 8 < bodyLength)
                    {
                        break;
                    }
                    uint msgId = BinaryPrimitives.ReadUInt32BigEndian(data.AsSpan(pos + 4));
                    lock (_lock)
                    {
                        _msgs.Enqueue(new KeyValuePair<uint, byte[]>(msgId, data.AsSpan(pos + 8, bodyLength).ToArray()));
                    }
                    pos += 8 + bodyLength;
                }
                Buffer.BlockCopy(data, pos, data, 0, length - pos);
                _pending.SetLength(length - pos);
                return true;
            }
        }

        void SetState(ConnectState state)
        {
            lock (_lock)
            {
                State = state;
                _stateChanges.Enqueue(state);
            }
        }

        public bool SendMsg(SendStream stream)
        {
            if (!isConnected)
            {
                return false;
            }
            byte[] frame = new byte[8 + stream.Length];
            BinaryPrimitives.WriteInt32BigEndian(frame, (int)stream.Length);
            BinaryPrimitives.WriteUInt32BigEndian(frame.AsSpan(4), stream.MsgId);
            Buffer.BlockCopy(stream.GetBuffer(), 0, frame, 8, (int)stream.Length);
            try
            {
                _socket.Send(frame);
                return true;
            }
            catch (Exception e)
            {
                _exception = e;
                return false;
            }
        }

        /// <summary>
        /// Main thread, every frame: state changes to _connectStateFunc, messages oldest first to _dispatchCSFunc
        /// (as a MemoryStream over the body) or else _dispatchCFunc (as bytes), then OfflineCallback once when the
        /// server has closed the connection.
        /// </summary>
        public void UpdateMsgs()
        {
            ConnectState[] states;
            KeyValuePair<uint, byte[]>[] msgs;
            bool offline;
            lock (_lock)
            {
                states = _stateChanges.ToArray();
                _stateChanges.Clear();
                msgs = _msgs.ToArray();
                _msgs.Clear();
                offline = _offline;
                _offline = false;
            }
            foreach (ConnectState state in states)
            {
                if (ConnectState.ConnectFailed == state)
                {
                    if (_isCallbackConnectFailed)
                    {
                        continue;
                    }
                    _isCallbackConnectFailed = true;
                }
                if (null != _connectStateFunc)
                {
                    _connectStateFunc.Call(state);
                }
            }
            foreach (KeyValuePair<uint, byte[]> msg in msgs)
            {
                if (null != _dispatchCSFunc)
                {
                    _dispatchCSFunc.Call(msg.Key, new MemoryStream(msg.Value));
                }
                else if (null != _dispatchCFunc)
                {
                    _dispatchCFunc.Call(msg.Key, msg.Value);
                }
            }
            if (offline && null != OfflineCallback)
            {
                OfflineCallback.Call();
            }
        }

        /// <summary>
        /// Reads at once what is waiting on the socket, without waiting for the receive thread.
        /// </summary>
        public void DirectReceive()
        {
            if (isConnected)
            {
                ReadWaiting(_socket);
            }
        }

        public bool CheckNetOK()
        {
            if (!isConnected)
            {
                return false;
            }
            lock (_recvLock)
            {
                return !(_socket.Poll(0, SelectMode.SelectRead) && 0 == _socket.Available);
            }
        }

        public void Close(bool isSelfClose)
        {
            _isSelfClose = isSelfClose;
            Socket socket = _socket;
            // Cleared first, so the receive thread sees its socket is no longer current and ends quietly.
            _socket = null;
            if (null != socket)
            {
                socket.Close();
            }
            SetState(ConnectState.Closed);
        }
    }
}
