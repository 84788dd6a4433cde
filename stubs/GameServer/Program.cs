// Stand-in for the game's servers: the console program around GameServerHost.
//   dotnet run --project stubs/GameServer -- <reply file> [--port N] [--gate-port M]
// The Pomelo server listens on 127.0.0.1:N (3010 unless given, 0 for a free port), the gate on
// 127.0.0.1:M (2099 unless given). The client finds the gate through the setting
// WELVAVEX_GATE=127.0.0.1:M. It runs until its input ends or Ctrl+C.
using System;
using System.IO;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string file = null;
            int port = 3010;
            int gatePort = 2099;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--port" && i + 1 < args.Length) port = int.Parse(args[++i]);
                else if (args[i] == "--gate-port" && i + 1 < args.Length) gatePort = int.Parse(args[++i]);
                else file = args[i];
            }
            if (file == null)
            {
                Console.Error.WriteLine("usage: GameServer <reply file> [--port N] [--gate-port M]");
                return 2;
            }

            using (GameServerHost host = new GameServerHost(File.ReadAllText(file), Console.Out))
            {
                host.Start(port, gatePort);
                Console.WriteLine("listening: pomelo 127.0.0.1:" + host.Port + ", gate http://127.0.0.1:" + host.GatePort
                    + "/gate (WELVAVEX_GATE=127.0.0.1:" + host.GatePort + ")");
                ManualResetEvent stop = new ManualResetEvent(false);
                Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
                new Thread(() => { while (Console.In.ReadLine() != null) { } stop.Set(); }) { IsBackground = true }.Start();
                stop.WaitOne();
            }
            return 0;
        }
    }
}
