namespace Welvavex.GameLib
{
    /// <summary>
    /// Hands out the one version checker of the game (VersChkr), made on first use; ShutDown drops
    /// it so the next Inst starts fresh.
    /// </summary>
    public class VersChkrFact
    {
        static IVerChkr inst = null;

        public static IVerChkr Inst()
        {
            if (null == inst)
            {
                inst = new VersChkr();
            }
            return inst;
        }

        public static void ShutDown()
        {
            if (null != inst)
            {
                inst.ShutDown();
                inst = null;
            }
        }
    }
}
