// Stand-in for the game's login and game server: `dotnet run --project stubs/GameServer -- --port N`.
using System;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = 0;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--port" && i + 1 < args.Length)
                {
                    port = int.Parse(args[++i]);
                }
            }
            Server server = Server.Start(port);
            Console.WriteLine("listening 127.0.0.1:" + server.Port);

            // Runs until standard input closes or Ctrl+C.
            ManualResetEvent done = new ManualResetEvent(false);
            Console.CancelKeyPress += delegate (object sender, ConsoleCancelEventArgs e)
            {
                e.Cancel = true;
                done.Set();
            };
            Thread stdin = new Thread(delegate ()
            {
                while (Console.In.ReadLine() != null)
                {
                }
                done.Set();
            });
            stdin.IsBackground = true;
            stdin.Start();
            done.WaitOne();
            server.Stop();
            return 0;
        }
    }
}
