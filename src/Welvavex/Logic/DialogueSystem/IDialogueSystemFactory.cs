/*
 * Returns DialogueSystemMgr's shared instance, typed as IDialogueSystem.
 */
namespace Welvavex.Logic.DialogueSystem
{
    public class IDialogueSystemFactory
    {
        public static IDialogueSystem GetInstance()
        {
            return DialogueSystemMgr.GetInstance();
        }
    }
}
