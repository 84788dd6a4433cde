/*
 * Runs the client's network stack against an in-process game server and checks three things:
 * replies reach request callbacks, pushes reach broadcast handlers, and failed replies reach the
 * error manager. Connect starts the server with a JSON reply table, resolves the game server
 * through the gate, and waits for the socket handshake. Pump stands in for the main loop and
 * drives every wait. Dispose unregisters the listener and shuts the socket layer down, so each
 * test begins unconnected.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using GameServer;
using SimpleJson;
using Welvavex.Logic.UData;
using Welvavex.Logic.UData.GActData;
using Xunit;
using ZensaRix.Event;
using ZensaRix.NetWork;

namespace Welvavex.Tests
{
    /// <summary>
    /// The client's own network code against the game server stand-in (stubs/GameServer), started
    /// in-process on free loopback ports. The gate is found through the setting WELVAVEX_GATE, the
    /// game server through the gate. The test thread plays the main loop: EventSystem.OnTick and
    /// SocketClient's Update.
    /// </summary>
    public class NetworkTests : IDisposable
    {
        /// <summary>
        /// The same route keys the server's reply table and the logged request line that the first
        /// test checks.
        /// </summary>
        private const string VALID_ACTIVITY_ROUTE = "backend.mapHandler.getValidActivityType";

        private GameServerHost server;
        /// <summary>
        /// Set only by OnSocketEvent and read by Connect's Pump condition.
        /// </summary>
        private bool connected;

        private void Connect(string replyFile)
        {
            // The first argument is JSON text for the reply table, not a path.
            server = new GameServerHost(replyFile, null);
            server.Start(0, 0);

            bool gateAnswered = false;
            // The gate address must be set before BeginHttp, because the connector finds the gate
            // through this setting.
            Environment.SetEnvironmentVariable(GateServerConnector.GATE_SETTING, "127.0.0.1:" + server.GatePort);
            // Attached before BeginHttp so that an early answer still sets the flag.
            GateServerConnector.GetInstance().AttachOnGetHttpEndCb(() => gateAnswered = true);
            GateServerConnector.GetInstance().BeginHttp();
            Assert.True(Pump(() => gateAnswered), "the gate answered");
            Assert.True(GateServerConnector.GetInstance().NetReachable());
            // Confirms that the gate handed the client the game server's port.
            Assert.Equal(server.Port, GateServerConnector.GetInstance()._gameServerPort);

            // Registered before ConnectServer so the CONNECTED event, which OnTick delivers during
            // Pump, is not missed.
            EventSystem.Instance().RegistEventListener("SEND_SOCKET_EVENT", OnSocketEvent);
            SocketClient.ShareInstance().ConnectServer();
            Assert.True(Pump(() => connected), "the handshake is done");
        }

        private void OnSocketEvent(EventBase eb)
        {
            EventDataBase data = eb.eventValue as EventDataBase;
            // Other socket events and non-EventDataBase payloads are ignored.
            if (data != null && data.Id == (int)ENetEvent.CONNECTED)
            {
                connected = true;
            }
        }

        /// <summary>Runs the main loop until done() or 5 seconds.</summary>
        private static bool Pump(Func<bool> done)
        {
            // With the 10 ms sleep, this gives roughly 500 passes before giving up.
            DateTime end = DateTime.UtcNow.AddSeconds(5);
            while (DateTime.UtcNow < end)
            {
                EventSystem.Instance().OnTick();
                SocketClient.ShareInstance().Update();
                // Checked after both updates, so a result delivered in this pass returns at once.
                if (done())
                {
                    return true;
                }
                Thread.Sleep(10);
            }
            return false;
        }

        public void Dispose()
        {
            EventSystem.Instance().UnregistEventListener("SEND_SOCKET_EVENT", OnSocketEvent);
            SocketClientFactory.ShutDown();
            if (server != null)
            {
                // Null when a test never called Connect.
                server.Dispose();
            }
        }

        [Fact]
        public void RequestReachesTheServerAndItsReplyIsParsedIntoTheCallback()
        {
            Connect("{\"replies\":{\"" + VALID_ACTIVITY_ROUTE + "\":{\"code\":200,\"types\":[3,5]}}}");

            STCgetValidActivityType stc = null;
            SocketClient.ShareInstance().SendMsg(new CTSgetValidActivityType(), (jo) =>
            {
                stc = new STCgetValidActivityType();
                stc.Parse(jo);
            });

            Assert.True(Pump(() => stc != null), "the reply came");
            Assert.Equal(ErrorCode.OK, stc.code);
            Assert.Equal(new List<int> { 3, 5 }, stc.Types);
            // The server logs each request with its id, route and JSON body; this request has an
            // empty body.
            Assert.Contains("request 1 " + VALID_ACTIVITY_ROUTE + " {}", server.Lines);
        }

        [Fact]
        public void PushReachesItsRegisteredHandler()
        {
            // Sending a notify on reviseAppPushID makes the server push the onTestPush message
            // listed here.
            Connect("{\"replies\":{},\"pushes\":{\"backend.homeHandler.reviseAppPushID\":"
                + "[{\"route\":\"onTestPush\",\"body\":{\"code\":200,\"playerName\":\"Alice\"}}]}}");

            STCupdatePlayerName pushed = null;
            // Registered before the notify goes out, so the push cannot arrive with no handler.
            SocketClient.ShareInstance().RegisterBroadcastEvent("onTestPush", (jo) =>
            {
                pushed = new STCupdatePlayerName();
                pushed.Parse(jo);
            });
            CTSreviseAppPushID notify = new CTSreviseAppPushID();
            notify.AppID = "device-1";
            // With no callback, the message goes out as a notify, which the server logs without an
            // id.
            SocketClient.ShareInstance().SendMsg(notify);

            Assert.True(Pump(() => pushed != null), "the push came");
            Assert.Equal("Alice", pushed.PlayerName);
            Assert.Contains("notify backend.homeHandler.reviseAppPushID {\"appID\":\"device-1\"}", server.Lines);
        }

        [Fact]
        public void FailedReplyGoesThroughTheErrorManagerBackToLogin()
        {
            Connect("{\"replies\":{\"" + VALID_ACTIVITY_ROUTE + "\":{\"code\":" + (int)ErrorCode.FAILED + "}}}");

            // the game's own error manager, which LogicMgr.Init creates, listens on "nethint";
            // its answer to FAILED is the game's re-entry event (540), LogicMgr's back-to-login
            bool toLogin = false;
            Void_EventDataBase onReentry = (data) => toLogin = true;
            // Registered before the request so the re-entry event is caught.
            IEventFactory.GetInstance().RegisterEvent(540, onReentry);
            ErrMgrFact.Inst();
            bool called = false;
            try
            {
                new GameActData().GetVaildActivityType(() => called = true);
                Assert.True(Pump(() => toLogin), "the error manager sent the game back to login");
            }
            finally
            {
                // Cleanup sits in finally so the error manager and the handler don't leak into
                // other tests if an assertion fails.
                ErrMgrFact.ShutDown();
                IEventFactory.GetInstance().UnregisterEvent(540, onReentry);
            }
            // A failed reply never reaches the caller's success callback.
            Assert.False(called);
        }
    }
}
