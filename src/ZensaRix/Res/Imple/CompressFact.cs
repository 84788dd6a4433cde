namespace ZensaRix.Res.Imple
{
    /// <summary>
    /// Hands out the archive unpacker (CompressBridge, which picks the format by extension).
    /// </summary>
    public class CompressFact
    {
        static ICompress inst = null;

        public static ICompress Inst()
        {
            if (null == inst)
            {
                inst = new CompressBridge();
            }
            return inst;
        }
    }
}
