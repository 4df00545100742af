// Stand-in for the game's servers (see Program.cs): both sides on 127.0.0.1, started in-process.
// The TCP side answers each client frame with the script's replies for its message id; the HTTP
// side serves the files of a folder. Port 0 takes a free port; TcpPort and HttpPort tell which.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace GameServer
{
    public class GameServerHost : IDisposable
    {
        private readonly Script m_script;
        private readonly string m_root;
        private readonly TextWriter m_log;
        private TcpListener m_tcp;
        private TcpListener m_http;

        /// <summary>
        /// root may be null for no HTTP side; log may be null for no output.
        /// </summary>
        public GameServerHost(Script script, string root, int tcpPort, int httpPort, TextWriter log)
        {
            m_script = script;
            m_root = root == null ? null : Path.GetFullPath(root);
            m_log = log;
            m_tcp = new TcpListener(IPAddress.Loopback, tcpPort);
            if (m_root != null)
            {
                m_http = new TcpListener(IPAddress.Loopback, httpPort);
            }
        }

        public int TcpPort
        {
            get { return ((IPEndPoint)m_tcp.LocalEndpoint).Port; }
        }

        /// <summary>
        /// 0 when there is no HTTP side.
        /// </summary>
        public int HttpPort
        {
            get { return m_http == null ? 0 : ((IPEndPoint)m_http.LocalEndpoint).Port; }
        }

        public void Start()
        {
            m_tcp.Start();
            StartAccepting(m_tcp, ServeGameClient);
            if (m_http != null)
            {
                m_http.Start();
                StartAccepting(m_http, ServeHttpRequest);
            }
        }

        public void Dispose()
        {
            m_tcp.Stop();
            if (m_http != null)
            {
                m_http.Stop();
            }
        }

        private void StartAccepting(TcpListener listener, Action<TcpClient> serve)
        {
            Thread thread = new Thread(() =>
            {
                while (true)
                {
                    TcpClient client;
                    try
                    {
                        client = listener.AcceptTcpClient();
                    }
                    catch (Exception)
                    {
                        return; // stopped
                    }
                    Thread worker = new Thread(() =>
                    {
                        using (client)
                        {
                            try
                            {
                                serve(client);
                            }
                            catch (Exception e)
                            {
                                Log("connection ended: " + e.Message);
                            }
                        }
                    });
                    worker.IsBackground = true;
                    worker.Start();
                }
            });
            thread.IsBackground = true;
            thread.Start();
        }

        private void ServeGameClient(TcpClient client)
        {
            client.NoDelay = true;
            NetworkStream stream = client.GetStream();
            Log("tcp: client connected");
            bool open = Send(stream, Script.Connect);
            int id;
            byte[] payload;
            while (open && Frame.Read(stream, out id, out payload))
            {
                Log("tcp: recv " + id + " [" + BitConverter.ToString(payload).Replace("-", " ") + "]");
                open = Send(stream, id.ToString(), payload);
            }
            if (!open)
            {
                client.Close();
            }
            Log(open ? "tcp: client closed" : "tcp: closed by the server");
        }

        /// <summary>
        /// Sends the replies to a trigger; false when the script closes the connection there.
        /// </summary>
        private bool Send(NetworkStream stream, string trigger, byte[] payload = null)
        {
            foreach (byte[] frame in m_script.RepliesTo(trigger, payload))
            {
                if (frame == Script.CloseMark)
                {
                    return false;
                }
                stream.Write(frame, 0, frame.Length);
                Log("tcp: sent " + ((frame[6] << 24) | (frame[7] << 16) | (frame[8] << 8) | frame[9]) + " for " + trigger);
            }
            return true;
        }

        /// <summary>
        /// One request per connection: the path, without its query, names a file under the root.
        /// Any method is answered the same way; a request body is read and ignored.
        /// </summary>
        private void ServeHttpRequest(TcpClient client)
        {
            NetworkStream stream = client.GetStream();
            string requestLine = ReadHttpLine(stream);
            if (string.IsNullOrEmpty(requestLine))
            {
                return;
            }
            int contentLength = 0;
            string header;
            while (!string.IsNullOrEmpty(header = ReadHttpLine(stream)))
            {
                if (header.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
                {
                    contentLength = int.Parse(header.Substring(15).Trim());
                }
            }
            byte[] body = new byte[contentLength];
            int read = 0;
            while (read < contentLength)
            {
                int n = stream.Read(body, read, contentLength - read);
                if (n == 0)
                {
                    break;
                }
                read += n;
            }

            string[] parts = requestLine.Split(' ');
            string target = parts.Length > 1 ? parts[1] : "/";
            int query = target.IndexOf('?');
            if (query >= 0)
            {
                target = target.Substring(0, query);
            }
            string relative = Uri.UnescapeDataString(target).TrimStart('/');
            string file = Path.GetFullPath(Path.Combine(m_root, relative));
            bool inside = file.StartsWith(m_root + Path.DirectorySeparatorChar, StringComparison.Ordinal);
            if (inside && File.Exists(file))
            {
                byte[] content = File.ReadAllBytes(file);
                Log("http: " + parts[0] + " " + target + " 200 (" + content.Length + " bytes)");
                WriteHttpResponse(stream, "200 OK", content);
            }
            else
            {
                Log("http: " + parts[0] + " " + target + " 404");
                WriteHttpResponse(stream, "404 Not Found", new byte[0]);
            }
        }

        private static string ReadHttpLine(Stream stream)
        {
            StringBuilder line = new StringBuilder();
            int b;
            while ((b = stream.ReadByte()) >= 0 && b != '\n')
            {
                if (b != '\r')
                {
                    line.Append((char)b);
                }
            }
            return line.ToString();
        }

        private static void WriteHttpResponse(Stream stream, string status, byte[] content)
        {
            string head = "HTTP/1.1 " + status + "\r\n"
                + "Content-Type: application/octet-stream\r\n"
                + "Content-Length: " + content.Length + "\r\n"
                + "Connection: close\r\n\r\n";
            byte[] headBytes = Encoding.ASCII.GetBytes(head);
            stream.Write(headBytes, 0, headBytes.Length);
            stream.Write(content, 0, content.Length);
            stream.Flush();
        }

        private void Log(string line)
        {
            if (m_log != null)
            {
                lock (m_log)
                {
                    m_log.WriteLine(line);
                    m_log.Flush();
                }
            }
        }
    }
}
