using Welvavex.Logic.Story;
using Welvavex.Logic.UI.Frame;

namespace Welvavex.Logic.DialogueSystem
{
    /// <summary>
    /// The assistant's dialogues: BeginDialogue opens the lines of story session session_id in the
    /// assistant popup; CheckDialogue runs the check-dialogue-step handler, if one is set.
    /// </summary>
    public class DialogueSystemMgr : IDialogueSystem
    {
        private static DialogueSystemMgr instance;

        public static DialogueSystemMgr GetInstance()
        {
            if (null == instance)
            {
                instance = new DialogueSystemMgr();
            }
            return instance;
        }

        public void BeginDialogue(int session_id)
        {
            UICommonUtil.ShowAssistant(session_id);
        }

        public void CheckDialogue()
        {
            DialogueSystemEventMgr.DialogueSystemEvent cb = DialogueSystemEventMgr.funcs[(int)DialogueSystemEventID.eCheckDialogueStep];
            if (null != cb)
            {
                cb();
            }
        }
    }
}
