using UnityEngine;
using SimpleJson;

namespace Welvavex.Logic.NetWork
{
    /// <summary>
    /// 广播优先级 
    /// </summary>
    public enum BroadCastPriority
    {
        /// <summary>
        /// A lower number means a higher priority, so Hight = 1 outranks Lower = 3.
        /// </summary>
        Hight = 1,  //!< 高优先级，立即播，并打断之前的低优先级广播，限制多个同时播 
        Middle = 2,  //!< 中优先级， 打断相同优先级的广播，限制播放数量 
        Lower = 3   //!< 低优先级 ， 限制播放数量
    }

    /// <summary>
    /// eMultiLangID is 0 and therefore the default type.
    /// </summary>
    public enum EPushMessageType
    {
        eMultiLangID = 0,
        eText = 1,
    }
}
