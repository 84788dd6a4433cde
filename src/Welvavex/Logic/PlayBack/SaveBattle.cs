namespace Welvavex.Logic.PlayBack
{
    /// <summary>
    /// The battle being recorded or replayed: its actors by number (ActorDictionary), which the
    /// replayed actions (ActionRecord) look up.
    /// </summary>
    public class SaveBattle
    {
        private static SaveBattle inst = null;

        public static SaveBattle GetInstance()
        {
            if (null == inst)
            {
                inst = new SaveBattle();
            }
            return inst;
        }

        private ActorDictionary actorDictionary = new ActorDictionary();

        public ActorDictionary GetActorDictionary()
        {
            return actorDictionary;
        }
    }
}
