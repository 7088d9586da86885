// Stand-in for the game's login and game server: one client connection and who is logged in on it.
using System;
using System.IO;
using System.Net.Sockets;
using net_pb;

namespace GameServer
{
    public class Connection
    {
        public Server server;
        public Account account; // set by a login or a login auth on this connection
        public Role role;       // the role in the game on this connection, set by a login auth

        TcpClient client;
        NetworkStream stream;

        public Connection(Server server, TcpClient client)
        {
            this.server = server;
            this.client = client;
            stream = client.GetStream();
        }

        public World World
        {
            get { return server.World; }
        }

        public void Send(object message)
        {
            try
            {
                lock (stream)
                {
                    Frame.Write(stream, message);
                }
            }
            catch (IOException)
            {
                Close();
            }
            catch (ObjectDisposedException)
            {
            }
        }

        /// <summary>Reads requests until the client leaves; each one is handled with the world locked.</summary>
        public void Run()
        {
            try
            {
                object message;
                while ((message = Frame.Read(stream)) != null)
                {
                    server.Handle(this, message);
                }
            }
            catch (IOException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
            catch (InvalidDataException e)
            {
                Console.Error.WriteLine("gameserver: bad frame: " + e.Message);
            }
            finally
            {
                Close();
                server.Remove(this);
            }
        }

        public void Close()
        {
            client.Close();
        }
    }
}
