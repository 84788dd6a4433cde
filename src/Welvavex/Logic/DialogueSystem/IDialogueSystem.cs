/*
 * Starts a dialogue by session id, and checks dialogues with no arguments.
 */
namespace Welvavex.Logic.DialogueSystem
{
    public interface IDialogueSystem
    {
        void BeginDialogue(int session_id);
        void CheckDialogue();
    }
}
