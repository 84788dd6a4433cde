namespace ZensaRix.MLan
{
    /// <summary>
    /// Texts that boot shows before the database is open, so MLangMgr carries them built in.
    /// </summary>
    public enum InterErrStrId
    {
        ANNOUNCE,
        DATA_UPDATE,
        DATA_UPDATE_MD,
        DATA_UPDATE_NET,
        DECOMPRESS_LOADING,
        DOWN_LOADING,
        FIRIST_INSTALL,
        MESSAGE_BOX_OK,
        MESSAGE_BOX_TITLE,
        MULTI_LOGIN,
        NEED_FORCE_UPDATE,
        NET_ANOMALY,
        NET_FATAL_ERR,
        NET_FATAL_ERR_PING,
        NET_KICK,
        NET_SLOW,
        SERVER_MAINTAIN,
    }
}
