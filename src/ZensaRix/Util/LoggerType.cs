
/*
 * Logger kinds; eDevelop is 0, the default, and the other member is 1.
 */
namespace ZensaRix.Util
{
	public enum LoggerType
	{
		eDevelop,
		eHockeyApp,
	}
}
