namespace ZensaRix.Res
{
    /// <summary>
    /// 资源load结构体
    /// </summary>
    public enum EResPathType //资源来源类型
    {
        eOrig = 0, // 原始远程路径
        eLocal = 1, // 本地路径
    }

    public enum ELoadAsyncChannel //加载渠道
    {
        eChannel1 = 0, //channel 1
        eChannel2,     //channel 2
        /// <summary>
        /// eMax comes after the last channel, so it equals the channel count, 2.
        /// </summary>
        eMax
    }
}
