using UnityEngine;


namespace Welvavex.Logic.NewbieGuide
{
    /// <summary>
    /// 任务掩码。
    /// 定义所有的新手引导的任务标签
    /// </summary>
    public enum ENewbieGuideTask
    {
        /// <summary>
        /// 无
        /// </summary>
        eNone = 0,

        /// <summary>
        /// 开场动画
        /// </summary>
        eBeginCartoon = 1,

        /// <summary>
        /// 战斗动画。 
        /// </summary>
        eBattleShow = 2,

        /// <summary>
        /// 获得英雄
        /// </summary>
        eGetHero1 = 3,

        /// <summary>
        /// The ...Fly tasks generally sit just before the task they introduce, so task values
        /// follow guide order.
        /// </summary>
        eNewFeatureQuestFly = 4,
        eShowTaskFirst = 5,
        eNewFeatureGoldGachaFly = 6,
        /// <summary>
        /// 金币 抽卡
        /// </summary>
        eGoldGacha = 7,
        eFirstFight = 8,
        /// <summary>
        /// 1-3 关 新手引导 不需要去花钱 所以单独处理
        /// </summary>
        eFight1_3 = 9,
        eNewFeatureEquipmentsFly = 10,
        /// <summary>
        /// 英雄穿装备
        /// </summary>
        eHeroWearEquipment = 11,
        eNewFeatureDiamondGachaFly = 12,
        /// <summary>
        /// 钻石 抽卡
        /// </summary>
        eDiamondGacha = 13,
        eNewFeatureFormFly = 14,
        /// <summary>
        /// 英雄编队
        /// </summary>
        eHeroForm = 15,
        /// <summary>
        /// 编队红点要求
        /// </summary>
        eTask4CallHero = 16,
        eCallHero = 17,   
        eSecondHeroForm = 18,
        eNewFeatureHeroLevelUpFly = 19,
        /// <summary>
        /// 英雄升级
        /// </summary>
        eHeroLevelUp = 20,
        eNewFeatureHeroSkillLevelUpFly = 21,
        /// <summary>
        /// 英雄技能升级
        /// </summary>
        eHeroSkillLevelUp = 22,
        eNewFeatureDailyQuestFly = 23,
        /// <summary>
        /// 每日任务
        /// </summary>
        eDailyQuest = 24,
        eNewFeatureCheckInFly = 25,
        /// <summary>
        /// 签到
        /// </summary>
        eCheckIn = 26,
        eNewFeatureActivityFly = 27,
        /// <summary>
        /// 招募令
        /// </summary>
        eInvitation = 28,
        eNewFeatureHardLevelFly = 29,
        /// <summary>
        /// 6-1第13步：进化
        /// </summary>
        eNewFeatureEvolveFly = 30,
        /// <summary>
        /// 英雄进化 (闪退引导)
        /// </summary>
        eHeroEvolve = 31,    
        /// <summary>
        /// 增援 (进化第二步之后)
        /// </summary>
        eReinforcement = 32,

        eNewFeatureArenaFly = 33,
        
        /// <summary>
        /// 竞技场
        /// </summary>
        eArena = 34,

        /// <summary>
        /// One past the last task (35); new tasks should be inserted before it so it stays the
        /// upper bound.
        /// </summary>
        eMax,
    }
}
