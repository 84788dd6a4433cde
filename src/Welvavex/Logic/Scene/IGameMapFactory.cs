using Welvavex.Logic.Scene.Impl;

namespace Welvavex.Logic.Scene
{
    /// <summary>
    /// Static access point for the game map manager. ShutDown drops the instance, so the next
    /// GetInstance after a logout starts from a fresh GameMapMgr.
    /// </summary>
    public class IGameMapFactory
    {
        private static IGameMap inst = null;

        public static IGameMap GetInstance()
        {
            if (null == inst)
            {
                inst = new GameMapMgr();
            }
            return inst;
        }

        public static void ShutDown()
        {
            inst = null;
        }
    }
}
