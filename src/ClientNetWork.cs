using System;

/// <summary>
/// The game's network entry point (Game.ClientNetWork): connects, sends, and once a frame hands the
/// connect results, errors and received messages to the game on the frame thread.
/// </summary>
public class ClientNetWork
{
    public SocketNetWork_bw _SocketNetWork = new SocketNetWork_bw();

    /// <summary>Runs when a connection opens and SocketConnect was given no callback.</summary>
    public Action DefaultConnected;

    public bool IsConnected()
    {
        return _SocketNetWork.Connected;
    }

    public void SocketClose()
    {
        _SocketNetWork.Close();
    }

    /// <summary>
    /// Closes any open connection and connects in the background; on success callBack (or
    /// DefaultConnected when callBack is null) runs in a later Update.
    /// </summary>
    public void SocketConnect(string ip, int port, Action callBack)
    {
        _SocketNetWork.Connect(ip, port, delegate ()
        {
            if (callBack != null)
            {
                callBack();
            }
            else if (DefaultConnected != null)
            {
                DefaultConnected();
            }
        });
    }

    public void Send(object message)
    {
        _SocketNetWork.Send(message);
    }

    /// <summary>Called once a frame: connect results and errors first, then each received message.</summary>
    public void Update(Action<object> handle)
    {
        _SocketNetWork.RunPending();
        object message;
        while (_SocketNetWork.TryReceive(out message))
        {
            handle(message);
        }
    }
}
