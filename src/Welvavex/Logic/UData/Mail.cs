/*
 * Grid cell user data for one mail, with its index and a got flag.
 */
using ZensaRix.NetWork;

namespace Welvavex.Logic.UData
{
	public class Mail : GridContentUserData
	{
		public int    index;
		public playerMail mail;
		public bool got;
	}
	
	
}
