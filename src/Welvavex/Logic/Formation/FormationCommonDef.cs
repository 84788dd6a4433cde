/*
 * Holds static formation defaults shared by all callers: a team spacing of 1, and hero and soldier
 * position lists that start empty.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Welvavex.Logic.Formation{
	public class FormationCommonDef
	{
		public FormationCommonDef ()
		{
		}

		/// <summary>
		/// The space.
		/// </summary>
		public static float TeamSpace = 1f; 

	
		public static List<Vector3> defaultLegion_HeroPos = new List<Vector3>();   
	
		public static List<Vector3> defaultLegion_SoldierPos = new List<Vector3>(); 
	}
}
