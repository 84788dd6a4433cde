namespace Welvavex.GameLib.General.GoPool
{
    /// <summary>
    /// Hands out the GameObject pool. CreatePoolMgr (at a battle's preload) replaces the pool
    /// with an empty one; GetPool makes one if there is none yet.
    /// </summary>
    public class GoPoolFactory
    {
        private static IGoPool inst = null;

        public static void CreatePoolMgr()
        {
            if (null != inst)
            {
                inst.ShutDown();
            }
            inst = new GoPoolMgr();
        }

        public static IGoPool GetPool()
        {
            if (null == inst)
            {
                CreatePoolMgr();
            }
            return inst;
        }
    }
}
