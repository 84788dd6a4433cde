using System;

using Welvavex.Logic.CoDef;

namespace Welvavex.Logic.UData
{
    /// <summary>
    /// 战斗记录节点
    /// </summary>
    public class BattleRecordNode
    {
        /// <summary>
        /// 出手阵营
        /// </summary>
        public EPlayerSide side;
        /// <summary>
        /// 战斗信息实例化的数据
        /// </summary>
        public Object data;
        /// <summary>
        /// 创建记录
        /// </summary>
        public BattleRecordNode(EPlayerSide _side, Object _data)
        {
            // The side is stored as given and the payload is kept as a plain object, so readers
            // must cast it back to its concrete type.
            side = _side;
            data = _data;
        }
    }
}
