using System;
using System.Collections.Generic;
using System.Threading;
using SimpleJson;
using ZensaRix.Util;
using ZensaRix.Event;
using Pomelo.DotNetClient;
using Welvavex.Logic.Util;
using Welvavex.Logic.NetWork.Common;
using Welvavex.Logic.UI.Frame;

namespace ZensaRix.NetWork.Impl
{
    public class SocketClientImplWithPomelo : ISocketClient
    {
        public enum EDicOperateType
        {
            eAdd = 0,
            eClear = 1,
            eRemove = 2,
            eInvoke = 3
        }

        private PomeloClient pc;
        private Thread thread;

        private Dictionary<string, Action<JsonObject>> registedCallbacks = new Dictionary<string, Action<JsonObject>>();
        private Dictionary<string, List<JsonObject>> lEvents = new Dictionary<string, List<JsonObject>>();

        private Dictionary<string, Action<JsonObject>> broadCastRegistedCb = new Dictionary<string,Action<JsonObject>>();
        private Dictionary<string, List<JsonObject>> broadCastEvents = new Dictionary<string, List<JsonObject>>();

        private SocketClientEventHelper sEventHelper = null;
        private ConnectState state = ConnectState.eUnConnect;
        private object objForLock = new object();

        public SocketClientImplWithPomelo()
        {
            state = ConnectState.eUnConnect;

            sEventHelper = Welvavex.Logic.NetWork.Common.SocketClientEventHelper.GetInstance();

            EventSystem.Instance().RegistEventListener("SEND_SOCKET_EVENT", SendEDbByEventSys);
        }


        public void Shutdown()
        {
            EventSystem.Instance().UnregistEventListener("SEND_SOCKET_EVENT", SendEDbByEventSys);

            if (sEventHelper != null)
            {
                sEventHelper.Release();
                sEventHelper = null;
            }

            ClearTimeOutMsg();

            DisconnectServer();

            if (pc != null)
            {
                pc.ShutDown();
                pc = null;
            }

        }

        public void ReconnectServerByHand()
        {
            ConnectServer();
        }

        public void ReconnectServer()
        {
            DisconnectServer();

            ConnectServer();
        }

        public void ConnectServer()
        {
            if (thread != null && thread.IsAlive)
            {
                return;
            }

            if (thread != null)
            {
                Logger.LogWarning(" is thread alive:" + thread.IsAlive);
            }

            thread = new Thread(secondThreadConnectServer);
            thread.Start();
        }

        public void DisconnectServer()
        {
            if (pc != null)
            {
                pc.disconnect();
            }

            killThread();
        }


        public void CheckConnect()
        {
            if (pc != null && pc.IsConnect())
            {
                pc.HeartBeat();
            }


            if (pc == null || !pc.IsConnect())
            {
                Logger.LogWarning("---Pomelo disConnect!--- on Check Connect!");
                if(pc != null)
                {
                    pc.Dispose();
                }
                IEventFactory.GetInstance().SendEvent(new Event_SocketDisConnect());
            }
        }

        public bool IsPomeloConnect()
        {
            if (pc == null || !pc.IsConnect()) { return false; }
            return true;
        }

		public static string lastMsg = string.Empty;
		public void RecordLastCTS(CTSObject cts)
		{
			RecordLastCTS(cts.route);
		}
		public void RecordLastCTS(string str)
		{
			lastMsg = str;
		}

        public void SendMsg(CTSObject cts)
        {
            if (cts == null || pc == null)
            {
                return;
            }
			RecordLastCTS(cts);
            pc.notify(cts.route, cts.DeserializeObject());
        }

        public void SendMsg(CTSObject cts, Action<JsonObject> cb)
        {
            if (cts == null || cb == null || pc == null)
            {
                return;
            }
			RecordLastCTS(cts);
            if (registedCallbacks.ContainsKey(cts.route))
            {
                Logger.LogWarning("Repeat SendMsg " + cts.route);
                return;
            }

            Logger.LogWarning("SendMsg = " + cts.route);
            Event_SocketSendMsg eSSM = new Event_SocketSendMsg();
            eSSM.cts = cts;
            eSSM.cb = cb;

            NetChkrFact.Inst().AddCacheMsg(new CachedMsgData(cts, cb));
            Logger.LogWarning("ZZZZZ NetChkrFact.Inst ().AddCacheMsg = " + cts.route);
            IEventFactory.GetInstance().SendEvent(eSSM);

            registedCallbacks.Add(cts.route, cb);

            try
            {
                pc.request(cts.route, cts.DeserializeObject(),
                    (rote, jo) =>
                    {
                        Event_SocketResponseMsg eSRM = new Event_SocketResponseMsg();
                        eSRM.sendRoute = rote;
                        IEventFactory.GetInstance().SendEvent(eSRM);

                        if (registedCallbacks.ContainsKey(rote))
                        {
                            SyncDicOperate(lEvents, null, rote, jo, EDicOperateType.eAdd);
                            Logger.LogMsg("Receive Msg route : " + rote + " jo :" + jo.ToString());
                        }
                    }
                );
            }
            catch (Exception e)
            {
                registedCallbacks.Remove(cts.route);
                MessageBox.Show("Net protocol not match! " + e.Message, EMsgBoxType.eOkBtn, null, null);
            }
        }

        public void Update()
        {
            SyncDicOperate(lEvents, registedCallbacks, string.Empty, null,EDicOperateType.eInvoke);
            SyncDicOperate(broadCastEvents, broadCastRegistedCb, string.Empty, null, EDicOperateType.eInvoke, false);
        }

        public T ParseNetMsg<T>(object obj) where T : STCObject
        {
            JsonObject jo = (JsonObject)obj;
            T tObj = Activator.CreateInstance(typeof(T)) as T;
            tObj.Parse(jo);
            return tObj;
        }

        public void RegisterBroadcastEvent(string aroute, Action<JsonObject> cb)
        {
            if (broadCastRegistedCb.ContainsKey(aroute))
            {
                broadCastRegistedCb.Remove(aroute);
            }
            broadCastRegistedCb.Add(aroute, cb);
            pc.on(aroute, (jo) =>
            {
                Logger.LogMsg("BroadCase Event! route : " + aroute + "  jo : " + jo.ToString());
                if (broadCastRegistedCb.ContainsKey(aroute))
                {
                    SyncDicOperate(broadCastEvents, null, aroute, jo, EDicOperateType.eAdd);
                    Logger.LogMsg("Get BroadCase Event! route : " + aroute + "  jo : " + jo.ToString());
                }
            });
        }

        

        public void SyncDicOperate(Dictionary<string, List<JsonObject>> srcDic, Dictionary<string, Action<JsonObject>> actionDic, string keyStr, JsonObject jsonObj, EDicOperateType eoType, bool removeCb = true)
        {
            if (srcDic == null) 
            {
#if DEBUG
                Logger.LogWarning("SyncDicOpetate parameter error! srcDic is null! ");
#endif
                return; 
            }

            lock (objForLock)
            {
                switch (eoType)
                {
                    case EDicOperateType.eAdd:
                        {
                            if (srcDic.ContainsKey(keyStr))
                            {
                                srcDic[keyStr].Add(jsonObj);
                            }
                            else
                            {
                                srcDic.Add(keyStr, new List<JsonObject> { jsonObj });
                            }

                            break;
                        }
                    case EDicOperateType.eClear:
                        {
                            srcDic.Clear();
                            break;
                        }
                    case EDicOperateType.eRemove:
                        {
                            if (srcDic.ContainsKey(keyStr))
                            {
                                srcDic.Remove(keyStr);
                            }

                            break;
                        }
                    case EDicOperateType.eInvoke:
                        {
                            if (srcDic.Count == 0) { return; }

                            foreach (var item in srcDic)
                            {
                                if (!actionDic.ContainsKey(item.Key) || item.Value == null) { continue; }

                                try 
                                {
                                    Action<JsonObject> action = actionDic[item.Key];

                                    if (removeCb)
                                    {
                                        actionDic.Remove(item.Key);
                                    }
                                    NetChkrFact.Inst().RemoveCachedMsg(item.Key);

                                    foreach (var subItem in item.Value)
                                    {
                                        action(subItem);
                                    }
                                }
                                catch (Exception Ex)
                                {
                                    Logger.LogWarning("Net Cb Exception  "+Ex.ToString()+" route key:"+item.Key);
                                }
                                
                            }

                            srcDic.Clear();

                            break;
                        }

                    default:
                        {
                            Logger.Assert(false, "EDicOperateType :" + eoType.ToString() + " not found! ");
                        }
                        break;
                }
            }
        }

        public ConnectState GetConnectState()
        {
            return state;
        }
        private void killThread()
        {
            if (thread == null)
            {
                return;
            }
            if (thread.IsAlive)
            {
                try
                {
                    thread.Abort();
                }
                catch (PlatformNotSupportedException)
                {
                    // Only Mono can abort a thread; on .NET the old one runs out by itself.
                }
            }
            thread = null;
        }

        private void secondThreadConnectServer()
        {
            Logger.LogMsg(" Init Client! ");

            state = ConnectState.eConnecting;

            if (pc == null)
            {
                pc = new PomeloClient();
            }

            if (pc.IsConnect())
            {
                Logger.Assert(false, " pomelo is Connected! ");
                return;
            }

            bool isSuccess = pc.initClient(GateServerConnector.GetInstance()._gameServerIP, 
                GateServerConnector.GetInstance()._gameServerPort);
			RecordLastCTS("pcConnect succeed:" + isSuccess);
            if (isSuccess)
            {
                
                pc.on("disconnect", onDisconnect);
                Welvavex.Logic.UData.Formula_cs.RegisterUpdateData();

				IEventFactory.GetInstance().SendEvent(new Event_ConnectToServer());
                Logger.LogMsg(" Connect To Server! ");
                IEventFactory.GetInstance().SendEvent(new EventDataBase(EV_UI.Server_Start));

				RecordLastCTS("pcConnect StartHandShake!");
                pc.connect((data) =>
                {
                    SendEDBByEventSys(new Event_SocketConnected());
					RecordLastCTS("pcConnect Connected!!!");
                }

                 );
            }
            else
            {
                state = ConnectState.eConectFailure;
            }

            if (state == ConnectState.eConectFailure)
            {
                IEventFactory.GetInstance().SendEvent(new Event_SocketConnectFailed());
            }
            Logger.LogMsg(" Init Client End! ");
        }

        void onDisconnect(JsonObject result)
        {
            Logger.LogMsg("disconnect------------------------>");
			RecordLastCTS("pcConnect disconnect!!!");
			state = ConnectState.eUnConnect;
            if (pc != null && pc.eDisposeType == EDisposeType.eReceiveNothing)
            {
                // 由于玩家长时间无操作，request之后不在发送任何协议，会触发disconnect
                SendEDBByEventSys(new SetPlayerReLogin());
                return;
            }


            ClearTimeOutMsg();
            IEventFactory.GetInstance().SendEvent(new Event_SocketDisConnect());
        }

        public void ClearTimeOutMsg()
        {
            if (registedCallbacks != null)
            {
                List<string> delkeyList = new List<string>();
                //清除超时消息
                foreach (var item in registedCallbacks)
                {
                    if (lEvents.ContainsKey(item.Key)) { continue; }
                    delkeyList.Add(item.Key);
                }

                if (0 < delkeyList.Count)
                {
                    foreach (string keyKoDel in delkeyList)
                    {
                        registedCallbacks.Remove(keyKoDel);
                    }
                }
            }

            if (broadCastRegistedCb != null)
            {
                List<string> broadCastDelKeyList = new List<string>();
                //清除超时消息
                foreach (var item in broadCastRegistedCb)
                {
                    if (broadCastEvents.ContainsKey(item.Key)) { continue; }
                    broadCastDelKeyList.Add(item.Key);
                }

                if (0 < broadCastDelKeyList.Count)
                {
                    foreach (string keyKoDel in broadCastDelKeyList)
                    {
                        broadCastRegistedCb.Remove(keyKoDel);
                    }
                }
            }
        }

		private void SendEDBByEventSys(EventDataBase eDb)
		{
            EventSystem.Instance().DispatchEvent("SEND_SOCKET_EVENT", eDb);
		}

		private void SendEDbByEventSys(EventBase eb)
		{
			if (eb == null || eb.eventValue == null) { return; }
			EventDataBase eDb = eb.eventValue as EventDataBase;
			IEventFactory.GetInstance().SendEvent(eDb);
		}
    }

}
