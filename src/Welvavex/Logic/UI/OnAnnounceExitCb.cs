/*
 * Callback run when an announcement exits, given how it ended.
 */
namespace Welvavex.Logic.UI
{
	public delegate void OnAnnounceExitCb( EAnnounceEndType eType );
}
