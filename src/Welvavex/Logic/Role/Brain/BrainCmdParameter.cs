/*
 * Carries one brain command's target and attack details: a team, a legion, an actor, a position,
 * an attack type, a damage value and a role type. Every value can be read and written with no
 * checks.
 */
using UnityEngine;
using Welvavex.Logic.BattleTeam;
using Welvavex.Logic.BattleTeam.Imple;
using Welvavex.Logic.Role.CoDef;
namespace Welvavex.Logic.Role.Brain
{
	public class BrainCmdParameter 
	{
		private Team targetParamTeam;
		private Legion targetLegion;
		public ITargetActor targetActor;
		public Vector3 targetPos;
		public EAttackType attackType;
		/// <summary>
		/// Stays at -1 until a caller sets a damage value.
		/// </summary>
		public float targetDamage = -1;
		
		public int roleType;
		
		/// <summary>
		/// 主要使用在被攻击的过程中，比如被单个目标索引，Sequnece的过程中
		/// </summary>
		public Team TargetParamTeam {
			get {
				return targetParamTeam;
			}
			set {
				targetParamTeam = value;
			}
		}
		
		/// <summary>
		/// 主要使用在被攻击的过程中，比如被整个团体索引
		/// </summary>
		public Legion TargetLegion {
			get {
				return targetLegion;
			}
			set {
				targetLegion = value;
			}
		}

		
		public ITargetActor GetTargetActor()
		{
			return targetActor;
		}	
	}
}
