/*
 * Defines the phases of an actor skill, start, run and end, with eNone placed last.
 */
using Welvavex.Logic.Role.Brain.State.Action;
using Welvavex.Logic.Role.CoDef;
using Welvavex.Logic.Role.Imple;
using UnityEngine;
using Th = System.Threading;

using Welvavex.Logic.BattleTeam.Imple;
using Welvavex.Logic.Role.Anim;
using Welvavex.Logic.BattleTeam;
using Welvavex.Logic.Role.Brain;
using ZensaRix.Db;
using ZensaRix.Util;
using Welvavex.Logic.Skill.Impl;
using Welvavex.Logic.Player;
using Welvavex.Logic.Skill;
using ZensaRix.Time;

namespace Welvavex.Logic.Role.Brain.RoleSkill
{
	
	/// <summary>
	/// Declared without an access modifier, so it is internal to its assembly. eStart is 0, the
	/// default value.
	/// </summary>
	enum EActorSkillState
	{
		/// <summary>
		/// 技能开始
		/// </summary>
		eStart,
		/// <summary>
		/// 技能正在运行
		/// </summary>
		eRun,
		/// <summary>
		/// 技能结束
		/// </summary>
		eEnd,
		/// <summary>
		/// 未知
		/// </summary>
		eNone,
	}
}
