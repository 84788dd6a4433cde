using ZensaRix.Res.Imple;

namespace ZensaRix.Res
{
    /// <summary>
    /// Hands out the one resource updater of the game (ResUpdImp), made on first use.
    /// </summary>
    public class ResUpdFact
    {
        static IResUpdater inst = null;

        public static IResUpdater Inst()
        {
            if (null == inst)
            {
                inst = new ResUpdImp();
            }
            return inst;
        }
    }
}
