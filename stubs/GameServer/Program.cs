// Stand-in for the game's servers, which are not in the repository: the game server that the
// client's CTcpSocket talks to and the web servers that GameServerConfigManager and the update
// code fetch from. It knows no game rules. It listens on 127.0.0.1 only.
//
//     GameServer --script <file> [--script <file> ...] [--tcp <port>] [--http <port> --root <folder>]
//
// --script  what the TCP side answers to each client message (format: Script.cs). Given more
//           than once, the scripts answer together, in the order given (a job family's script
//           beside login.txt).
// --tcp     the TCP port (default 0: a free port, printed at start).
// --root    the folder the HTTP side serves; without it there is no HTTP side.
// --http    the HTTP port (default 0: a free port, printed at start).
// It runs until Enter is pressed; with no input (started in the background) until it is killed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            List<string> scriptPaths = new List<string>();
            string root = null;
            int tcpPort = 0;
            int httpPort = 0;
            for (int i = 0; i < args.Length; i++)
            {
                string value = i + 1 < args.Length ? args[i + 1] : null;
                switch (args[i])
                {
                    case "--script":
                        scriptPaths.Add(value);
                        i++;
                        break;
                    case "--root":
                        root = value;
                        i++;
                        break;
                    case "--tcp":
                        tcpPort = int.Parse(value);
                        i++;
                        break;
                    case "--http":
                        httpPort = int.Parse(value);
                        i++;
                        break;
                    default:
                        return Usage("unknown option " + args[i]);
                }
            }
            if (scriptPaths.Count == 0 || scriptPaths.Contains(null))
            {
                return Usage("--script is required");
            }
            if (root != null && !Directory.Exists(root))
            {
                return Usage("no folder " + root);
            }

            Script script = Script.Load(scriptPaths);
            using (GameServerHost host = new GameServerHost(script, root, tcpPort, httpPort, Console.Out))
            {
                host.Start();
                Console.WriteLine("game server on 127.0.0.1:" + host.TcpPort);
                if (root != null)
                {
                    Console.WriteLine("http on 127.0.0.1:" + host.HttpPort + " serving " + Path.GetFullPath(root));
                }
                // With no input (stdin at its end), wait until the process is killed.
                if (Console.In.ReadLine() == null)
                {
                    Thread.Sleep(Timeout.Infinite);
                }
            }
            return 0;
        }

        private static int Usage(string error)
        {
            Console.Error.WriteLine(error);
            Console.Error.WriteLine("usage: GameServer --script <file> [--script <file> ...] [--tcp <port>] [--http <port> --root <folder>]");
            return 2;
        }
    }
}
