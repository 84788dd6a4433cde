using UnityEngine;
using ZensaRix.Util;
using Welvavex.Logic.UI;
using ZensaRix.Event;
using Welvavex.Logic.Player;
using ZensaRix.Time;
using SimpleJson;
using ZensaRix.Db;

namespace Welvavex.Logic.NetWork.Common
{
    /// <summary>
    /// socket 发送和接收的状态 , socket需要处理socket数据包丢失的问题。
    /// </summary>
    public enum ESocketEventState
    {
        /// <summary>
        /// Members after eNone take implicit values in declaration order, so inserting or
        /// reordering entries shifts every later value; append new states at the end.
        /// </summary>
        eNone = 0,
        eConnected,
        eTimeOut,
        eSending,
        eSocketDisconnect,                  // socket 断开事件。
        eSocketConnectFailed,               // socket 连接错误
        eNoResponse,							// 没有收到服务器的数据.
        ePingFailed,						// socket 超时 Ping 失败。
        ePingSucceed,
        eSocketWriteWrong,					// socket 写数据失败。
        eSocketResponse,
        eManualReConnect,					// 手动设置重连
        eResponsePing,                     // 响应 PING
        /// <summary>
        /// Set before the first OnSocketOpen call that follows entering the wait state.
        /// </summary>
        eReSendPrepareOK,					// 预先设置此状态是以p为了防止 不返回 SocketNotInit错误的情况 ，此结果状态是 在设置wait状态后的第一次调用 OnSocketOpen 事件
        eManualReSendMsg,                  // 手动
        eSetPlayerReLogin,                 // 自动设置triggerPlayerLogin 
        eCheckVersionFailed,
        eStartHandShake,                   // 开始握手协议 
        /// <summary>
        /// Last member; new states should be added after it so earlier values stay fixed.
        /// </summary>
        eWaitReConnect,                    
    }

}
