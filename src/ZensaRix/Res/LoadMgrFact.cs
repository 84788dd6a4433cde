/*
 * Lazily creates the single shared preload manager and returns it.
 */
using ZensaRix.Res.Imple;

namespace ZensaRix.Res {

    public class LoadMgrFact {

      
        
        /// <summary>
        /// Every caller gets this same instance.
        /// </summary>
        static IPreloadMgr inst = null;
        
        public static IPreloadMgr Inst() {
            if (inst == null) {
                inst = new PreloadingMgr();
            }
            
            return inst;
        }
    }
}
