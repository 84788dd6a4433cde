namespace ZensaRix.UI
{
    /// <summary>
    /// Hands out the one frame manager of the game, made on first use.
    /// </summary>
    public class GUIFrameMgrFactory
    {
        static GUIFrameMgr inst = null;

        public static GUIFrameMgr GetInstance()
        {
            if (null == inst)
            {
                inst = new GUIFrameMgrImpl();
            }
            return inst;
        }
    }
}
