using System;
using System.Collections.Generic;
using ZensaRix.Util;
using Welvavex.Logic.UData;

namespace Welvavex.Logic.NewbieGuide
{
    /// <summary>
    /// Runs the newbie guide: StartGuide plays the Guide_* script whose GUIDE_ID is the player's
    /// guide_id. A script ends by sending its id (Step_SyncGuideID), and the server's reply sets
    /// guide_id to the next guide, which starts when the script ends. Also holds the state of the
    /// guide colliders (NewbieCommon.boxColliderDic) that Step_EnableColliders sets and
    /// NewbieGuideMonoHandler reads when a collider is created.
    /// </summary>
    public class NewbieGuideStepMgr
    {
        private static NewbieGuideStepMgr instance;

        public static NewbieGuideStepMgr GetInstance()
        {
            if (null == instance)
            {
                instance = new NewbieGuideStepMgr();
            }
            return instance;
        }

        /// <summary>
        /// Guide ids from 1 up to this one are guides; a guide_id here or above means the guide is
        /// done.
        /// </summary>
        public int FINAL_STEP
        {
            get { return (int)ENewbieGuideTask.eMax; }
        }

        private static readonly Dictionary<int, Func<GuideBase>> creators = new Dictionary<int, Func<GuideBase>>
        {
            { Guide_BeginCartoon.GUIDE_ID, () => new Guide_BeginCartoon() },
            { Guide_BattleShow.GUIDE_ID, () => new Guide_BattleShow() },
            { Guide_GetHero1.GUIDE_ID, () => new Guide_GetHero1() },
            { Guide_NewFeatureQuestFly.GUIDE_ID, () => new Guide_NewFeatureQuestFly() },
            { Guide_ShowTaskFirst.GUIDE_ID, () => new Guide_ShowTaskFirst() },
            { Guide_NewFeatureGoldGachaFly.GUIDE_ID, () => new Guide_NewFeatureGoldGachaFly() },
            { Guide_GoldGacha.GUIDE_ID, () => new Guide_GoldGacha() },
            { Guide_FirstFight.GUIDE_ID, () => new Guide_FirstFight() },
            { Guide_Fight1_3.GUIDE_ID, () => new Guide_Fight1_3() },
            { Guide_NewFeatureEquipmentsFly.GUIDE_ID, () => new Guide_NewFeatureEquipmentsFly() },
            { Guide_HeroWearEquipment.GUIDE_ID, () => new Guide_HeroWearEquipment() },
            { Guide_NewFeatureDiamondGachaFly.GUIDE_ID, () => new Guide_NewFeatureDiamondGachaFly() },
            { Guide_DiamondGacha.GUIDE_ID, () => new Guide_DiamondGacha() },
            { Guide_NewFeatureFormFly.GUIDE_ID, () => new Guide_NewFeatureFormFly() },
            { Guide_HeroForm.GUIDE_ID, () => new Guide_HeroForm() },
            { Guide_Task4CallHero.GUIDE_ID, () => new Guide_Task4CallHero() },
            { Guide_CallHero.GUIDE_ID, () => new Guide_CallHero() },
            { Guide_SecondHeroForm.GUIDE_ID, () => new Guide_SecondHeroForm() },
            { Guide_NewFeatureHeroLevelUpFly.GUIDE_ID, () => new Guide_NewFeatureHeroLevelUpFly() },
            { Guide_HeroLevelup.GUIDE_ID, () => new Guide_HeroLevelup() },
            { Guide_NewFeatureHeroSkillLevelUpFly.GUIDE_ID, () => new Guide_NewFeatureHeroSkillLevelUpFly() },
            { Guide_HeroSkillLevelUp.GUIDE_ID, () => new Guide_HeroSkillLevelUp() },
            { Guide_NewFeatureDailyQuestFly.GUIDE_ID, () => new Guide_NewFeatureDailyQuestFly() },
            { Guide_DailyQuest.GUIDE_ID, () => new Guide_DailyQuest() },
            { Guide_NewFeatureCheckInFly.GUIDE_ID, () => new Guide_NewFeatureCheckInFly() },
            { Guide_CheckIn.GUIDE_ID, () => new Guide_CheckIn() },
            { Guide_NewFeatureActivityFly.GUIDE_ID, () => new Guide_NewFeatureActivityFly() },
            { Guide_Invitation.GUIDE_ID, () => new Guide_Invitation() },
            { Guide_NewFeatureHardLevelFly.GUIDE_ID, () => new Guide_NewFeatureHardLevelFly() },
            { Guide_NewFeatureEvolveFly.GUIDE_ID, () => new Guide_NewFeatureEvolveFly() },
            { Guide_HeroEvolve.GUIDE_ID, () => new Guide_HeroEvolve() },
            { Guide_Reinforcement.GUIDE_ID, () => new Guide_Reinforcement() },
            { Guide_NewFeatureArenaFly.GUIDE_ID, () => new Guide_NewFeatureArenaFly() },
            { Guide_Arena.GUIDE_ID, () => new Guide_Arena() },
        };

        private Dictionary<int, GuideBase> guides = new Dictionary<int, GuideBase>();
        private GuideBase curGuide;

        private EColliderState colliderState = EColliderState.eAllOpen;
        private ENewbieColliderID specColliderId = ENewbieColliderID.eNone;

        /// <summary>
        /// Called once the tables are loaded: no guide runs and every guide collider is open.
        /// </summary>
        public void Init()
        {
            Shutdown();
        }

        public void Shutdown()
        {
            StopGuide();
            guides.Clear();
            colliderState = EColliderState.eAllOpen;
            specColliderId = ENewbieColliderID.eNone;
        }

        /// <summary>
        /// Plays the guide with this id from its first step, in place of the one running.
        /// </summary>
        public void StartGuide(int guideId)
        {
            StopGuide();
            guides.Remove(guideId);
            GuideBase guide = GetGuide(guideId);
            if (null == guide)
            {
                Logger.LogWarning("error! no newbie guide id=" + guideId);
                return;
            }
            curGuide = guide;
            guide.Play();
        }

        public GuideBase GetGuide(int guideId)
        {
            GuideBase guide;
            if (guides.TryGetValue(guideId, out guide))
            {
                return guide;
            }
            Func<GuideBase> create;
            if (!creators.TryGetValue(guideId, out create))
            {
                return null;
            }
            guide = create();
            guide.onGuideFinished = OnGuideFinished;
            guide.onGuideGotoCB = OnGuideGoto;
            guides.Add(guideId, guide);
            return guide;
        }

        public bool GetColliderDefaultState()
        {
            return EColliderState.eAllOpen == colliderState;
        }

        public ENewbieColliderID GetSpecColliderId()
        {
            return specColliderId;
        }

        /// <summary>
        /// Opens or closes every guide collider: all open, all closed, or all closed but specId.
        /// </summary>
        public void SetColliderState(EColliderState state, ENewbieColliderID specId)
        {
            colliderState = state;
            specColliderId = (EColliderState.eAllCloseButSpec == state) ? specId : ENewbieColliderID.eNone;
            foreach (KeyValuePair<ENewbieColliderID, UnityEngine.BoxCollider> kv in NewbieCommon.boxColliderDic)
            {
                if (null != kv.Value)
                {
                    kv.Value.enabled = GetColliderDefaultState() || (ENewbieColliderID.eNone != specColliderId && kv.Key == specColliderId);
                }
            }
        }

        private void StopGuide()
        {
            GuideBase guide = curGuide;
            curGuide = null;
            if (null != guide)
            {
                guide.Stop();
            }
        }

        /// <summary>
        /// The server's reply to the guide's end has set guide_id to the next guide; it starts
        /// here unless the guide is done.
        /// </summary>
        private void OnGuideFinished(int guideId)
        {
            if (null != curGuide && curGuide.guideId == guideId)
            {
                curGuide = null;
            }
            int nextId = LocalUserData.GetInstance().userListData.guide_id;
            if (nextId != guideId && 0 < nextId && nextId < FINAL_STEP)
            {
                StartGuide(nextId);
            }
        }

        /// <summary>
        /// A step jumped into another guide: that guide runs from the given step.
        /// </summary>
        private void OnGuideGoto(int guideIdx, int groupIdx, int stepIdx)
        {
            GuideBase guide = GetGuide(guideIdx);
            if (null == guide)
            {
                Logger.LogWarning("error! no newbie guide id=" + guideIdx);
                return;
            }
            StopGuide();
            curGuide = guide;
            guide.GotoStep(groupIdx, stepIdx);
        }
    }
}
