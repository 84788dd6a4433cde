/*
 * Network contract. Login, version check and entry each report an ErrorCode through a callback,
 * and SendMsg sends a CTSObject and gets a JsonObject back through its callback.
 */
using System;
using ZensaRix.NetWork;
using Welvavex.GameLib;
using SimpleJson;

namespace Welvavex.Logic.NetWork
{
    public interface IGameNet
    {
        void Connect();
        void DisConnect();

        void Login(Action<ErrorCode> cb);

        void CheckVer(Action<ErrorCode> cb);

        void Entry(Action<ErrorCode> cb);

        bool FreshListOutOfEntry();

        bool IsPomeloConnected();

        void SetToReLogin();
        void SendMsg(CTSObject cts, Action<JsonObject> cb);
        void ChangeRemindMode(ENetRemindMode mode);
    }
}
