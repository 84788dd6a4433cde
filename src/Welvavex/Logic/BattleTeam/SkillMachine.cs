/*
 * Queues skill entries for one player side and fires at most one skill per UseSkill call.
 * AddSkillInfo files each entry into a normal or a default staging list. Start rebuilds
 * skillInfoList with normal entries first and default ones after, then empties both staging lists,
 * so entries added after Start wait for the next Start. UseSkill takes the first entry in that
 * order whose EnableUseSkill passes, rechecks the hero and energy, and spends the energy. It then
 * sends Event_AutoUseSkillOk, runs the skill through SkillFactory between two stage notifications,
 * and plays the effect and attack animation.
 */
using System;
using System.Collections.Generic;

using ZensaRix.Util;
using Welvavex.Logic.CoDef;
using Welvavex.Logic.Util;
using UnityEngine;
using Welvavex.Logic.UData;
using Welvavex.Logic.UI.Frame;
using Welvavex.Logic.BattleTeam;
using ZensaRix.Event;
using Welvavex.Logic.Skill;
using Welvavex.Logic.Stage;

namespace Welvavex.Logic.BattleTeam
{
    public class SkillMachine
    {
		public const int INDEX_INIT = 1;

		private bool mCloseSkill;
	
	    /// <summary>
	    /// While true, UseSkill returns without firing anything.
	    /// </summary>
	    public bool closeSkill {
	        get { return mCloseSkill;}
	        set{ mCloseSkill = value;}
		}

        /// <summary>
        /// Starts as ePlayerCount; the constructor always replaces it with the given side.
        /// </summary>
        private EPlayerSide playerSide = EPlayerSide.ePlayerCount;

        private List<SkillInfo> skillInfoList = new List<SkillInfo>();     //skill 合集
        private List<SkillInfo> normalSkillList = new List<SkillInfo>();    //普通skill 合集
        private List<SkillInfo> defaultSkillList = new List<SkillInfo>();   //优先release skill 合集

        #region public functions
        public SkillMachine(EPlayerSide aSide)
        {
            playerSide = aSide;

			mCloseSkill = false;
        }

		private ESkillMachineState mState;

		public ESkillMachineState state
		{
            get { return mState; }
		}

        /// <summary>
        /// Forces the side to ePlayerB, so every later legion-data lookup reads the enemy
        /// dictionaries.
        /// </summary>
        public void InitNewBeiGuide()
        {
			playerSide = EPlayerSide.ePlayerB;
        }

        public void Start()
        {
            if (null != skillInfoList)
            {
                skillInfoList.Clear();
            }
            else
            {
                skillInfoList = new List<SkillInfo>();
            }
            // Normal entries go in first, so they win over default ones when
            // GetFirstEnableSkillInfo scans.
            AddSkillInfo(normalSkillList);

            // Default entries are appended after the normal ones and are tried only when no normal
            // entry qualifies.
            AddSkillInfo(defaultSkillList);


            // Only the staging lists are emptied; their entries stay referenced by skillInfoList.
            normalSkillList.Clear();
            defaultSkillList.Clear();
        }

        public void AddSkillInfo(SkillInfo aSkillInfo)
        {
            // Entries with order 0 or a legion id of 0 or below are dropped with a warning.
            if (aSkillInfo.Pass())
            {
                ZensaRix.Util.Logger.LogWarning(" skillInfo is unenabel used! ");

                return;
            }



            if (aSkillInfo.IsDefaultOrder())
            {
                // SkillInfo does not override Equals here, so Contains compares references; two
                // distinct objects with equal fields are both kept.
                if (defaultSkillList.Contains(aSkillInfo))
                {
                    ZensaRix.Util.Logger.LogWarning("duplicate default SkillInfo!");
                    return;
                }
                defaultSkillList.Add(aSkillInfo);
            }
            else
            {
                if (normalSkillList.Contains(aSkillInfo))
                {
                    ZensaRix.Util.Logger.LogWarning("duplicate normal SkillInfo!");
                    return;
                }
                normalSkillList.Add(aSkillInfo);
            }
        }

		public void UseSkill(bool isForStory=false)
		{
            // The state check is global across all skills, so no second skill starts while any
            // skill is running.
            if (Welvavex.Logic.Skill.SkillBase.state == Welvavex.Logic.Skill.ESkillState.eRunning)
            {
				ZensaRix.Util.Logger.LogWarning("-------------------One Skill is Running! ");
                return;
            }

			// Also returns when Start has not yet filled skillInfoList.
			if (closeSkill || skillInfoList == null || 0>= skillInfoList.Count)
            {
				ZensaRix.Util.Logger.LogWarning("-------------------no SkillInfo Dic! null == skillInfoList?:" + (null == skillInfoList) +" count == 0?"+ ( skillInfoList == null ?"0":skillInfoList.Count.ToString()));

                return;
            }

            //begin to found a skill info need to release
            SkillInfo info = GetFirstEnableSkillInfo();
            // Overload resolution picks the private UseSkill(SkillInfo); a null result (nothing
            // eligible) makes it return false, and the return value is ignored here.
            UseSkill(info);
        }

        #endregion

        #region private function

        /// <summary>
        /// A repeated entry is removed and re-added, so it moves to the end. For example, with
        /// skillInfoList [A, B], adding [A] gives [B, A].
        /// </summary>
        private void AddSkillInfo(List<SkillInfo> infoList)
        {
            if (infoList == null || 0 >= infoList.Count)
            {
                Logger.LogWarning("AddNormalSkillInfo Failed! Because NormalSillList.count = 0");
                return;
            }

            for (int i = 0, imax = infoList.Count; i < imax; i++)
            {
                if (infoList[i] == null)
                {
                    continue;
                }
                if (skillInfoList.Contains(infoList[i]))
                {
                    Logger.LogMsg("SkillInfoDic already contains the key:" + infoList[i].legionId);
                    skillInfoList.Remove(infoList[i]);
                }
                skillInfoList.Add(infoList[i]);
            }
        }

        private SkillInfo GetFirstEnableSkillInfo()
        {
            if (skillInfoList == null || 0 >= skillInfoList.Count)
            {
                return null;
            }
            // Linear scan in list order; the first entry that passes EnableUseSkill wins.
            for (int i = 0, imax = skillInfoList.Count; i < imax; i++)
            {
                if (skillInfoList[i] == null)
                {
                    continue;
                }
                else if (skillInfoList[i].EnableUseSkill())
                {
                    return skillInfoList[i];
                }
            }
            return null;
        }

        private bool UseSkill(SkillInfo aSkillInfo)
        {
            if (aSkillInfo == null)
            {
                return false;
            }
            // A missing role data entry skips everything and falls through to return false.
            RoleData data = aSkillInfo.GetRoleData();
			if (data != null)
            {
                Legion legion     = null;
                legion = aSkillInfo.GetLegion();
                // Beyond EnableUseSkill, this also requires the legion's HeroTeam to exist and be
                // alive.
                if (legion == null || !legion.IsAlive()
                    || legion.HeroTeam == null || !legion.HeroTeam.IsAlive())
                {
                    Logger.LogWarning(" HeroTeam wrong skill info! " + aSkillInfo.legionId);
                    return false;
                }
                int legionId = aSkillInfo.legionId;
                Dictionary<int, BattleLegionData> legionDataDic = playerSide == EPlayerSide.ePlayerA ?
                      BattleData.GetInstance().mLegionDataDic : BattleData.GetInstance().mEnemyLegionDataDic;
                if (legionDataDic == null || !legionDataDic.ContainsKey(legionId)
                    || legionDataDic[legionId].skillData == null)
                {
                    Logger.LogWarning("  not found legiondata info for LegionId:" + legionId);
                    return false;
                }
                float skill_point = legionDataDic[legionId].skillData.skill_point;
                // Rechecks the cost, as a float, through BattleData before any energy is spent.
                bool enough = BattleData.GetInstance().EnergyDotEnough(playerSide, aSkillInfo.legionId, skill_point);
                if (!enough)
                {
                    ZensaRix.Util.Logger.LogWarning(" Wrong!!!! SkillMachine Energy Not Enough!");
                    return false;
                }
                GameObject heroObject = legion.GetHeroActor().GetGameObject();
                if (heroObject != null)
                {
                    int skillId = data.roleHeroInfo.skill_id2;

                    // This second lookup, through GetLegionDataDic, supplies the skillCommonData
                    // that the skill run needs.
                    Dictionary<int, BattleLegionData> dictLegionData = BattleData.GetInstance().GetLegionDataDic(playerSide);
                    if (dictLegionData == null || !dictLegionData.ContainsKey(legionId))
                    {
                        Logger.LogWarning(" BattleLegionData Dic is Null! for playerSide: " + playerSide);
                        return false;
                    }

                    SkillCommonData skillCommonData = dictLegionData[legionId].skillCommonData;
                    if (skillCommonData == null)
                    {
                        Logger.LogWarning("skillCommonData is null! check Create running well!");
                        return false;
                    }
                    // heroLegion is filled lazily from the current stage battle the first time
                    // this entry fires.
                    if (skillCommonData.heroLegion == null)
                    {
                        skillCommonData.heroLegion = StageBattleFactory.GetCurStageBattle().GetLegionById(playerSide, legionId);
                    }

					// The skillCommonData id is what Start_2_0 receives to run the skill.
					int id = skillCommonData.id;
                    bool enough2 = SkillFactory.GetInstance().EnableUse_2_0(skillCommonData);
                    if (enough2)
                    {
                        // Energy is spent only after EnableUse_2_0 passes; on failure the method
                        // returns false with nothing spent.
                        BattleData.GetInstance().UseEnergy(playerSide, legionId);                       
                    }
                    else
                    {
                        Logger.LogMsg(" energy not enough! ");
                        return false;
                    }
                    // The event carries the legion id and the side cast to int, and is sent before
                    // the skill runs.
                    EventDataBase msg = new Event_AutoUseSkillOk(legionId, (int)playerSide);
                    IEventFactory.GetInstance().SendEvent(msg);

					// the stage hears that the machine's skill plays and has run (Start_2_0 runs it)
					OnSkillStateChange(null, ESkillState.eRunning);
					SkillFactory.GetInstance().Start_2_0(id);
					OnSkillStateChange(null, ESkillState.eNone);

                    // The skill effect plays only for ePlayerA.
                    if (playerSide == EPlayerSide.ePlayerA)
                    {
                        UICommonUtil.PlaySkillEffect(legion.GetHeroActor().GetGameObject(), 1000);
                    }

                    if (null != legion.GetHeroActor().GetGameObject())
                    {
                        // Looks for a child named "Root" and restarts its legacy Animation on
                        // "attack01", stopping every other clip.
                        Transform trans = legion.GetHeroActor().GetGameObject().transform.FindChild("Root");
                        if (null != trans)
                        {
                            Animation animation = trans.GetComponent(typeof(Animation)) as Animation;
                            if (null != animation)
                            {
                                animation.Stop();
                                animation.Play("attack01", PlayMode.StopAll);
                            }
                        }
                    }
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// eNone maps to OnSkillEndCb(false) and eRunning to OnPlaySkill(false); other states and
        /// the skill argument are ignored.
        /// </summary>
        private void OnSkillStateChange(SkillBase skill, ESkillState skillState)
        {
            if (skillState == ESkillState.eNone)
            {
                StageBattleFactory.GetCurStageBattle().OnSkillEndCb(false);
            }
            else if (skillState == ESkillState.eRunning)
            {
                StageBattleFactory.GetCurStageBattle().OnPlaySkill(false);
            }

          

        }
        #endregion
    }

}
