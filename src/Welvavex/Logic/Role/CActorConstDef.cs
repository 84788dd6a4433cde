using UnityEngine;
using UnityEngine.UI;
using System;
using ZensaRix.Util;
using ZensaRix.Db;
using Welvavex.Logic.Role.Anim;
using Welvavex.Logic.Role.CoDef;
using Welvavex.Logic.Role;
using Welvavex.Logic.Role.Brain.State.Action;
using Welvavex.Logic.BattleTeam.Imple;
using Welvavex.Logic.BattleTeam;
using Welvavex.Logic.Scene;
using ZensaRix.Time;
using Welvavex.Logic.NewbieGuide;
using Welvavex.Logic.Role.Brain.RoleSkill;
using Welvavex.Logic.UData;
using Welvavex.Logic.NetWork.Common;

namespace Welvavex.Logic.Role
{
    /// <summary>
    /// Callback delegates used by role code.
    /// </summary>
    public delegate void OnAnimHitCb();
    public delegate void OnDead();
    public delegate void ChangeStateCb(string cmd, Welvavex.Logic.Role.Brain.BrainCmdParameter param);
    public delegate void OnIAmKillerCb();
    // 功能:加buff或deBuff
    public enum EBuffAddType
    {
        /// <summary>
        /// ePlus adds the value to a property; eMulti multiplies the property by it.
        /// </summary>
        ePlus = 0,                              // 加数值
        eMulti = 1,                             // 乘数值
    }

    /// <summary>
    /// The numbers are explicit and have gaps (17 to 22 unused, 99 for eCommonHit), so they should
    /// not be treated as a dense range.
    /// </summary>
    public enum EAffectType
    {
        eNone = 0,				                // 无
        eAttack = 1,			                // 攻击
        eHeal = 2,				                // 治疗
        ePropertyUp = 3,		                // 增加角色属性值
        ePropertyDown = 4,		                // 减少角色属性值
        eIgnoreProperty = 5,	                // 无视角色属性值
        eMinusEnergy = 6,		                // 减少角色能量值，减少角色能量值
        ePlusEnergy = 7,		                // 增加角色能量值，增加角色能量值
        eShield = 8,			                // 护盾，按生命值比例给角色当前生命值增加护盾
        eBloodShield = 9,		                // 血盾，以攻击者 的伤害数值给角色当前生命值增加护盾
        eReAttackShield = 10,	                // 反击盾，受到物理类型的伤害，对方也受到同等的伤害
        eReAttackDamage = 11,	                // 反伤，证明具有类型 的反伤，Args[0]为类型
        eSleep = 12,			                // 击晕，此影响我们约定，参数0为时间，将Target置于晕眩状态
        eRemove = 13,			                // 移除，移除指定类型 的影响效果
        eClear = 14,			                // 净化，对持续治疗时间类型的影响进行净化操作
        eReborn = 15,			                // 复活，给死亡目标 加生命值，距离值
        eRedicule = 16,                         // 嘲讽        
        /// <summary>
        /// Given its own value so it can be told apart from eShield by duration handling, even
        /// though its effect is similar.
        /// </summary>
        eForeverBuff = 23,                      // 类似于eShield，但是为了区分持续时间自己自己独立枚举
        eCommonHit = 99,						// 一般Buff持续伤害
    }
}

namespace Welvavex.Logic.Role.CoDef
{
    // 角色动作
    public enum ERoleAction
	{
		/// <summary>
		/// Action codes start at 0 in declaration order; inserting an entry shifts every later
		/// value.
		/// </summary>
		eEnter = 0,			/// 进入
		eAttack,			/// 攻击
		eAttackWithSkill,	/// 用技能攻击
		eHeal,				/// 治疗
		eIdle,				/// 什么也不做
		eDefense, 			/// 防御
		eSearchTarget,		/// 寻找合适的目标
		eMove,				/// 移动
		eTeamMove,			/// 大部队移动
		eTraceMove,			/// 跟踪移动
		eAroundTraceMove,	/// 围绕目标移动
		eFlagFixedPosSelf,	/// 队长固定位置
		eUnite,				/// 移动  
		eDead,				/// 死亡 
		eStop,				/// 停止，跳过，没有任何效果
		eVictory,			/// 胜利后跳舞
		eCheckTargetIsOk,	/// 判断目标是否存在，如果存在，往下顺，如果不存在，跳下一句
		eVolunteerDefense,	/// 自愿防守
		eFlagDefense,		/// 分队队长驻守
		eCheckTargetTeamDown, /// 检测目标是否死亡
		eExpandFormation,	/// 展开队形，实施队长队形
		eJumpLabel,			/// Action 标签跳转
		eFlagMove,			/// 队长的移动
		eFlagMoveAndSearch,		/// 队长的移动，顺便寻找目标
		eFlagAttack,		/// 队长的攻击
		eWaitTeamUnite,		/// 队长的等待
		eWaitRandomTime,    /// 士兵等待随机时长
		eFixedPos,			/// 固定到指定点
        eFlagSearchAssist,      // 寻找要辅助的目标
        eFlagAssistMove,        // 保持阵型的移动
        eFlagMoveOnlyPos,       // 队长的移动，指定Position
        eFlagMoveTurnAround,       // 队长的移动，指定Position
        eFlagMove2Barrage,      // 队长的移动，移动到支援点准备放大招
        eFlagAttackBarrage,      // 队长的移动，放大招

        eAttackBarrageBegin,        //攻击弹幕
        eAttackBarrageFire,         //投射弹幕 
        eFlagSearchAssistTarget,    // 辅助队长做索敌
        eBuildingSearch,            // 雪崩塔寻敌
        eLegionMove,            // 士兵作为整体移动
        eCheckTargetLegionDown, /// 检测目标Legion是否死亡
        eFlagLookForward, /// 向前看

        /// <summary>
        /// eNone is the last member, not zero; the zero value is eEnter.
        /// </summary>
        eNone,
	}

    /// <summary>
    /// 攻击基类类型
    /// </summary>
    public enum EAttackBaseType
    {
        /// <summary>
        /// Starts at 1; a zeroed field is not one of the defined types.
        /// </summary>
        ePhy = 1,   //物理攻击
        eMag = 2,   //魔法攻击
        eTower = 3, //箭塔攻击
    }


    /// <summary>
    /// 攻击类型结算结果
    /// </summary>
    public enum EAttackResult
	{
		/// <summary>
		/// Zero means no result has been decided yet.
		/// </summary>
		eNone = 0,		/// 无
		eNormal,		/// 一般攻击
		eMiss,			/// 未击中
		eCrit,			/// 暴击
	}

	/// <summary>
	/// 攻击类型
	/// </summary>
	public enum EAttackType
	{
		eNormal = 0,		/// 一般攻击
		eHeal,				/// 治疗
		eCrit,				/// 暴击
		eUserSkill,			/// 使用技能
		eSurpriseAttack,	/// 偷袭
	}

	/// <summary>
	/// 显著角色属性
	/// </summary>
	public enum EActorAffectState
	{
		/// <summary>
		/// Some of these members are timestamps and not states (eLastPhAtk, eLastMgAtk).
		/// </summary>
		eNone = 0,				/// 没有显著属性
		eNormalAttack,			/// 普通攻击
		eEnergyAttack,			/// 充能攻击
		eBeAttacked,			/// 受到普通攻击
		eExposedAttack,			/// 弱点攻击
		eBeExposedAttack,		/// 受到弱点攻击
		eDodge,					/// 闪避
		eBeDodge,				/// 受到闪避影响
		eSpeedDown,				/// 减速
		eLastPhAtk,				/// 最近一次物理攻击时间
		eLastMgAtk,				/// 最近一次魔法攻击时间
		eSleep,					/// 晕眩
		eBeCure,				/// 受到治疗
	}

	/// <summary>
	/// 角色类型
	/// </summary>
	public enum ERoleType
	{
		eSoldier = 0, 	/// 士兵
		eHero,			/// 英雄
		eTower,			/// 塔
	}

	/// <summary>
	/// 定义我们兵的职业
	/// </summary>
	public enum ESoldierCarceer
	{
		/// <summary>
		/// Values are explicit, from eWarrior = 1 up to ePastor = 5, and are listed in descending
		/// order; eNone = 0 is invalid.
		/// </summary>
		ePastor = 5,	/// 牧师
		eMaster = 4,	/// 法师
		eArchor = 3,	/// 弓手
		eShiled = 2,	/// 盾兵
		eWarrior = 1,	/// 战士
		eNone = 0,		/// 无效值
	}

	/// <summary>
	/// 定义成员与父类有相应关系的成员
	/// </summary>
	/// <remarks>
	/// 对成员进行具体细化分类
	/// 增加新系统的代码应该测试是否会与该包含模块存在冲突
	/// </remarks>
	public static class RoleCommonDef
	{
		/// <summary>
		/// Shared role constants.
		/// </summary>
		public const int ROLE_MAX_STAR = 5;

		/// <summary>
		/// 固定攻击力附加值
		/// 对某 角色实施该固定值加成，那么 该角色的攻击力为0
		/// </summary>
		public const int ZERO_ATK = 32768;

		/// <summary>
		/// 免疫防御
		/// 角色实施 免疫攻击表示该角色 实际防御为 该值
		/// </summary>
		public const int IMMUNIZE_DEFENSE = 999990;

        /// <summary>
        /// 受到攻击的trigger名称
        /// </summary>
        public const string TRIGGER_HITPOINT = "HitPoint";

        /// <summary>
        /// 角色状态个数
        /// </summary>
        public const int MAX_STATE_COUNT = 32;

	}

	/// <summary>
	/// 统一品阶
	/// </summary>
	public enum EQuality
	{
        //不要暴露给 TLV 表因为有很多无效值范围
        eWhite = 1, /// 快乐神英（白，1星）
        eGreen,     /// 迷迭公爵（绿2星）
        eBlue,      /// 弧光天尊（蓝，3星）
        ePurple,    /// 修罗魔君（紫，4星）
        eOrange,    /// 霸绝妖皇（橙，5星）
		/// <summary>
		/// eMax equals 6, one past the top quality and one above ROLE_MAX_STAR.
		/// </summary>
		eMax,		/// 最大颜色
	}

	/// <summary>
	/// 定义 角色的死亡后的状态
	/// </summary>
	/// <remarks>
	/// 表示角色死亡后的状态，例如，
	/// 镜像自爆，镜像死亡中不能跳舞
	/// 胜利后士兵不能跳舞
	/// </remarks>
	public enum EDeathState
	{
		/// <summary>
		/// Zero means alive.
		/// </summary>
		eFine = 0,	/// 健康的，没有死亡
		eDance,		/// 死亡但是可跳舞
		eDead,		/// 死亡不可以跳舞
	}

	/// <summary>
	/// 定义Firestorm塔攻击类型
	/// </summary>
	public enum EBuildingFunction
	{
        eNone = 0,
        eAttack,   /// 攻击
        eCure,     /// 治疗       
        eAll,      /// 多模式
	}

    /// <summary>
    /// 定义八方向的卡牌图案花色
    /// </summary>
    public enum ESuit
    {
        /// <summary>
        /// Zero means no suit; eMax is one past the last real suit.
        /// </summary>
        eNone = 0,      //无花色
        eDiamond,       //方块-DieMon
        eClub,          //梅花-Club
        eHeart,         //红心-Heart
        eSpade,         //黑桃-Spade
        eMax
    }

    /// <summary>
    /// 定义和目标相对应的阵营
    /// </summary>
    public enum ETargetAndTeam
    {
        /// <summary>
        /// Zero covers both sides.
        /// </summary>
        eNone = 0,   //没有阵营，可表示自己和敌人双方
        eIn,          //进入本方阵营，或是我方所有阵营
        eThrough      //通过对方阵营      
    }

    /// <summary>
    /// 定义英雄和士兵召唤技能的类型
    /// </summary>
    public enum ETeamType
    {
        eNone = 0,
        eSoldier,        // 士兵类型
        eHero,           // 英雄类型
        eBuilding,       // 建筑类型
        eMax,
        eMonster,        // 怪物类型 (no form row has it)
        eTowerDef,       // 塔防类型 (no form row has it)
        eRole = eSoldier, // 阵型表中的角色行(英雄和部队), 与士兵同值
    }

    /// <summary>
    /// 角色属性类型
    /// </summary>
    public enum EAttrProType
    {
        /// <summary>
        /// Zero means no attribute. Entries are in implicit order, so append new ones before the
        /// end only with care.
        /// </summary>
        eNone = 0,
        eStrength,              // 力量
        eIntelligence,          // 智力
        eAgility,               // 敏捷
        eStamina,               // 耐力
        eAttack,                // 攻击
        eHealth,                // 生命
        eDefense,               // 防御
        eMoveSpeed,             // 移动速度
        eAttackSpeed,           // 攻击速度
        eAttackScope,           // 攻击范围
        eDamage_Radius,         // 伤害半径
        eSearch_Scope,          // 索敌范围
        eMagic,                 // 魔法
        eDodge,                 // 闪避
        eCrit,                  // 暴击
        ePh_Atk,                // 物理攻击
        ePh_Def,                // 物理防御
        eMg_Atk,                // 魔法攻击
        eMg_Def,                // 魔法防御
        eScale_factor_battle,   // 战斗缩放系数
    }

    /// <summary>
    /// 角色大脑类型
    /// </summary>
    public enum EBrainType
    {
        /// <summary>
        /// eMax bounds the brain types for arrays and range checks.
        /// </summary>
        eNone = 0,
        eWarrior,
        eKnight,
        eArcher,
        eSniper,
        eMaster,
        eDoctor,
        eShield,
        eHeroWarrior,
        eHeroArchor,
        eHeroMaster,
        eMax,
        eBomb,          // 魔法塔 (after eMax, which sizes the per-brain reports)
    }

    /// <summary>
    /// 角色过滤类型
    /// </summary>
    public enum ERoleFilter
    {
        /// <summary>
        /// Zero applies no filtering.
        /// </summary>
        eAll = 0,
        eHero,
        eBoss,
        eTower,
    }
}
