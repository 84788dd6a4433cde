/*
 * Sends the game's login-time requests through one shared SocketClient, reached through a lazily
 * made instance. Each request method fills a CTS message and hands it to SendMsg with a reply
 * handler, which parses the reply into the matching STC type. Login, CheckVer and Entry pass the
 * reply code to their callback, if one is given, whether or not it is OK. Only OK replies update
 * shared data: Login adds the server list to ServerData, and Entry hands the reply to
 * LoginHandler. Entry reads ServerData's current server id at call time, so that id has to be set
 * before Entry.
 */
using System;
using ZensaRix.Event;
using ZensaRix.NetWork;
using ZensaRix.Util;
using Welvavex.GameLib;
using Welvavex.Logic.UData;
using Welvavex.Logic.UI;
using Welvavex.Logic.UI.Frame;
using Welvavex.Logic.Util;
using Welvavex.Logic.NetWork.Common;
using SimpleJson;

namespace Welvavex.Logic.NetWork
{
    /// <summary>
    /// The game's requests to the game server that are not tied to one screen, over
    /// SocketClient. Login, CheckVer and Entry report the reply's code to their callback.
    /// </summary>
    public class GameNetBaseImp : IGameNet
    {
        private static GameNetBaseImp instance = null;

        private ENetRemindMode remindMode = ENetRemindMode.eNormal;

        public static GameNetBaseImp GetInstance()
        {
            if (instance == null)
            {
                instance = new GameNetBaseImp();
            }
            return instance;
        }

        public void Connect()
        {
            SocketClient.ShareInstance().ConnectServer();
        }

        public void DisConnect()
        {
            SocketClient.ShareInstance().DisconnectServer();
        }

        public void Login(Action<ErrorCode> cb)
        {
            CTSlogin cts = new CTSlogin();
            cts.Platform = Device.getPublishPlatform();
            cts.Os = Device.OS;
            cts.Device = Device.device;
            // Token and user id are read from LocalUserData at call time, so they must be filled
            // before Login.
            cts.Token = LocalUserData.GetInstance().token;
            cts.Userid = LocalUserData.GetInstance().userid;
            SendMsg(cts, (jo) =>
            {
                STClogin stc = new STClogin();
                stc.Parse(jo);
                // Servers are added only on OK; a failed login leaves ServerData unchanged.
                if (stc.code == ErrorCode.OK)
                {
                    ServerData.GetInstance().AddServerInfo(stc.Servers);
                }
                // The callback is optional; with a null callback the code is simply dropped.
                if (cb != null)
                {
                    cb(stc.code);
                }
            });
        }

        public void CheckVer(Action<ErrorCode> cb)
        {
            CTScheckVer cts = new CTScheckVer();
            cts.Os = Device.OS;
            cts.Platform = Device.getPublishPlatform();
            // Sent as 1 on a first install and as 0 otherwise.
            cts.FirstInstallation = VersChkrFact.Inst().IsFirstInstall() ? 1 : 0;
            SendMsg(cts, (jo) =>
            {
                STCcheckVer stc = new STCcheckVer();
                stc.Parse(jo);
                if (cb != null)
                {
                    cb(stc.code);
                }
            });
        }

        public void Entry(Action<ErrorCode> cb)
        {
            CTSentry cts = new CTSentry();
            // Whatever server id is current when Entry is called is the one sent.
            cts.Serverid = ServerData.GetInstance().currentServerId;
            SendMsg(cts, (jo) =>
            {
                STCentry stc = new STCentry();
                stc.Parse(jo);
                // Only an OK reply reaches LoginHandler; on any other code the callback still
                // receives that code.
                if (stc.code == ErrorCode.OK)
                {
                    LoginHandler.UpdateEntryData(stc);
                }
                if (cb != null)
                {
                    cb(stc.code);
                }
            });
        }

        /// <summary>
        /// Asks for the game's notices (sysNotice). The reply's notices (none unless it is OK) go
        /// to GameNoticeData, then EID_GAMENOTICE_ENTRY_INIT is sent. False when not connected:
        /// nothing is sent.
        /// </summary>
        public bool FreshListOutOfEntry()
        {
            if (!IsPomeloConnected())
            {
                return false;
            }
            SendMsg(new CTSsysNotice(), (jo) =>
            {
                STCsysNotice stc = new STCsysNotice();
                stc.Parse(jo);
                // The notices are stored before the event goes out, so a listener reads the new
                // data. Both happen after every reply, OK or not.
                GameNoticeData.GetInstance().SetNotices(stc.Notices);
                IEventFactory.GetInstance().SendEvent(new EventDataBase(EventID.EID_GAMENOTICE_ENTRY_INIT));
            });
            return true;
        }

        public bool IsPomeloConnected()
        {
            return SocketClient.ShareInstance().IsPomeloConnect();
        }

        public void SetToReLogin()
        {
            SocketClientEventHelper.GetInstance().SetToLogin();
        }

        /// <summary>
        /// Every request here goes through this one call, so a change to how messages are sent
        /// applies to all of them.
        /// </summary>
        public void SendMsg(CTSObject cts, Action<JsonObject> cb)
        {
            SocketClient.ShareInstance().SendMsg(cts, cb);
        }

        public void ChangeRemindMode(ENetRemindMode mode)
        {
            remindMode = mode;
        }
    }
}
