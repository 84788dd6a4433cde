/*
 * Holds one activity quest record for a grid cell's user data.
 */
using UnityEngine;
using Welvavex.Logic.UData;


namespace Welvavex.Logic.UI.Frame
{
	public class ActitRewdData : GridContentUserData
	{
		public ActivityQuestData data;
	}
}
