/*
 * Dialogue event ids; eDialogueSystemEventMax is 1, the count of events listed before it.
 */
namespace Welvavex.Logic.Story
{
	public enum DialogueSystemEventID
	{
		eCheckDialogueStep = 0,
		eDialogueSystemEventMax,
	}
}
