/*
 * Event payload classes for UI refresh and battle feedback. Each class passes its EVENT_ID to the
 * EventDataBase constructor. Most IDs are offsets from IEventMain.Custom_ComponentUI or
 * IEventMain.LogicBegin, while two are fixed numbers. Instances only carry data in public fields,
 * and none has logic beyond its constructor.
 */
using ZensaRix.Event;
using ZensaRix.Util;
using Welvavex.Logic.BattleTeam;
using Welvavex.Logic.Role;
using UnityEngine;

namespace Welvavex.Logic.Util
{
    /// <summary>
    /// 刷新所有显示的数值（屏蔽金手指刷数值，提供一个强制刷新的事件）
    /// </summary>
	public class Event_RefreshForce : EventDataBase 
	{
        /// <summary>
        /// The Custom_ComponentUI offsets used in this file are 10 and 20, so a new UI event here
        /// needs a different offset.
        /// </summary>
        public const int EVENT_ID = IEventMain.Custom_ComponentUI + 20;
        public Event_RefreshForce()
            : base(EVENT_ID)
        {
        }
	}

    /// <summary>
    /// 刷新所有的英雄卡牌的名字和背景
    /// </summary>
	public class Event_RefreshNameAndIcon : EventDataBase 
	{
        public const int EVENT_ID = IEventMain.Custom_ComponentUI + 10;
        public Event_RefreshNameAndIcon()
            : base(EVENT_ID)
        {
        }
	}

    public class Event_ShowMarquee : EventDataBase
    {
        /// <summary>
        /// A fixed number rather than a base offset, like the 583 used by Event_UpdateGameNotice.
        /// </summary>
        public const int EVENT_ID = 588;

        public GameObject Root;

        public Event_ShowMarquee()
            : base(EVENT_ID)
        {

        }
    }

	//治疗
	//攻击完成会检查所有被攻击目标的血量变化 .碰撞到目标建筑时
	public class Event_RoleBeHeal : EventDataBase 
	{
		/// <summary>
		/// Offset zero from LogicBegin. This file also takes offsets 1 to 6, 14 to 16, 75 and 93,
		/// so a new logic event needs a free one.
		/// </summary>
		public const int EVENT_ID = IEventMain.LogicBegin;

        public GameObject roleGo;
        // 5种状态
        //texture 有 暴击 miss 格挡 壁垒 弱 复活
        //atlas “+-” 加血 加蓝 大天使 减血
        public EFlyType bloodColor = EFlyType.eSC2;
        /// <summary>
        /// Starts as an empty string rather than null.
        /// </summary>
        public string fly_num_text = string.Empty;
		public Event_RoleBeHeal()
			: base(EVENT_ID)
		{

		}
	}

	//被攻击的角色受到动作发生的效果(冲撞)
	//攻击完成会检查所有被攻击目标的血量变化 .碰撞到目标建筑时
	public class Event_LegionBeHit : EventDataBase 
	{
		public const int EVENT_ID = IEventMain.LogicBegin + 14; 

		public bool isRestrain;
		public GameObject flagGo;
		public bool fly_num;
        public string fly_num_text = string.Empty;
		public EFlyType bloodColor;
        /// <summary>
        /// Defaults to eNormal until a sender sets another result.
        /// </summary>
        public Logic.Role.CoDef.EAttackResult atkRst = Logic.Role.CoDef.EAttackResult.eNormal;     //攻击结果的状态（暴击,miss,等等）
        public readonly EShowNumType showNumType;
		
		public Event_LegionBeHit()
			: base(EVENT_ID)
		{

		}
	}

	//卡牌战斗结束
	public class Event_CardFightEnd : EventDataBase 
	{
		public const int EVENT_ID = IEventMain.LogicBegin + 93; 

        public Welvavex.Logic.CoDef.EPlayerSide winSide;
        public ZensaRix.Db.skill_passive_info.skill_passive_info_data proPro;
		public Event_CardFightEnd()
			: base(EVENT_ID)
		{

		}
	}

	//被攻击的角色受到攻击的动作表现
	//攻击完成会检查所有被攻击目标的血量变化 .碰撞到目标建筑时
	public class Event_RoleBeHit : EventDataBase 
	{
		public const int EVENT_ID = IEventMain.LogicBegin + 1; 

		public GameObject roleGo;
		public GameObject flagGo;
		public EFlyType bloodColor;
		public bool fly_num;
		public string fly_num_text = string.Empty;
		//重复表现动作 作为一个计时器Id
		public int  beHitTimerId = -1;
		public int  interTime = 500;   //受击事件 在执行间隔
		public Event_RoleBeHit()
			: base(EVENT_ID)
		{

		}
	}

	//角色使用技能
	public class Event_SkillDamage :EventDataBase
	{
		public const int EVENT_ID = IEventMain.LogicBegin + 15;  
		public GameObject flagGo;
		public EFlyType bloodColor;
		public string fly_num_text = string.Empty;
		public Event_SkillDamage():base(EVENT_ID)
		{
		}
	}

	public class Event_BuildingDown :EventDataBase
	{
		public const int EVENT_ID =IEventMain.LogicBegin+16;
		public Vector3 buildingPos;
		public int timeOfOverEffect;
		public Void_Void TimerCb;
		public Event_BuildingDown():base(EVENT_ID)
		{
		}
	}

    /// <summary>
    /// 在 RoleBeHit 之前 
    /// </summary>
	public class Event_Combo : EventDataBase
	{
        public const int EVENT_ID = IEventMain.LogicBegin + 2; 
        public int comboNum;
        public Event_Combo()
            : base(EVENT_ID)
        {
        }
	}

	/// <summary>
	/// 直接调动攻击
	/// </summary>
	public class Event_LegionAttackStart : EventDataBase
	{
		public const int EVENT_ID = IEventMain.LogicBegin + 4; 
		                          
	    /// <summary>
	    /// The attacking pair is passed as Legion objects, while the move event below passes
	    /// GameObjects.
	    /// </summary>
	    public Legion ourLe;
		public Legion enemyLe;

		public Event_LegionAttackStart()
			: base(EVENT_ID)
		{
		}
	}

	/// <summary>
	/// 直接调动攻击
	/// </summary>
	public class Event_LegionMoveStart : EventDataBase
	{
		public const int EVENT_ID = IEventMain.LogicBegin + 3; 
		                          
		public GameObject iconGoA;
		public GameObject iconGoB;
        public string sound_effect_name = string.Empty;
		
		public Event_LegionMoveStart()
			: base(EVENT_ID)
		{
		}
	}

	public class Event_LegionAttacked : EventDataBase 
	{
	    public const int EVENT_ID = IEventMain.LogicBegin + 5; 
		                          
	    public GameObject iconGo;
		/// <summary>
		/// Starts at the world origin until the sender sets it.
		/// </summary>
		public Vector3 pos = Vector3.zero;
	    
	    public Event_LegionAttacked()
	        : base(EVENT_ID)
	    {
	    }
	}

	public class Event_UpdateGameNotice : ZensaRix.Event.EventDataBase
	{
		public const int EVENT_ID = 583;

		public Event_UpdateGameNotice()
			: base(EVENT_ID)
		{
		}
	}

	/// <summary>
	/// 是否可以被选中
	/// </summary>
	public class CanSelectedLegion : ZensaRix.Event.EventDataBase
	{
		
		public const int EVENT_ID = IEventMain.LogicBegin+75;

		public int card_id;
		public Logic.Role.CoDef.ESuit suit;

		public int leNum;
		/// <summary>
		/// Defaults to ePlayerCount instead of naming a player side.
		/// </summary>
		public Logic.CoDef.EPlayerSide playerSide = Logic.CoDef.EPlayerSide.ePlayerCount;

		/// <summary>
		/// Starts true, so selection stays allowed unless something sets it to false.
		/// </summary>
		public bool canSelected = true;
		
		public CanSelectedLegion()
			: base(EVENT_ID)
		{
			
		}
	}

	/// <summary>
	/// 能量罩被摧毁
	/// </summary>
	public class Event_BasecampBroken : ZensaRix.Event.EventDataBase
	{
		
		public const int EVENT_ID = IEventMain.LogicBegin + 6;
		
		public GameObject basecampGo;
		
		public float showResultDelay;
		
		public Logic.CoDef.EPlayerSide playerSide;
		
		public Event_BasecampBroken()
			: base(EVENT_ID)
		{
			
		}
	}
}
