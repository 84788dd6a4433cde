/*
 * Creates one StoryMgrImpl on the first Inst call and returns that same instance as IStoryMgr
 * afterwards.
 */
using Welvavex.Logic.Story.Impl;

namespace Welvavex.Logic.Story
{
    public class StoryMgrFact
    {
        private static IStoryMgr inst = null;
        public static IStoryMgr Inst()
        {
            if ( null == inst )
            {
                inst = new StoryMgrImpl();
            }
            
            return inst;
        }
    }
}
