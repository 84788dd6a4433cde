namespace Welvavex.Logic.Scene
{
    /// <summary>
    /// 地图类型
    /// </summary>
    public enum EMapType
    {
        /// <summary>
        /// Zero means no map; eMax bounds the map types.
        /// </summary>
        eNone = 0,
        eHomeMap,       // 主城地图
        ePveMap,        // PVE 关卡地图
        ePvpMap,        // PVP 地图
        eMax,
    }
}
