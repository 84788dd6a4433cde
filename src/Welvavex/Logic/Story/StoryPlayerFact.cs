/*
 * Keeps a single StoryPlayerImpl, made on the first Inst call, and hands it out as IStoryPlayer
 * from then on.
 */
using Welvavex.Logic.Story.Impl;

namespace Welvavex.Logic.Story
{
    public class StoryPlayerFact
    {
        private static IStoryPlayer inst = null;
        public static IStoryPlayer Inst()
        {
            if ( null == inst )
            {
                inst = new StoryPlayerImpl();
            }
            
            return inst;
        }
    }
}
