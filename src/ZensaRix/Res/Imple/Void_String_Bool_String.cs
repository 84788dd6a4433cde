namespace ZensaRix.Res.Imple
{
    /// <summary>
    /// End of an update run: the step that ended it ("down", "md5" or "unzip"), whether it
    /// succeeded, and the download error code.
    /// </summary>
    public delegate void Void_String_Bool_String(string step, bool succ, string errorCode);
}
