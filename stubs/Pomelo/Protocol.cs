// Stand-in for the Pomelo .NET client's Protocol, HandShakeService and HeartBeatService, written
// from what the project's PomeloClient.cs calls (new Protocol(client, socket), start, HasProto,
// send, close, ShutDown). It runs Pomelo's connection for real over the connected socket:
//  - handshake: sends package 1 with {"sys":{"type":"unity-socket","version":"0.3.0"},"user":{...}};
//    the server answers package 1 with {"code":200,"sys":{"heartbeat":N}}; on 200 the client sends
//    the ack (package 2), starts heartbeats and calls the handshake callback with the answer;
//    any other code ends the connection;
//  - heartbeat: package 3 every N seconds; when nothing has come from the server for three
//    intervals the client marks the end as EDisposeType.eReceiveNothing and disconnects;
//  - data (package 4): requests, notifies, responses and pushes as in Message.cs, handed to
//    PomeloClient.processMessage;
//  - kick (package 5), or the server closing the socket: the client disconnects (a kick is first
//    reported through PomeloClient.Reason).
// No protos, route dictionary, compression or encryption: HasProto() is false and bodies are JSON.
using System;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using SimpleJson;

namespace Pomelo.DotNetClient
{
    public class Protocol
    {
        private readonly PomeloClient pc;
        private readonly Socket socket;
        private readonly Transporter transporter;
        private readonly MessageProtocol messageProtocol = new MessageProtocol();
        private readonly HandShakeService handshake;
        private HeartBeatService heartBeatService;
        private bool started;
        private volatile bool closed;

        public Protocol(PomeloClient pc, Socket socket)
        {
            this.pc = pc;
            this.socket = socket;
            transporter = new Transporter(socket, processPackage, onClosedByPeer);
            handshake = new HandShakeService(this);
        }

        /// <summary>Whether protobuf protos are held: never, so bodies are JSON.</summary>
        public bool HasProto()
        {
            return false;
        }

        /// <summary>Starts reading and sends the handshake; callback gets the server's answer.</summary>
        public void start(JsonObject user, Action<JsonObject> callback)
        {
            if (!started)
            {
                started = true;
                transporter.start();
            }
            handshake.request(user, callback);
        }

        /// <summary>A package without body (the heartbeat).</summary>
        public void send(PackageType type)
        {
            send(type, null);
        }

        internal void send(PackageType type, byte[] body)
        {
            if (closed) return;
            transporter.send(type, body);
        }

        /// <summary>A notify.</summary>
        public void send(string route, JsonObject msg)
        {
            send(route, 0, msg);
        }

        /// <summary>A request with id reqId (a notify when reqId is 0).</summary>
        public void send(string route, uint reqId, JsonObject msg)
        {
            if (closed) return;
            transporter.send(PackageType.PKG_DATA, messageProtocol.encode(route, reqId, msg));
        }

        /// <summary>Stops heartbeats and reading; the client closes the socket.</summary>
        public void close()
        {
            closed = true;
            if (heartBeatService != null) heartBeatService.stop();
            transporter.close();
        }

        /// <summary>close() and the socket too.</summary>
        public void ShutDown()
        {
            close();
            try
            {
                socket.Close();
            }
            catch (Exception) { }
        }

        private void processPackage(PackageType type, byte[] body)
        {
            try
            {
                if (heartBeatService != null) heartBeatService.resetTimeout();
                switch (type)
                {
                    case PackageType.PKG_HANDSHAKE:
                        processHandshake(body);
                        break;
                    case PackageType.PKG_DATA:
                        pc.processMessage(messageProtocol.decode(body));
                        break;
                    case PackageType.PKG_KICK:
                        pc.Reason("kick " + Encoding.UTF8.GetString(body));
                        pc.disconnect();
                        break;
                }
            }
            catch (Exception e)
            {
                ZensaRix.Util.Logger.LogWarning("Pomelo package " + type + " failed: " + e);
            }
        }

        private void processHandshake(byte[] body)
        {
            JsonObject data = SimpleJson.SimpleJson.DeserializeObject(Encoding.UTF8.GetString(body)) as JsonObject;
            int code = data != null && data.ContainsKey("code") ? Convert.ToInt32(data["code"]) : 0;
            if (code != 200)
            {
                ZensaRix.Util.Logger.LogWarning("Pomelo handshake refused, code " + code);
                pc.disconnect();
                return;
            }

            JsonObject sys = data.ContainsKey("sys") ? data["sys"] as JsonObject : null;
            int interval = sys != null && sys.ContainsKey("heartbeat") ? Convert.ToInt32(sys["heartbeat"]) : 0;
            if (interval > 0)
            {
                heartBeatService = new HeartBeatService(interval, this, pc);
                heartBeatService.start();
            }

            handshake.ack();
            handshake.invokeCallback(data);
        }

        private void onClosedByPeer()
        {
            if (closed) return;
            pc.disconnect();
        }
    }

    internal class HandShakeService
    {
        private readonly Protocol protocol;
        private Action<JsonObject> callback;

        public HandShakeService(Protocol protocol)
        {
            this.protocol = protocol;
        }

        public void request(JsonObject user, Action<JsonObject> callback)
        {
            this.callback = callback;
            JsonObject sys = new JsonObject();
            sys.Add("type", "unity-socket");
            sys.Add("version", "0.3.0");
            JsonObject msg = new JsonObject();
            msg.Add("sys", sys);
            msg.Add("user", user ?? new JsonObject());
            protocol.send(PackageType.PKG_HANDSHAKE, Encoding.UTF8.GetBytes(msg.ToString()));
        }

        public void ack()
        {
            protocol.send(PackageType.PKG_HANDSHAKE_ACK, null);
        }

        public void invokeCallback(JsonObject data)
        {
            if (callback != null) callback(data);
        }
    }

    internal class HeartBeatService
    {
        private readonly int intervalMs;
        private readonly Protocol protocol;
        private readonly PomeloClient pc;
        private Timer timer;
        private long lastReceived;

        public HeartBeatService(int intervalSeconds, Protocol protocol, PomeloClient pc)
        {
            intervalMs = intervalSeconds * 1000;
            this.protocol = protocol;
            this.pc = pc;
        }

        public void start()
        {
            resetTimeout();
            timer = new Timer(tick, null, intervalMs, intervalMs);
        }

        /// <summary>Something came from the server.</summary>
        public void resetTimeout()
        {
            Interlocked.Exchange(ref lastReceived, Environment.TickCount64);
        }

        public void stop()
        {
            Timer t = timer;
            timer = null;
            if (t != null) t.Dispose();
        }

        private void tick(object state)
        {
            if (timer == null) return;
            try
            {
                if (Environment.TickCount64 - Interlocked.Read(ref lastReceived) > 3L * intervalMs)
                {
                    stop();
                    pc.eDisposeType = EDisposeType.eReceiveNothing;
                    pc.disconnect();
                    return;
                }
                protocol.send(PackageType.PKG_HEARTBEAT);
            }
            catch (Exception e)
            {
                ZensaRix.Util.Logger.LogWarning("Pomelo heartbeat failed: " + e);
            }
        }
    }
}
