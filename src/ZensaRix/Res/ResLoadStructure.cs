namespace ZensaRix.Res
{
    /// <summary>
    /// 资源load结构体
    /// </summary>
    public enum EResPathType //资源来源类型
    {
        eOrig = 0, // 原始远程路径
        eLocal = 1, // 本地路径
        CC_EDITOR = 2, // static_client.bytes (the writable local folder)
        CC_PACK = 3, // game_conf.bundle as shipped (the original folder)
        EPT_ASB_UPD_PATH = 4, // downloaded updates (the writable local folder)
    }

    public enum ELoadAsyncChannel //加载渠道
    {
        eChannel1 = 0, //channel 1
        eChannel2,     //channel 2
        /// <summary>
        /// eMax comes after the last channel, so it equals the channel count, 2.
        /// </summary>
        eMax,
        // names callers use for the two channels
        ASAP = eChannel1, ByPriority = eChannel1, eHigh = eChannel1, FromDisk = eChannel1, eFrame = eChannel1,
        LowerPriority = eChannel2, eDelay = eChannel2, eAnyWait = eChannel2, eLightPatch = eChannel2,
    }
}
