/*
 * Extends TeamBase with legion, hero and member ids, a pair of team ids and two positions, each
 * stored as a plain field behind a get/set property. Ids carry -1 while unassigned. The id
 * constructor resets them explicitly, and two lookups resolve the member and hero ids into teams
 * through the battle team manager.
 */
using ZensaRix.Event;
using Welvavex.Logic.CoDef;
using Welvavex.Logic.Skill;
using Welvavex.Logic.UI.Frame;
using Welvavex.Logic.Util;
using UnityEngine;
using ZensaRix.Util;



namespace Welvavex.Logic.BattleTeam {
    public abstract class LegionBase : TeamBase 
    {
        #region private data
        /// <summary>
        /// All three ids start at -1, meaning unassigned.
        /// </summary>
        private int legionId = -1;             //队列ID
        private int heroId = -1;              //英雄ID
        private int memberId = -1;           //列阵成员ID （agentTeam）

        /// <summary>
        /// Holds two team ids; the id constructor sets both to -1.
        /// </summary>
        private int[] teamIds = new int[2];

        private Vector3 legionInLegionPos = Vector3.zero;                                     //进入战斗或者非战斗状态 列队的位置
        private Vector3 memberInLegionPos = Vector3.zero;                                   //团员 头像相对位置 进入战斗或者非战斗状态
     
        #endregion

        #region public function
        /// <summary>
        /// The side-only constructor leaves the three ids at -1, but both TeamIds slots stay at 0,
        /// the default of the freshly allocated array.
        /// </summary>
        public LegionBase(EPlayerSide side) : base(side)
        {
        }

        public LegionBase(int _legionId, EPlayerSide side)
            : base(side)
        {
            LegionId = _legionId;
            HeroId = -1;
            MemberId = -1;
            // These two writes are what make the slots read -1 instead of 0; they fill the array
            // the field initializer created.
            TeamIds[0] = -1;
            TeamIds[1] = -1;
        }

        #region  public inflist
        public int LegionId
        {
            set
            {
                legionId = value;
            }
            get
            {
                return legionId;
            }
        }

        public int HeroId
        {
            set
            {
                heroId = value;
            }
            get
            {
                return heroId;
            }
        }


        public int MemberId
        {
            set
            {
                memberId = value;
            }
            get
            {
                return memberId;
            }
        }

        /// <summary>
        /// The getter returns the stored array itself, so writing TeamIds[i] changes this legion's
        /// ids directly, and the setter keeps the caller's array reference rather than copying it.
        /// </summary>
        public int[] TeamIds
        {
            set
            {
                teamIds = value;
            }
            get
            {
                return teamIds;
            }
        }

        public Vector3 LegionInLegionPos
        {
            set
            {
                legionInLegionPos = value;
            }
            get
            {
                return legionInLegionPos;
            }
        }

        public Vector3 MemberInLegionPos
        {
            set
            {                
                memberInLegionPos = value;
            }
            get
            {
                return memberInLegionPos;
            }
        }
        #endregion


        /// <summary>
        /// Looks up MemberId on player A's side only, whatever side this legion was built with.
        /// </summary>
        public TeamBase GetLegionTeamBase()
        {
            // If MemberId is still -1, the lookup is made with id -1, and the result then rests on
            // GetTeamById.
            return IBattleTeamFactory.GetInstance().GetTeamById(EPlayerSide.ePlayerA, MemberId);
        }

        /// <summary>
        /// Uses HeroId, also always on player A's side.
        /// </summary>
        public TeamBase GetMemberFlag()
        {
            return IBattleTeamFactory.GetInstance().GetTeamById(EPlayerSide.ePlayerA, HeroId);
        }

        ~LegionBase()
        {
        }
        #endregion



    }
}
