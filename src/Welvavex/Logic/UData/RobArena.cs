/*
 * Holds a rob target's forms, cards, building and NPC form info.
 */
using ZensaRix.NetWork;
using System.Collections.Generic;

namespace Welvavex.Logic.UData
{	
	public class RobArena
	{
		public List<playerForm>     form;
		public List<playerCard>     card;	
		public playerBuilding       building;
		public List<formInfo>	    npcinfo;	
	}
}
