namespace Welvavex.Logic.UI.Frame
{
	/// <summary>
	/// config_info ids whose game_state holds the address of a page the frames open. The account
	/// bind page's id is not named elsewhere in the code, so a run's config_info rows must use it.
	/// </summary>
	public enum WebViewOpenFromType
	{
		WebView_AccountBind = 22,
	}
}
