/*
 * Stores one formation slot: a position offset, read through MemPos, and an alive flag that starts
 * true.
 */
using UnityEngine;

namespace Welvavex.Logic.Formation.Mgr
{
	public class MemberData
	{
		public MemberData ()
		{
		}
		public Vector3 memPos;
		public bool isAlive=true;
		public Vector3 MemPos{
			get{return memPos;}
		}

		public override string ToString ()
		{
			return string.Format ("[MemberData: MemPos={0}]", MemPos);
		}
	}
}
