/*
 * Holds one friend_list row and nothing else.
 */
using static ZensaRix.Db.friend_list;

namespace Welvavex.Logic.UData
{
	public class FriendData
	{
		public friend_list_data friend_data;
	}
}
