/*
 * Wraps a TCP socket and a Protocol into a client: initClient connects with a timeout, the connect
 * overloads start the handshake, and request, notify and on send messages or register handlers.
 * Each request stores its callback in an EventManager under an incrementing id, and
 * processMessage, called with decoded messages, routes responses by id and pushes by route.
 * Disconnecting or disposing shuts down and closes the socket and raises the "disconnect" event.
 * initClient creates the EventManager and, only when the connection succeeds, the Protocol that
 * the other methods use.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using ZensaRix.NetWork;
using ZensaRix.Event;
using ZensaRix.Util;
using SimpleJson;

namespace Pomelo.DotNetClient
{
    public class PomeloClient : IDisposable
    {
        /// <summary>
        /// Event name raised through the EventManager each time Dispose is called.
        /// </summary>
        public const string EVENT_DISCONNECT = "disconnect";

        /// <summary>
        /// 添加事件监听
        /// </summary>
        private EventManager eventManager = null;
        /// <summary>
        /// Static, so one signal is shared by every PomeloClient; initClient resets it and
        /// CallBackMethod sets it to wake the waiting thread.
        /// </summary>
        private static ManualResetEvent TimeoutObject = new ManualResetEvent(false);
        private Socket socket = null;
        private Protocol protocol = null;
        private bool disposed = false;
        /// <summary>
        /// Id given to the next request; it starts at 1 and increments after each send so responses
        /// can be matched to their callbacks.
        /// </summary>
        private uint reqId = 1;
        /// <summary>
        /// How long initClient blocks waiting for the connect callback, in milliseconds.
        /// </summary>
        private int timeoutMSec = 5000;
        /// <summary>
        /// Written by CallBackMethod and read by initClient after the wait ends.
        /// </summary>
        private bool IsConnectionSuccessful = false;
        
        private EDisposeType meDisposeType = EDisposeType.eLogout;
        public EDisposeType eDisposeType
        {
            set
            {
                meDisposeType = value;

            }
            get
            {
                return meDisposeType;
            }
        }
        

        /// <summary>
        /// Blocks for up to timeoutMSec while the asynchronous connect runs; on timeout the socket
        /// is closed and false is returned. host goes through IPAddress.Parse, so it must be a
        /// literal address, not a hostname.
        /// </summary>
        public bool initClient(String host, int port)
        {
            eventManager = new EventManager();

            // Clears a signal left set by an earlier attempt so WaitOne really waits for this
            // connection.
            TimeoutObject.Reset();

            try
            {
                socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                IPEndPoint iep = new IPEndPoint(IPAddress.Parse(host), port);

                socket.BeginConnect(iep, new AsyncCallback(CallBackMethod), null);
                if (!(TimeoutObject.WaitOne(timeoutMSec, false)))
                {
                    this.socket.Close();
                    IsConnectionSuccessful = false;
                }
            }
            catch (SocketException e)
            {
                UnityEngine.Debug.Log(string.Format("SocketException to connect to server: {0}  ip {1}  port {2}", e.ToString(), host, port));
                IsConnectionSuccessful = false;
            }

            // disposed is cleared so a later Dispose runs its cleanup for this new socket.
            if (IsConnectionSuccessful)
            {
                disposed = false;
                protocol = new Protocol(this, socket);
            }

            return IsConnectionSuccessful;
        }

        /// <summary>
        /// Runs when BeginConnect completes; success is taken from socket.Connected, any exception
        /// is swallowed, and the finally block always releases the wait in initClient.
        /// </summary>
        private void CallBackMethod(IAsyncResult asyncresult)
        {
            try
            {
                IsConnectionSuccessful = false;
                if (socket.Connected)
                {
                    IsConnectionSuccessful = true;
                    socket.EndConnect(asyncresult);
                }
            }
            catch
            {

            }
            finally
            {
                UnityEngine.Debug.Log("initClient  timeout CallBackMethod " + IsConnectionSuccessful);
                TimeoutObject.Set();
            }
        }

        /// <summary>
        /// 没有连接到服务器，异步
        /// </summary>
        public void connect()
        {
            protocol.start(null, null);
        }

        public void connect(JsonObject user)
        {
            protocol.start(user, null);
        }

        /// <summary>
        /// 服务器握手
        /// </summary>
        /// <param name="handshakeCallback"></param>
        /// <returns></returns>
        public void connect(Action<JsonObject> handshakeCallback)
        {
            try
            {
                JsonObject user = null;
                // When protocol.HasProto() is true the handshake sends a user object with noProto
                // set to 1; otherwise user stays null.
                if(protocol.HasProto())
                {
                    user = new JsonObject();

                    user.Add("noProto", 1);
                }
                protocol.start(user, handshakeCallback);
             

            }
            catch (Exception e)
            {
                Logger.LogWarning(" protocal start Exception:"+e.StackTrace);
            }
        }


        /// <summary>
        /// Same start as the other overloads, but a thrown exception is reported as false instead
        /// of being logged.
        /// </summary>
        public bool connect(JsonObject user, Action<JsonObject> handshakeCallback)
        {
            try
            {

                protocol.start(user, handshakeCallback);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 心跳
        /// </summary>
        public void HeartBeat()
        {
            // Sends a heartbeat package with no body.
            protocol.send(PackageType.PKG_HEARTBEAT);
        }

        public void request(string route, Action<string/*route*/, JsonObject/*result*/> action)
        {
            request(route, new JsonObject(), action);
        }
        
        public void request(string route, JsonObject msg, Action<String, JsonObject> action)
        {
            // The callback is registered before sending so a quick response finds it; reqId then
            // advances, e.g. the first request uses id 1 and the next uses 2.
            eventManager.AddCallBack(reqId, action);
            protocol.send(route, reqId, msg);
            reqId++;
        }

        public void notify(string route, JsonObject msg)
        {
            // Notifications carry no id and get no response callback.
            protocol.send(route, msg);
        }

        public void on(String eventName, Action<JsonObject> action)
        {
            eventManager.AddOnEvent(eventName, action);
        }

        /// <summary>
        /// 处理推送回调，以[id]登记
        /// </summary>
        /// <param name="msg"></param>
        internal void processMessage(Message msg)
        {
            // Ignored when there is no message or initClient has not yet created the EventManager;
            // message types other than response and push are dropped.
            if(msg == null || eventManager == null) 
                return;

            if (msg.type == MessageType.MSG_RESPONSE)
            {
                // Matches the callback that request stored under this id.
                eventManager.InvokeCallBack(msg.route, msg.id, msg.data);
            }
            else if (msg.type == MessageType.MSG_PUSH)
            {
                // Goes to handlers registered with on for this route.
                eventManager.InvokeOnEvent(msg.route, msg.data);
            }
        }

        /// <summary>
        /// 判断服务器是否已经连接 
        /// </summary>
        /// <returns></returns>
        public bool IsConnect()
        {
            return this.socket != null && socket.Connected;
        }

        /// <summary>
        /// 错误原因派发
        /// </summary>
        /// <param name="reason"></param>
        public void Reason(string reason)
        {
            // Marks the shared SocketClient state unconnected and broadcasts the reason as an
            // "errorNet" event.
            Logger.LogMsg(" pomeloClient reason!! ");
            SocketClient.state = ConnectState.eUnConnect;
            EventSystem.Instance().DispatchEvent("errorNet", reason);
        }

        /// <summary>
        /// 关闭连接
        /// </summary>
        public void ShutDown()
        {
            // Stops and drops only the Protocol; the socket is left for Dispose.
            if (protocol != null)
            {
                protocol.ShutDown();
                protocol = null;
            }
        }

        /// <summary>
        /// 断开链接
        /// </summary>
        public void disconnect()
        {
            SocketClient.state = ConnectState.eUnConnect;
            Logger.LogMsg("PomeloClient disconnect ");
            Dispose();
        }

        /// <summary>
        /// IDisposable 接口的 Dispose 方法实现
        /// </summary>
        public void Dispose()
        {
            // After the guarded cleanup, the "disconnect" event is raised on every call, including
            // repeated ones.
            Logger.LogMsg("PomeloClient Dispose ");
            // 调用 Dispose（true）来清理托管和非托管资源
            // 参数 disposing 确定是否清理托管资源
            Dispose(true);
            // GC.SuppressFinalize（this） 指示 .NET 框架不要调用特定对象的终结器
            GC.SuppressFinalize(this);

            //派发公共事件 PomeloClient 已经断开连接 
            eventManager.InvokeOnEvent(EVENT_DISCONNECT, null);
        }

        /// <summary>
        /// IDisposable 接口的释放方法的具体实现
        /// </summary>
        /// <param name="disposing">是否释放托管和非托管资源</param>
        protected virtual void Dispose(bool disposing)
        {
            // The disposed flag makes the cleanup run once per successful initClient.
            if (disposed)
            {
                return;
            }
            if (disposing)
            {
                // 清理托管资源
                if (this.protocol != null)
                {
                    // The Protocol is closed before the socket is shut down and closed.
                    this.protocol.close();
                }

                try
                {
                    // Shutdown failures are logged as assertions and do not stop the socket from
                    // being closed below.
                    if (this.socket != null && this.socket.Connected)
                        this.socket.Shutdown(SocketShutdown.Both);
                }
                catch(SocketException se)
                {
                    Logger.Assert(false, "----- Pomeloclient Dispose! ------se  errorCode" + se.SocketErrorCode +"   String"+se.ToString());
                }
                catch
                {
                    Logger.Assert(false," -------Socket Already ShutDown!");
                }

                if (this.socket != null)
                {
                    this.socket.Close();
                }

                disposed = true;
            }
        }
    }
}
