using ZensaRix.Res.Imple;

namespace ZensaRix.Res
{
    /// <summary>
    /// Hands out the one IRes of the game: a ResImpl over the ResMgr singleton, made on first use.
    /// </summary>
    public class IResFact
    {
        static IRes inst = null;

        public static IRes Inst()
        {
            if (null == inst)
            {
                inst = new ResImpl();
            }
            return inst;
        }
    }
}
