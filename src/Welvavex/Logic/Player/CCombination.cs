/*
 * Defines which card suit a skill aims at, with eAll at 0 meaning every suit, and whether the hero
 * or the guide triggers the skill.
 */
using Welvavex.Logic.Role;
using Welvavex.Logic.Role.Imple;
using Welvavex.Logic.Role.CoDef;
using Welvavex.Logic.Role.Anim;
using ZensaRix.Util;
using ZensaRix.Db;
using Welvavex.Logic.Role.Brain.State.Action;
using Welvavex.Logic.Player;
using UnityEngine;
using Welvavex.Logic.BattleTeam;
using Welvavex.Logic.Skill.Impl;
using Welvavex.Logic.UData;
using Welvavex.Logic.Skill;

namespace Welvavex.Logic.Player
{
	public enum ESkillAimSuit
	{
		eAll = 0,
		/// <summary>
		/// eSpades is 1 here, while ESuit in CoDef has eDiamond at 1 and eSpade at 4, so casting
		/// between the two enums mismatches suits.
		/// </summary>
		eSpades,
		eHeart,
		eClub,
		eDiamond,
	}

	/// <summary>
	/// 释放技能类型
	/// </summary>
	public enum ESkillUsingType{
		/// <summary>
		/// 英雄自己操控
		/// </summary>
		eInstantSkill,
		/// <summary>
		/// 系统引导
		/// </summary>
		eGuideSkill,
	}
}
