// Stand-in for the game's servers (the Pomelo game server and the gate's HTTP server), for runs and
// tests on 127.0.0.1. It computes no game rules: it answers each route with the reply that the
// reply file gives for it and prints one line per message received, so that a run can be read.
//
// Reply file (JSON):
//   {
//     "heartbeat": 10,                         seconds, told to the client in the handshake
//     "replies": {
//       "<route>": { ...reply... },            the same reply every time
//       "<route>": [ {...}, {...} ],            answered in order; the last one again after that
//       "gate": { ... },                       the gate's HTTP answer (GET /gate); the keys it leaves
//                                              out are {"code":200,"gameServerIP":"127.0.0.1",
//                                               "gameServerPort":<port>,"isClosed":0,"serverMsg":""}
//       "*": { ... }                           for a route the file does not name (else no reply)
//     },
//     "pushes": {
//       "<route>": [ {"route": "<push route>", "body": { ... }} ]   sent after each message on route
//       "<route>": [ [ {...} ], [ {...} ] ]     the n-th message on route sends the n-th list; the last one again after that
//     }
//   }
// An HTTP GET /<name>?... is answered like route <name>; a reply that is a JSON string is sent as
// that text itself (e.g. a version file or an update file), any other reply as JSON.
//
// Pomelo's framing: a package is a 4-byte header (type; body length, 3 bytes big-endian) and the
// body. Packages: 1 handshake, 2 handshake ack, 3 heartbeat, 4 data, 5 kick. The client's
// handshake is answered with {"code":200,"sys":{"heartbeat":N}}, its heartbeats with a heartbeat.
// A data package holds a message: a flag byte (type << 1 | route compressed; 0 request, 1 notify,
// 2 response, 3 push), the message id as a base-128 varint (request and response), the route as
// 1 byte length + UTF-8 (request, notify, push), then the JSON body.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;

namespace GameServer
{
    public class GameServerHost : IDisposable
    {
        private const int PKG_HANDSHAKE = 1;
        private const int PKG_HANDSHAKE_ACK = 2;
        private const int PKG_HEARTBEAT = 3;
        private const int PKG_DATA = 4;
        private const int MSG_REQUEST = 0;
        private const int MSG_NOTIFY = 1;
        private const int MSG_RESPONSE = 2;
        private const int MSG_PUSH = 3;

        private readonly JsonObject replies;
        private readonly JsonObject pushes;
        private readonly int heartbeat;
        private readonly TextWriter output;
        private readonly Dictionary<string, int> answered = new Dictionary<string, int>();
        private readonly List<string> lines = new List<string>();
        private readonly List<Socket> clients = new List<Socket>();
        private TcpListener pomeloListener;
        private TcpListener gateListener;
        private volatile bool stopped;

        /// <param name="json">the reply file's text</param>
        /// <param name="output">where the lines go (null: only kept for Lines)</param>
        public GameServerHost(string json, TextWriter output)
        {
            JsonObject root = JsonNode.Parse(json).AsObject();
            replies = root["replies"] as JsonObject ?? new JsonObject();
            pushes = root["pushes"] as JsonObject ?? new JsonObject();
            heartbeat = root["heartbeat"] != null ? (int)root["heartbeat"] : 10;
            this.output = output;
        }

        /// <summary>The Pomelo server's port.</summary>
        public int Port { get; private set; }

        /// <summary>The gate's HTTP port.</summary>
        public int GatePort { get; private set; }

        /// <summary>The lines printed so far, one per message received.</summary>
        public List<string> Lines
        {
            get { lock (lines) return new List<string>(lines); }
        }

        /// <summary>Listens on 127.0.0.1; a port of 0 takes a free one.</summary>
        public void Start(int port, int gatePort)
        {
            pomeloListener = new TcpListener(IPAddress.Loopback, port);
            pomeloListener.Start();
            Port = ((IPEndPoint)pomeloListener.LocalEndpoint).Port;
            gateListener = new TcpListener(IPAddress.Loopback, gatePort);
            gateListener.Start();
            GatePort = ((IPEndPoint)gateListener.LocalEndpoint).Port;
            StartThread(() => AcceptLoop(pomeloListener, ServeClient));
            StartThread(() => AcceptLoop(gateListener, ServeHttp));
        }

        public void Dispose()
        {
            stopped = true;
            if (pomeloListener != null) pomeloListener.Stop();
            if (gateListener != null) gateListener.Stop();
            lock (clients)
            {
                foreach (Socket s in clients) s.Close();
                clients.Clear();
            }
        }

        private static void StartThread(ThreadStart start)
        {
            Thread thread = new Thread(start);
            thread.IsBackground = true;
            thread.Start();
        }

        private void AcceptLoop(TcpListener listener, Action<Socket> serve)
        {
            while (!stopped)
            {
                Socket socket;
                try
                {
                    socket = listener.AcceptSocket();
                }
                catch (Exception)
                {
                    return;
                }
                StartThread(() => serve(socket));
            }
        }

        private void Print(string line)
        {
            lock (lines) lines.Add(line);
            if (output != null)
            {
                lock (output) output.WriteLine(line);
            }
        }

        /// <summary>The reply for route, in the file's order; null when the file gives none.</summary>
        private JsonNode NextReply(string route)
        {
            JsonNode reply = replies[route] ?? replies["*"];
            if (reply is JsonArray list)
            {
                if (list.Count == 0) return null;
                reply = InTurn(route, list);
            }
            return reply;
        }

        /// <summary>The n-th entry of list at the n-th call for key; the last one again after that.</summary>
        private JsonNode InTurn(string key, JsonArray list)
        {
            int n;
            lock (answered)
            {
                answered.TryGetValue(key, out n);
                answered[key] = n + 1;
            }
            return list[Math.Min(n, list.Count - 1)];
        }

        // ---- Pomelo ----

        private void ServeClient(Socket socket)
        {
            lock (clients) clients.Add(socket);
            object sendLock = new object();
            try
            {
                byte[] head = new byte[4];
                while (!stopped && ReadFully(socket, head))
                {
                    byte[] body = new byte[(head[1] << 16) | (head[2] << 8) | head[3]];
                    if (!ReadFully(socket, body)) break;
                    switch (head[0])
                    {
                        case PKG_HANDSHAKE:
                            Print("handshake " + Encoding.UTF8.GetString(body));
                            JsonObject answer = new JsonObject();
                            answer["code"] = 200;
                            answer["sys"] = new JsonObject { ["heartbeat"] = heartbeat };
                            Send(socket, sendLock, PKG_HANDSHAKE, Encoding.UTF8.GetBytes(answer.ToJsonString()));
                            break;
                        case PKG_HANDSHAKE_ACK:
                            Print("handshake ack");
                            break;
                        case PKG_HEARTBEAT:
                            Send(socket, sendLock, PKG_HEARTBEAT, new byte[0]);
                            break;
                        case PKG_DATA:
                            OnMessage(socket, sendLock, body);
                            break;
                        default:
                            Print("package " + head[0]);
                            break;
                    }
                }
            }
            catch (Exception e)
            {
                if (!stopped) Print("connection error " + e.Message);
            }
            lock (clients) clients.Remove(socket);
            socket.Close();
            if (!stopped) Print("closed");
        }

        private void OnMessage(Socket socket, object sendLock, byte[] buffer)
        {
            int offset = 0;
            int type = (buffer[offset] >> 1) & 0x07;
            bool compressed = (buffer[offset++] & 0x01) == 1;
            uint id = 0;
            if (type == MSG_REQUEST)
            {
                int shift = 0;
                byte b;
                do
                {
                    b = buffer[offset++];
                    id |= (uint)(b & 0x7F) << shift;
                    shift += 7;
                } while ((b & 0x80) != 0);
            }
            string route;
            if (compressed)
            {
                route = ((buffer[offset] << 8) | buffer[offset + 1]).ToString();
                offset += 2;
            }
            else
            {
                int length = buffer[offset++];
                route = Encoding.UTF8.GetString(buffer, offset, length);
                offset += length;
            }
            string body = Encoding.UTF8.GetString(buffer, offset, buffer.Length - offset);

            if (type == MSG_REQUEST)
            {
                JsonNode reply = NextReply(route);
                Print("request " + id + " " + route + " " + body + (reply == null ? " (no reply in the file)" : string.Empty));
                if (reply != null)
                {
                    MemoryStream ms = new MemoryStream();
                    ms.WriteByte(MSG_RESPONSE << 1);
                    WriteVarint(ms, id);
                    WriteBytes(ms, Encoding.UTF8.GetBytes(reply.ToJsonString()));
                    Send(socket, sendLock, PKG_DATA, ms.ToArray());
                }
            }
            else
            {
                Print((type == MSG_NOTIFY ? "notify " : "message " + type + " ") + route + " " + body);
            }

            if (pushes[route] is JsonArray list)
            {
                if (list.Count > 0 && list[0] is JsonArray)
                    list = (JsonArray)InTurn("push " + route, list);
                foreach (JsonNode push in list)
                {
                    MemoryStream ms = new MemoryStream();
                    ms.WriteByte(MSG_PUSH << 1);
                    byte[] pushRoute = Encoding.UTF8.GetBytes((string)push["route"]);
                    ms.WriteByte((byte)pushRoute.Length);
                    WriteBytes(ms, pushRoute);
                    JsonNode pushBody = push["body"] ?? new JsonObject();
                    WriteBytes(ms, Encoding.UTF8.GetBytes(pushBody.ToJsonString()));
                    Send(socket, sendLock, PKG_DATA, ms.ToArray());
                }
            }
        }

        private static void WriteVarint(MemoryStream ms, uint n)
        {
            do
            {
                byte b = (byte)(n & 0x7F);
                n >>= 7;
                if (n != 0) b |= 0x80;
                ms.WriteByte(b);
            } while (n != 0);
        }

        private static void WriteBytes(MemoryStream ms, byte[] bytes)
        {
            ms.Write(bytes, 0, bytes.Length);
        }

        private static void Send(Socket socket, object sendLock, int type, byte[] body)
        {
            byte[] package = new byte[4 + body.Length];
            package[0] = (byte)type;
            package[1] = (byte)(body.Length >> 16);
            package[2] = (byte)(body.Length >> 8);
            package[3] = (byte)body.Length;
            Buffer.BlockCopy(body, 0, package, 4, body.Length);
            lock (sendLock)
            {
                int sent = 0;
                while (sent < package.Length) sent += socket.Send(package, sent, package.Length - sent, SocketFlags.None);
            }
        }

        private static bool ReadFully(Socket socket, byte[] buffer)
        {
            int read = 0;
            while (read < buffer.Length)
            {
                int n = socket.Receive(buffer, read, buffer.Length - read, SocketFlags.None);
                if (n <= 0) return false;
                read += n;
            }
            return true;
        }

        // ---- the gate's HTTP ----

        private void ServeHttp(Socket socket)
        {
            try
            {
                using (NetworkStream stream = new NetworkStream(socket, true))
                {
                    StreamReader reader = new StreamReader(stream, Encoding.ASCII);
                    string requestLine = reader.ReadLine();
                    string header;
                    do
                    {
                        header = reader.ReadLine();
                    } while (!string.IsNullOrEmpty(header));
                    if (requestLine == null) return;

                    string target = requestLine.Split(' ').Length > 1 ? requestLine.Split(' ')[1] : "/";
                    string route = target.TrimStart('/');
                    int query = route.IndexOf('?');
                    if (query >= 0) route = route.Substring(0, query);

                    JsonNode reply = NextReply(route);
                    if (route == "gate" && (reply == null || reply is JsonObject))
                    {
                        // the file's gate answer, with this server's address where it gives none
                        JsonObject gate = reply == null ? new JsonObject() : (JsonObject)reply.DeepClone();
                        if (!gate.ContainsKey("code")) gate["code"] = 200;
                        if (!gate.ContainsKey("gameServerIP")) gate["gameServerIP"] = "127.0.0.1";
                        if (!gate.ContainsKey("gameServerPort")) gate["gameServerPort"] = Port;
                        if (!gate.ContainsKey("isClosed")) gate["isClosed"] = 0;
                        if (!gate.ContainsKey("serverMsg")) gate["serverMsg"] = string.Empty;
                        reply = gate;
                    }
                    Print("http " + target + (reply == null ? " (no reply in the file)" : string.Empty));

                    // a string reply is the body itself (a text or file the game fetches), any other JSON
                    bool text = reply is JsonValue value && value.TryGetValue(out string _);
                    byte[] body = Encoding.UTF8.GetBytes(reply == null ? "{}" : text ? (string)reply : reply.ToJsonString());
                    string status = reply == null ? "404 Not Found" : "200 OK";
                    byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Type: " + (text ? "text/plain" : "application/json") + "; charset=utf-8\r\nContent-Length: "
                        + body.Length + "\r\nConnection: close\r\n\r\n");
                    stream.Write(head, 0, head.Length);
                    stream.Write(body, 0, body.Length);
                }
            }
            catch (Exception e)
            {
                if (!stopped) Print("http error " + e.Message);
            }
        }
    }
}
