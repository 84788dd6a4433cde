using System;

namespace Welvavex.Logic.Role.Brain.State.Action
{
    /// <summary>
    /// 操作状态
    /// </summary>
    public enum EActionState
    {
        /// <summary>
        /// Zero is eReady, so a newly created action starts as ready.
        /// </summary>
        eReady,				/// 准备态
        eRunning,			/// 运行态
        eDone,				/// 完成态
        eFail,				/// 失败
        eStop,				/// 停止
        eBreak,				/// 打断
    }

    /// <summary>
    /// 定义回调函数定义
    /// </summary>
    public delegate void ActionCompleteDelegate();
}
