using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using net_pb;

/// <summary>
/// The TCP connection to the login or game server. Connecting and receiving run on background
/// threads; their results wait in queues until the frame thread takes them (RunPending and
/// TryReceive, called by ClientNetWork.Update), so nothing of the game runs on a socket thread.
/// </summary>
public class SocketNetWork_bw
{
    public delegate void OnDidConnectError(string error);

    /// <summary>Raised on the frame thread when a connect fails or an open connection drops.</summary>
    public event OnDidConnectError OnSocketDidConnectError;

    // Each Connect and Close starts a new session; results of an older session are dropped.
    volatile int _session;
    TcpClient _client;
    NetworkStream _stream;
    readonly object _lock = new object();
    readonly ConcurrentQueue<Pending> _pending = new ConcurrentQueue<Pending>();
    readonly ConcurrentQueue<Pending> _received = new ConcurrentQueue<Pending>();

    class Pending
    {
        public int session;
        public Action connected;
        public string error;
        public object message;
    }

    public bool Connected
    {
        get
        {
            lock (_lock)
            {
                return _stream != null;
            }
        }
    }

    /// <summary>
    /// Closes any open connection, then connects in the background; connected runs on the frame
    /// thread once the connection is open.
    /// </summary>
    public void Connect(string ip, int port, Action connected)
    {
        int session;
        lock (_lock)
        {
            CloseLocked();
            session = _session;
        }
        Thread thread = new Thread(delegate () { ConnectThread(session, ip, port, connected); });
        thread.IsBackground = true;
        thread.Start();
    }

    public void Send(object message)
    {
        NetworkStream stream;
        int session;
        lock (_lock)
        {
            stream = _stream;
            session = _session;
        }
        if (stream == null)
        {
            Console.Error.WriteLine("socket: send " + message.GetType().Name + " on a closed connection");
            return;
        }
        try
        {
            Frame.Write(stream, message);
        }
        catch (IOException e)
        {
            Dropped(session, "send failed: " + e.Message);
        }
        catch (ObjectDisposedException e)
        {
            Dropped(session, "send failed: " + e.Message);
        }
    }

    public void Close()
    {
        lock (_lock)
        {
            CloseLocked();
        }
    }

    /// <summary>Frame thread: runs the connect results and errors that came in since the last call.</summary>
    public void RunPending()
    {
        Pending item;
        while (_pending.TryDequeue(out item))
        {
            if (item.session != _session)
            {
                continue;
            }
            if (item.connected != null)
            {
                item.connected();
            }
            else if (OnSocketDidConnectError != null)
            {
                OnSocketDidConnectError(item.error);
            }
        }
    }

    /// <summary>Frame thread: the next received message of the current connection, if any.</summary>
    public bool TryReceive(out object message)
    {
        Pending item;
        while (_received.TryDequeue(out item))
        {
            if (item.session == _session)
            {
                message = item.message;
                return true;
            }
        }
        message = null;
        return false;
    }

    void CloseLocked()
    {
        _session++;
        if (_client != null)
        {
            _client.Close();
        }
        _client = null;
        _stream = null;
    }

    void ConnectThread(int session, string ip, int port, Action connected)
    {
        TcpClient client = new TcpClient();
        client.NoDelay = true;
        try
        {
            client.Connect(ip, port);
        }
        catch (Exception e)
        {
            client.Close();
            _pending.Enqueue(new Pending { session = session, error = "connect to " + ip + ":" + port + " failed: " + e.Message });
            return;
        }
        NetworkStream stream;
        lock (_lock)
        {
            if (session != _session)
            {
                client.Close();
                return;
            }
            _client = client;
            _stream = client.GetStream();
            stream = _stream;
        }
        _pending.Enqueue(new Pending { session = session, connected = connected });
        ReceiveLoop(session, stream);
    }

    void ReceiveLoop(int session, NetworkStream stream)
    {
        try
        {
            while (true)
            {
                object message = Frame.Read(stream);
                if (message == null)
                {
                    Dropped(session, "connection closed by the server");
                    return;
                }
                _received.Enqueue(new Pending { session = session, message = message });
            }
        }
        catch (Exception e)
        {
            Dropped(session, "connection lost: " + e.Message);
        }
    }

    // The open connection of this session ended without Close: close it and report it once. Its
    // messages already received are still handed out.
    void Dropped(int session, string error)
    {
        lock (_lock)
        {
            if (session != _session || _client == null)
            {
                return;
            }
            _client.Close();
            _client = null;
            _stream = null;
        }
        _pending.Enqueue(new Pending { session = session, error = error });
    }
}
